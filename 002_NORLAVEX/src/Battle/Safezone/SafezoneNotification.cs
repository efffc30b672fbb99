using NORLAVEX.Battle.Settings;
using NORLAVEX.Core.ZenjectUi.Presenters;
using TMPro;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Safezone
{
    /// <summary>
    /// Countdown under the HUD: time until the announced zone starts shrinking, then time until
    /// it stops. Hidden before the announce and after the shrink.
    /// </summary>
    public class SafezoneNotification : ViewPresenter
    {
        [Inject] private readonly SafezoneManager _safezoneManager;

        [SerializeField] private TextMeshProUGUI _timerText;

        private void Update()
        {
            var announced = _safezoneManager.IsAnnounced;
            var waiting = announced && !_safezoneManager.IsActivated;
            var shrinking = announced && _safezoneManager.IsActivated && _safezoneManager.TimeToFinish.TotalSeconds > 0;

            _timerText.gameObject.SetActive(waiting || shrinking);
            if (waiting || shrinking)
            {
                var left = waiting ? _safezoneManager.TimeToActivate : _safezoneManager.TimeToFinish;
                _timerText.text = left.GetFormatedTime();
            }
        }
    }
}
