using Design.Model.Enums;
using UniRx;

namespace NORLAVEX.Lobby.Screens.Domain
{
    /// <summary>
    /// The lobby's battle mode: the one selected (solo at first) and those with a battle still
    /// running.
    /// </summary>
    public sealed class LobbyModel : ILobbyModel
    {
        public ReactiveProperty<GameMode> SelectedGameMode { get; } = new ReactiveProperty<GameMode>(GameMode.Solo);

        public ReactiveCollection<GameMode> ExistModes { get; } = new ReactiveCollection<GameMode>();
    }
}
