/*
 * Shows battle control settings as sliders and a toggle, loading each from stored values in Awake
 * and saving changes as the player moves them. Sensitivity is read from and written to
 * SettingsManager.Instance. The ignore-zone and target lock/timing sliders are stored directly in
 * PlayerPrefs under fixed string keys, set up through LoadAndBind. Awake also sets the static
 * Instance and wires the close and leave-battle buttons, and OnDestroy removes every listener that
 * Awake added.
 */
using NORLAVEX.Battle.Settings;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game
{
    public class SettingsPopup : MonoBehaviour
    {
        /// <summary>
        /// Public key constants, so the same PlayerPrefs key strings can be used outside this
        /// class.
        /// </summary>
        public const string IgnoreFirePrefs = "IgnoreFire";
        public const string IgnoreZonePrefs = "IgnoreZone";
        /// <summary>
        /// Awake applies these bounds to the ignore-zone slider before loading the stored value, so
        /// the slider clamps any stored value into 0.01–0.3.
        /// </summary>
        private const float MinIgnoreZone = 0.01f;
        private const float MaxIgnoreZone = 0.3f;

        #region Singleton

        private static SettingsPopup _instance;

        /// <summary>
        /// Stays null until a SettingsPopup has run Awake, and then refers to the one whose Awake
        /// ran last.
        /// </summary>
        public static SettingsPopup Instance => _instance;

        #endregion

        #region Inspector

        [SerializeField, UsedImplicitly] private Button _closeButton;
        [SerializeField, UsedImplicitly] private Button _leaveBattleButton;
        [SerializeField, UsedImplicitly] private Slider _sensitivitySlider;
        [SerializeField, UsedImplicitly] private Slider _ignoreZoneSlider;
        [SerializeField, UsedImplicitly] private Toggle _toggleIgnoreFireButton;
        [SerializeField, UsedImplicitly] private Slider _distanceToUnlockTarget;
        [SerializeField, UsedImplicitly] private Slider _distanceToLockTarget;
        [SerializeField, UsedImplicitly] private Slider _distanceToLockCrossfadeTarget;
        [SerializeField, UsedImplicitly] private Slider _distanceToUnLockCrossfadeTarget;
        [SerializeField, UsedImplicitly] private Slider _timeToChangeTarget;

        #endregion

        #region Properties

        /// <summary>
        /// Read once in Awake and not refreshed when the toggle changes.
        /// </summary>
        public bool IgnoreButton { get; private set; }

        #endregion

        #region Interface

        public void Open()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        #endregion

        #region MonoBehaviour

        [UsedImplicitly]
        private void Awake()
        {
            _instance = this;
            // The range is set before the value because the Slider clamps on assignment. A stored
            // sensitivity of 12 shows as 10, but SettingsManager keeps 12 because the listener is
            // not yet attached.
            _sensitivitySlider.minValue = 0.1f;
            _sensitivitySlider.maxValue = 10f;
            _sensitivitySlider.value = SettingsManager.Instance.Sensitivity;
            _sensitivitySlider.onValueChanged.AddListener(OnSensitivityChanged);

            _ignoreZoneSlider.minValue = MinIgnoreZone;
            _ignoreZoneSlider.maxValue = MaxIgnoreZone;
            LoadAndBind(_ignoreZoneSlider, IgnoreZonePrefs, OnIgnoreZoneChanged);
            LoadAndBind(_distanceToUnlockTarget, "DistanceToUnlockTarget", DistanceToUnlockTarget);
            LoadAndBind(_distanceToLockTarget, "DistanceToLockTarget", DistanceToLockTarget);
            LoadAndBind(_distanceToLockCrossfadeTarget, "DistanceToLockCrossfadeTarget", DistanceToLockCrossfadeTarget);
            LoadAndBind(_distanceToUnLockCrossfadeTarget, "DistanceToUnLockCrossfadeTarget", DistanceToUnLockCrossfadeTarget);
            LoadAndBind(_timeToChangeTarget, "TimeToChangeTarget", TimeToChangeTarget);
           
            _closeButton.onClick.AddListener(Close);
            _leaveBattleButton.onClick.AddListener(LeaveBattle);
            _toggleIgnoreFireButton.onValueChanged.AddListener(OnIgnoreFireButton);

            // GetInt returns 0 for a missing key, so only a stored 1 gives true.
            IgnoreButton = PlayerPrefs.GetInt(IgnoreFirePrefs) == 1 ? true : false;
            _toggleIgnoreFireButton.isOn = IgnoreButton;

        }

        /// <summary>
        /// Each writer's key must match the string passed to LoadAndBind in Awake. Otherwise the
        /// value is saved under one key and loaded from another.
        /// </summary>
        private void DistanceToUnlockTarget(float data)
        {
            PlayerPrefs.SetFloat("DistanceToUnlockTarget", data);
        }  
        private void DistanceToLockTarget(float data)
        {
            PlayerPrefs.SetFloat("DistanceToLockTarget", data);
        }
        private void DistanceToLockCrossfadeTarget(float data)
        {
            PlayerPrefs.SetFloat("DistanceToLockCrossfadeTarget", data);
        }
        private void DistanceToUnLockCrossfadeTarget(float data)
        {
            PlayerPrefs.SetFloat("DistanceToUnLockCrossfadeTarget", data);
        }
        private void TimeToChangeTarget(float data)
        {
            PlayerPrefs.SetFloat("TimeToChangeTarget", data);
        }

        /// <summary>
        /// With no stored key, the slider keeps its inspector value and nothing is written. The
        /// listener is attached after loading, so the initial assignment is not saved back.
        /// </summary>
        private static void LoadAndBind(Slider slider, string key, UnityAction<float> onChanged)
        {
            if (PlayerPrefs.HasKey(key))
            {
                slider.value = PlayerPrefs.GetFloat(key);
            }
            slider.onValueChanged.AddListener(onChanged);
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            _closeButton.onClick.RemoveListener(Close);
            _leaveBattleButton.onClick.RemoveListener(LeaveBattle);
            _sensitivitySlider.onValueChanged.RemoveListener(OnSensitivityChanged);
            _ignoreZoneSlider.onValueChanged.RemoveListener(OnIgnoreZoneChanged);
            _toggleIgnoreFireButton.onValueChanged.RemoveListener(OnIgnoreFireButton);

             _timeToChangeTarget.onValueChanged.RemoveListener(TimeToChangeTarget);
             _distanceToUnlockTarget.onValueChanged.RemoveListener(DistanceToUnlockTarget);
             _distanceToLockTarget.onValueChanged.RemoveListener(DistanceToLockTarget);
             _distanceToUnLockCrossfadeTarget.onValueChanged.RemoveListener(DistanceToUnLockCrossfadeTarget);
             _distanceToLockCrossfadeTarget.onValueChanged.RemoveListener(DistanceToLockCrossfadeTarget);
        }

        #endregion

        #region Events

        private void LeaveBattle()
        {
            // The popup is hidden before LoadScene, which by default loads in single mode and
            // replaces the loaded scenes.
            Close();
            SceneManager.LoadScene("Logo");
        }


        private void OnSensitivityChanged(float sensitivity)
        {
            SettingsManager.Instance.Sensitivity = sensitivity;
        }

        /// <summary>
        /// The value arrives already clamped between MinIgnoreZone and MaxIgnoreZone by the
        /// slider's range.
        /// </summary>
        private void OnIgnoreZoneChanged(float ignoreTurnBegin)
        {
            PlayerPrefs.SetFloat(IgnoreZonePrefs, ignoreTurnBegin);
        }

        private void OnIgnoreFireButton(bool ignoreFireButton)
        {
        }

        #endregion
    }
}
