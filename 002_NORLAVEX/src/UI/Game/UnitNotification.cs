/*
 * Shows a "CANCEL SHOOT" label driven by a control strategy's aiming and shooting events. Init
 * makes the text transparent and subscribes. Releasing manual aim with cancel fades the label in,
 * starting aim again or cancelling a shot fades it out, and firing hides it instantly. Dispose
 * unsubscribes only if Init ran.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Controls;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game
{
    public class UnitNotification : MonoBehaviour, IDisposable
    {
        #region Fields

        [SerializeField, UsedImplicitly] private TextMeshProUGUI _notificationText;

        private IControlStrategy _controlStrategy;

        #endregion

        #region Methods

        public void Init(IControlStrategy controlStrategy)
        {
            _controlStrategy = controlStrategy;

            // A zero-duration fade hides the label at once.
            _notificationText.DOFade(0f, 0f);

            _controlStrategy.ActivateManualAimEvent += OnActivateManualAim;
            _controlStrategy.DeactivateManualAimEvent += OnDeactivateManualAim;
            _controlStrategy.WeaponShootCancelEvent += OnWeaponShootCancel;
            _controlStrategy.WeaponShootEvent += OnWeaponShoot;

            _notificationText.text = "CANCEL SHOOT";
            _notificationText.color = new Color(_notificationText.color.r, _notificationText.color.g,
                                                _notificationText.color.b, 0f);
        }

        public void Dispose()
        {
            // Without Init there are no subscriptions to remove.
            if (_controlStrategy == null) return;

            _controlStrategy.ActivateManualAimEvent -= OnActivateManualAim;
            _controlStrategy.DeactivateManualAimEvent -= OnDeactivateManualAim;
            _controlStrategy.WeaponShootCancelEvent -= OnWeaponShootCancel;
            _controlStrategy.WeaponShootEvent -= OnWeaponShoot;
        }

        #endregion

        #region Event handlers

        private void OnActivateManualAim()
        {
            _notificationText.DOFade(0f, 0.2f);
        }

        /// <summary>
        /// Only a cancelled release shows the label, and a normal release leaves it as it is.
        /// </summary>
        private void OnDeactivateManualAim(bool cancel)
        {
            if (cancel)
            {
                _notificationText.DOFade(1f, 0.2f);
            }
        }

        private void OnWeaponShootCancel()
        {
            // Killing first stops a running fade-in, so the two fades do not compete.
            _notificationText.DOKill();
            _notificationText.DOFade(0f, 0.2f);
        }

        private void OnWeaponShoot()
        {
            // Stops any fade and clears the alpha immediately rather than animating it.
            _notificationText.DOKill();
            _notificationText.color = new Color(_notificationText.color.r, _notificationText.color.g,
                                                _notificationText.color.b, 0f);
        }

        #endregion
    }
}
