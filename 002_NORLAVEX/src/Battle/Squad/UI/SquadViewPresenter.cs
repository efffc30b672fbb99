using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Squad.Domain;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Factory;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Squad.UI
{
    /// <summary>
    /// Squad panel: one health bar per member of the watched team.
    /// </summary>
    public class SquadViewPresenter : ViewPresenter
    {
        [Inject, UsedImplicitly]
        private readonly IUiFactory _uiFactory;

        [SerializeField, UsedImplicitly]
        private Transform _content;

        private readonly List<SquadHealthBarViewPresenter> _healthBars = new List<SquadHealthBarViewPresenter>();

        /// <summary>
        /// Replaces the bars with the given team's members, in member order, and shows the panel.
        /// </summary>
        public void SpectateTeam(ITeamInfo team)
        {
            foreach (var healthBar in _healthBars)
            {
                Destroy(healthBar.gameObject);
            }
            _healthBars.Clear();

            foreach (var member in team.Members)
            {
                var healthBar = _uiFactory.CreateSquadHealthBarElement(_content);
                healthBar.ApplyDestroyable(member.UnitController?.DestroyableModel, member.PlayerId, member.Color, member.Name);
                _healthBars.Add(healthBar);
            }

            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
