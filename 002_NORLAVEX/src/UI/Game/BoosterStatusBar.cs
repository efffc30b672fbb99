/*
 * Shows which boosters a unit has equipped, and hides the whole bar once the unit's health reaches
 * zero. Init pairs each serialized indicator with the inventory slot of the same booster type. It
 * then switches the indicator's object on or off whenever that slot's count crosses zero.
 * Subscriptions go into a composite that Awake creates and OnDestroy disposes, so Init has to run
 * after Awake.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Lobby.Boosters;
using UniRx;
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public class BoosterStatusBar : MonoBehaviour
    {
        public Transform Transform => transform;

        [SerializeField, UsedImplicitly]
        private Indicator[] _indicators;

        private CompositeDisposable _disposable;

        public void Init(IUnitController unitController)
        {
            foreach (var indicator in _indicators)
            {
                // FirstOrDefault yields a default pair when no slot has this booster type, so slot
                // is null and the indicator gets no subscription and keeps its scene state.
                var slot = unitController.Inventory.BoosterSlots.FirstOrDefault(
                        kv => kv.Value.BoosterType == indicator.BoosterType)
                    .Value;

                slot
                    ?.ObserveCountChanged(true)
                    .Subscribe(n => UpdateStatus(slot.BoosterType, n > 0))
                    .AddTo(_disposable);

                unitController
                    .DestroyableModel
                    .Health
                    .Subscribe(OnHealthChanged)
                    .AddTo(_disposable);
            }
        }

        private void Awake()
        {
            _disposable = new CompositeDisposable();
        }

        private void OnDestroy()
        {
            _disposable?.Dispose();
        }

        private void UpdateStatus(BoosterType boosterType, bool equiped)
        {
            Array.Find(_indicators, i => i.BoosterType == boosterType)?.Toggle.SetActive(equiped);
        }

        private void OnHealthChanged(float health)
        {
            if (health <= 0)
            {
                gameObject.SetActive(false);
            }
        }

        [Serializable]
        private class Indicator
        {
            public BoosterType BoosterType;

            public GameObject Toggle;
        }
    }
}
