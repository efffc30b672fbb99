/*
 * Extends the minimap with the player's squad. At battle start it spawns a coloured marker and an
 * edge pointer for each teammate that has a unit and isn't the local player, keyed by unit
 * controller. Every update moves the markers to the teammates' x/z positions, and about once a
 * second, outside world-map mode, it aims or hides the pointers by distance. Opening the world map
 * hides the pointers and rescales the markers, and spectating changes whether the player marker
 * shows.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Minimap.Marker;
using NORLAVEX.Battle.Squad.UI.Minimap;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Squad.Minimap
{
    public class SquadMinimapController : MinimapController
    {
        /// <summary>
        /// This is compared against a squared distance, so pointers appear beyond 25 world units
        /// (25 × 25 = 625).
        /// </summary>
        private const int MinimapViewDistance = 625;

        [Inject][UsedImplicitly] private readonly ITeamManager _teamManager;
        [Inject][UsedImplicitly] private readonly MinimapSquadMemberPointersPool _minimapSquadMemberPointersPool;

        private readonly Dictionary<IUnitController, MinimapMarker> _squadMarkers = new Dictionary<IUnitController, MinimapMarker>();
        private readonly Dictionary<IUnitController, MinimapSquadMemberPointer> _squadPointers = new Dictionary<IUnitController, MinimapSquadMemberPointer>();

        /// <summary>
        /// Seconds accumulated since the last pointer refresh; it is reset once it passes 1 and is
        /// not advanced while the world map is open.
        /// </summary>
        private float _timeLeft;

        public override void BattleStart()
        {
            base.BattleStart();

            CreateTeamMarkers();
            CreateTeamPointers();
        }

        public override void SetWorldMapMode(bool status, float animTime)
        {
            base.SetWorldMapMode(status, animTime);

            // Pointers are only hidden here; after the map closes they come back on the next timed
            // refresh.
            UpdatePointersOnWorldMapOpen(status);

            var squadItemScale = ItemsScaleValue;
            if (status)
            {
                squadItemScale = new Vector2(WorldMapItemsScale, WorldMapItemsScale);
            }

            foreach (var item in _squadMarkers)
            {
                item.Value.transform.localScale = squadItemScale;
            }
        }

        protected override void OnUpdate(float f)
        {
            base.OnUpdate(f);
            UpdateSquadMemberMarkers();
            if (!WorldMapMode)
            {
                _timeLeft += f;
                if (_timeLeft > 1f)
                {
                    _timeLeft = 0f;
                    UpdatePointersOnSquadMembers();
                }
            }
        }

        /// <summary>
        /// A marker also shows if it lies within 50 units (compared as 2500 squared) of any living
        /// teammate other than the player; otherwise the base rule decides.
        /// </summary>
        protected override bool IsCanShowMarker(Vector3 markerPosition)
        {
            foreach (var member in _teamManager.PlayerTeam.Members)
            {
                if (member.UnitController.Model.IsAlive && !member.UnitController.Model.IsPlayer)
                {
                    if (Vector3.SqrMagnitude(member.UnitController.View.MoveTransform.position - markerPosition) <= 50 * 50) { return true; }
                }
            }
            return base.IsCanShowMarker(markerPosition);
        }

        protected override void SpectatePlayer(IUnitController unitController)
        {
            // The player marker shows only while the spectated unit is not a teammate.
            MinimapView.PlayerMarker.gameObject.SetActive(!_teamManager.IsTeammate(unitController));
            base.SpectatePlayer(unitController);
        }

        private void UpdatePointersOnWorldMapOpen(bool status)
        {
            if (status)
            {
                foreach (var item in _squadPointers)
                {
                    item.Value.Hide();
                }
            }
        }

        private void UpdateSquadMemberMarkers()
        {
            foreach (var item in _squadMarkers)
            {
                if (item.Key.Model.IsAlive)
                {
                    item.Value.transform.localPosition = new Vector2(item.Key.View.MoveTransform.position.x, item.Key.View.MoveTransform.position.z);
                }
                else
                {
                    // Dead members keep their entry, so the marker is deactivated again on every
                    // update.
                    item.Value.Deactivate();
                }
            }
        }

        private void UpdatePointersOnSquadMembers()
        {
            foreach (var item in _squadPointers)
            {
                if (item.Key.Model.IsAlive)
                {
                    CheckOnDistance(item.Key);
                }
                else
                {
                    item.Value.Hide();
                }
            }
        }

        private void CreateTeamMarkers()
        {
            foreach (var member in _teamManager.PlayerTeam.Members)
            {
                // Members without a unit controller yet are skipped and get no marker later, since
                // this runs once at battle start.
                if (member.UnitController != null && !member.UnitController.Model.IsPlayer)
                {
                    MinimapMarker playerMarker = MinimapMarkerPool.Spawn();
                    playerMarker.transform.SetParent(MinimapView.MapTransform, true);
                    playerMarker.transform.localScale = ItemsScaleValue;
                    playerMarker.InitPlayerMarker(member.Color);
                    // The map's local position uses world x as x and world z as y.
                    playerMarker.transform.localPosition = new Vector2(member.UnitController.View.MoveTransform.position.x, member.UnitController.View.MoveTransform.position.z);
                    playerMarker.transform.SetAsLastSibling();
                    _squadMarkers.Add(member.UnitController, playerMarker);
                }
            }
        }

        private void CreateTeamPointers()
        {
            foreach (var member in _teamManager.PlayerTeam.Members)
            {
                if (member.UnitController != null && !member.UnitController.Model.IsPlayer)
                {
                    var pointer = _minimapSquadMemberPointersPool.Spawn();
                    // Pointers keep their local values when parented, unlike the markers, and are
                    // then reset to unit scale and drawn above their siblings.
                    pointer.transform.SetParent(MinimapView.MinimapMask.MapObjectsContainer.transform, false);
                    pointer.transform.localScale = Vector3.one;
                    pointer.transform.SetAsLastSibling();

                    pointer.Initialize(member.Color);
                    _squadPointers.Add(member.UnitController, pointer);
                }
            }
        }

        private void CheckOnDistance(IUnitController unitController)
        {
            // The offset is measured from the base class's UnitController. A teammate 30 units
            // along +x gives 900 > 625 and an angle of 0 degrees, and one 30 units along +z gives
            // 90 degrees. Within 25 units the pointer hides.
            if (Vector3.SqrMagnitude(unitController.View.MoveTransform.position - UnitController.View.MoveTransform.position) > MinimapViewDistance)
            {
                var playerPosition = unitController.View.MoveTransform.position - UnitController.View.MoveTransform.position;
                float angle = Mathf.Atan2(playerPosition.z, playerPosition.x) * Mathf.Rad2Deg;
                _squadPointers[unitController].Show(new Vector3(0, 0, angle));
            }
            else
            {
                _squadPointers[unitController].Hide();
            }
        }
    }
}
