/*
 * Builds a team member record for each requested unit, keyed by player id, and records which
 * player ids belong to which team. The create request registers the member with its name, team and
 * a colour. The later created signal attaches the spawned unit controller to that record, so the
 * request must reach this mapper first. Subscriptions last from initialize to dispose.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Mapping;
using NORLAVEX.Battle.Signals;
using NORLAVEX.Squad.Model;
using Zenject;

namespace NORLAVEX.Battle.Squad.Mapping
{
	public class TeamMemberIdMapper : IdMapper<TeamMemberInfo>
	{
		[Inject][UsedImplicitly] private readonly SignalBus _signalBus;
		[Inject][UsedImplicitly] private readonly IBattleManager _battleManager;

		/// <summary>
		/// Maps team id to player ids in request order; nothing here removes entries.
		/// </summary>
		public readonly Dictionary<int, List<int>> PlayersByTeamId = new Dictionary<int, List<int>>();

		protected override void OnInitialize()
		{
			_signalBus.Subscribe<UnitCreatedSignal>(OnUnitCreated);
			_signalBus.Subscribe<CreateUnitSignal>(OnCreateUnit);
		}

		protected override void OnDispose()
		{
			_signalBus.TryUnsubscribe<UnitCreatedSignal>(OnUnitCreated);
			_signalBus.TryUnsubscribe<CreateUnitSignal>(OnCreateUnit);
		}

        private void OnUnitCreated(UnitCreatedSignal unitCreatedSignal)
        {
            GetItem(unitCreatedSignal.PlayerId).UnitController = unitCreatedSignal.UnitController;
        }

        private void OnCreateUnit(CreateUnitSignal createUnitSignal)
        {
            if (!PlayersByTeamId.ContainsKey(createUnitSignal.UnitProfile.TeamId))
            {
                PlayersByTeamId.Add(createUnitSignal.UnitProfile.TeamId, new List<int> { createUnitSignal.UnitProfile.PlayerId });
            }
            else
            {
                PlayersByTeamId[createUnitSignal.UnitProfile.TeamId].Add(createUnitSignal.UnitProfile.PlayerId);
            }

            var unitProfile = createUnitSignal.UnitProfile;
			RegisterItem(unitProfile.PlayerId, new TeamMemberInfo(GetColorForMemeber(), unitProfile.TeamId, unitProfile.PlayerId, unitProfile.Name));
		}
		
		private TeamMemberColor GetColorForMemeber()
		{
			TeamMemberColor color = TeamMemberColor.Blue;
			// This is the count before the new member is registered, so the first member gets 1.
			// That gives 1 Blue, 2 Magenta, 3 Red, 4 Magenta and 6 Red, because the divisible-by-3
			// test comes first. Members of all teams are counted together.
			int index = ItemById.Count + 1;
			if (index % 2 != 0 && index % 3 != 0)
			{
				color = TeamMemberColor.Blue;
			}
			else if (index % 3 == 0)
			{
				color = TeamMemberColor.Red;
			}
			else if (index % 2 == 0)
			{
				color = TeamMemberColor.Magenta;
			}

			return color;
		}
	}
}
