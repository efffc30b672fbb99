/*
 * Restricts battle spectating to the player's own team while any teammate lives, choosing among
 * living teammates at random. Once the whole team is dead it falls back to the base spectator.
 * Each spectate entry point checks for that moment and raises OnEndSpectateTeam a single time
 * before the base behaviour runs. Teammates are marked as spectator targets when spectating
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Popups.BattleFinish;
using NORLAVEX.Battle.Spectator;
using NORLAVEX.Battle.Unit;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Squad.Spectator
{
    public class SquadBattleSpectatorManager : BattleSpectatorManager
    {
        [Inject] [UsedImplicitly] private readonly ITeamManager _teamManager;

        /// <summary>
        /// Latches once set, so OnEndSpectateTeam fires at most once per manager.
        /// </summary>
        private bool _isAllTeamDeath;

        public event Action OnEndSpectateTeam;

        public override void StartSpectating()
        {
            // Teammates are marked first, and UpdateModel never clears the flag on them because it
            // skips the player's team.
            MarkTeamAsSpectate();
            if (_teamManager.PlayerTeam.Members.Count(m => m.UnitController.Model.IsAlive) == 0)
            {
                AllTeamDeath();
                base.StartSpectating();
            }
            else
            {
                int? anotherPlayer = GetRandomAliveTeammate();
                if (anotherPlayer != null) SpectatePlayer(anotherPlayer.Value);
                else base.StartSpectating();
            }
        }

        protected override void SpectateNextPlayer(int current)
        {
            if (_teamManager.PlayerTeam.Members.Count(m => m.UnitController.Model.IsAlive) == 0)
            {
                AllTeamDeath();
                base.SpectateNextPlayer(current);
                return;
            }

            // Maps player id to controller for living teammates only, so SelectNext can only land
            // on a teammate.
            var newById = new Dictionary<int, IUnitController>();
            foreach (var member in _teamManager.PlayerTeam.Members)
            {
                if (member.UnitController.Model.IsAlive)
                {
                    newById.Add(member.PlayerId, member.UnitController);
                }
            }

            int? nextId = SelectNext(current, newById);
            // Both -1 and null from SelectNext mean no choice, and SpectatePlayer is not called.
            if (nextId != null && nextId != -1)
            {
                SpectatePlayer(nextId.Value);
            }
        }

        protected override void SpectateRandomAlivePlayer()
        {
            if (_teamManager.PlayerTeam.Members.Count(m => m.UnitController.Model.IsAlive) == 0)
            {
                AllTeamDeath();
                base.SpectateRandomAlivePlayer();
                return;
            }

            if (GetRandomAliveTeammate() is int playerId)
            {
                SpectatePlayer(playerId);
            }
        }

        protected override void TrySpectate(int id)
        {
            if (_teamManager.PlayerTeam.Members.Count(m => m.UnitController.Model.IsAlive) == 0)
            {
                AllTeamDeath();
                base.TrySpectate(id);
                return;
            }

            // The requested id is ignored; a random living teammate is picked instead.
            if (GetRandomAliveTeammate() is int nextId)
            {
                SpectatePlayer(nextId);
            }
        }

        protected override void UpdateModel(int id, bool isSpectatorTarget)
        {
            IUnitController target = UnitIdMapper.GetItem(id);
            if (target != null)
            {
                // Only units outside the player's team have their flag changed.
                if (_teamManager.TeamInfo(target).TeamId != _teamManager.PlayerTeamId)
                {
                    target.Model.IsSpectatorTarget = isSpectatorTarget;
                }
            }
        }

        protected override void ShowFinishPopup(BattleFinishPopUpModel battleFinishModel)
        {
            // Set true when no teammate is alive at the moment the popup is shown.
            battleFinishModel.BattleFinishedModel.IsTeamBattleEnd =
                _teamManager.PlayerTeam.Members.Count(m => m.UnitController.Model.IsAlive) == 0;
            base.ShowFinishPopup(battleFinishModel);
        }

        private int? GetRandomAliveTeammate()
        {
            // Shuffles living members by a random sort key. The cast to int? makes an empty list
            // give null rather than 0, which the callers test for.
            return _teamManager.PlayerTeam.Members
                .Where(unit => unit.UnitController.Model.IsAlive)
                .OrderBy(n => UnityEngine.Random.value)
                .Select(unit => unit.PlayerId)
                .Cast<int?>()
                .FirstOrDefault();
        }

        private void AllTeamDeath()
        {
            if (_isAllTeamDeath == false)
            {
                _isAllTeamDeath = true;
                OnEndSpectateTeam?.Invoke();
            }
        }

        private void MarkTeamAsSpectate()
        {
            foreach (var member in _teamManager.PlayerTeam.Members)
            {
                member.UnitController.Model.IsSpectatorTarget = true;
            }
        }
    }
}
