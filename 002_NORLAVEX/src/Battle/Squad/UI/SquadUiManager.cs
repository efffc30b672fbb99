using JetBrains.Annotations;
using NORLAVEX.Battle.Squad.Domain;
using NORLAVEX.Battle.UI;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Squad.UI
{
    /// <summary>
    /// Creates the squad panel at battle start following the local player's team, with the team's
    /// guide, and hides it at finish.
    /// </summary>
    public class SquadUiManager : BattleUiManager
    {
        [Inject]
        [UsedImplicitly]
        private readonly ITeamManager _teamManager;

        private SquadViewPresenter _squadViewPresenter;


        public override void BattleStart()
        {
            base.BattleStart();

            _squadViewPresenter = UiFactory.CreateSquadViewPresenter();
            _squadViewPresenter.SpectateTeam(_teamManager.PlayerTeam);
            UiFactory.CreaTeamGuidePresenter(_squadViewPresenter.transform);
        }

        public override void BattleFinish()
        {
            base.BattleFinish();

            // Null-conditional because finish may come without a matching start.
            _squadViewPresenter?.Hide();
        }
    }
}
