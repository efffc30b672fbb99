/*
 * Raises OnTriggerEnterEvent when a collider whose LegBaseUnitView belongs to the player's unit
 * enters this object's trigger.
 */
using System;
using NORLAVEX.Battle.Unit;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios
{
    public class BotActivatorBehaviour : MonoBehaviour
    {
        public event Action OnTriggerEnterEvent;

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<LegBaseUnitView>().UnitModel.IsPlayer)
            {
                OnTriggerEnterEvent?.Invoke();
            }
        }
    }
}
