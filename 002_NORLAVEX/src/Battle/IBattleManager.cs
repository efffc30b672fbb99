using System;
using NORLAVEX.Battle.Signals.Domain;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Core.Camera;
using NORLAVEX.Targets;
using UnityEngine;

namespace NORLAVEX.Battle
{
    /// <summary>
    /// The running battle: its camera, the units it builds and which one is the local player's.
    /// </summary>
    public interface IBattleManager
    {
        /// <summary>
        /// Raised with the shooter's position when another player fires.
        /// </summary>
        event Action<Vector3> WeaponShootEvent;

        ITopDownCamera BattleCamera { get; }

        int PlayerId { get; }

        IUnitController PlayerUnitController { get; }

        void CreateBattleCamera();

        void CreateUnit(UnitProfile unitProfile, bool isPlayer);

        /// <summary>
        /// Makes a target of the local player besides the other units (an interactive object).
        /// </summary>
        void AddTarget(ITargetSelectableView target);

        /// <summary>
        /// Switches whether the end of the battle takes the player back to the lobby.
        /// </summary>
        void SetBattleEndSubscribe(bool subscribe);

        /// <summary>
        /// Leaves the battle for the lobby.
        /// </summary>
        void LoadLobby();
    }
}
