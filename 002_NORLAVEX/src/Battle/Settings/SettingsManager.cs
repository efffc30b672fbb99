using UnityEngine;

namespace NORLAVEX.Battle.Settings
{
    /// <summary>
    /// The player's control settings, kept across sessions in PlayerPrefs; the battle settings
    /// popup edits the stick sensitivity, 1 when never set.
    /// </summary>
    public sealed class SettingsManager
    {
        private const string SensitivityKey = "Sensitivity";
        private const float DefaultSensitivity = 1f;

        public static SettingsManager Instance { get; } = new SettingsManager();

        public float Sensitivity
        {
            get => PlayerPrefs.GetFloat(SensitivityKey, DefaultSensitivity);
            set => PlayerPrefs.SetFloat(SensitivityKey, value);
        }
    }
}
