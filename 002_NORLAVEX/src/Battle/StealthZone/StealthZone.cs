/*
 * Trigger-volume component that tells a stealth zone manager when units enter and leave it. Init
 * must run before any trigger fires, because both callbacks forward the manager and effect it
 * stores. The one effect created there goes with every report, so a unit's entry and exit carry
 * the same object.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Effects.Domain;
using UnityEngine;

using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.StealthZone
{
    public class StealthZone : MonoBehaviour, IStealthZone
    {
        private StealthEffect _effect;
        private IStealthZoneManager _zoneManager;
        
        public void Init(IStealthZoneManager stealthZoneManager)
        {
            _zoneManager = stealthZoneManager;
            _effect = new StealthEffect();
        }

        [UsedImplicitly]
        private void OnTriggerEnter(Collider enterCollider)
        {
            IUnitView unitView = GetUnitView(enterCollider);
            if (unitView == null)
            {
                return;
            }
            _zoneManager.UnitEnter(unitView, _effect);
        }

        [UsedImplicitly]
        private void OnTriggerExit(Collider exitCollider)
        {
            IUnitView unitView = GetUnitView(exitCollider);
            if (unitView == null)
            {
                return;
            }
            _zoneManager.UnitLeave(unitView, _effect);
        }

        private IUnitView GetUnitView([NotNull]Collider unitCollider)
        {
            // The layer check runs before GetComponent. A collider outside the "Player" layer, or
            // one without the view component, yields null, and the callback ignores it.
            if (unitCollider.gameObject.layer != LayerMask.NameToLayer("Player"))
            {
                return null;
            }
            //костылёк, для ускорения поиска
            return unitCollider.gameObject.GetComponent<LegBaseUnitView>();
        }
    }
}
