/*
 * Leaderboard list that takes each new row from the injected LeaderboardItemPool through
 * CreateItem.
 */
namespace NORLAVEX.Lobby.Screens.Leaderboard {
	using JetBrains.Annotations;
	using Lobby.Rest.Api.Model;
	using Pool;
	using Zenject;

	public class LeaderboardList : Core.List.ListController<LeaderboardItem, LeaderboardItemModel> {
		[Inject] private LeaderboardItemPool _leaderboardItemPool;
		
		protected override LeaderboardItem CreateItem() => _leaderboardItemPool.Spawn();
	}
}
