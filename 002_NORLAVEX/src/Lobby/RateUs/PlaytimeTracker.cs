/*
 * Unity component that adds up play time across launches and remembers when the app first started.
 * The total is the seconds saved in PlayerPrefs plus Time.unscaledTime for this launch. It is
 * written back on pause, quit or destruction.
 */
using System;
using Loging;
using UnityEngine;

namespace NORLAVEX.Lobby.RateUs
{
    public class PlaytimeTracker : MonoBehaviour, IPlaytimeTracker
    {
        private const string FirstStartDateTimeKey = "FirstStartDateTime";
        private const string PlaytimeKey = "Playtime";
        
        private float _prevPlaytime;
        private bool _appQuitting;

        public DateTimeOffset FirstStartDateTime { get; private set; }

        /// <summary>
        /// With 3600 saved and 120 seconds since launch this gives 3720, and until Start runs the
        /// saved part is 0.
        /// </summary>
        public float Playtime => _prevPlaytime + Time.unscaledTime;

        private void Start()
        {
            FirstStartDateTime = GetFirstStartDateTime();
            // The saved value is read once per launch, so each save overwrites rather than adds,
            // storing the launch value plus unscaled time.
            _prevPlaytime = GetSavedPlaytime();
        }

        private DateTimeOffset GetFirstStartDateTime()
        {
            if (PlayerPrefs.HasKey(FirstStartDateTimeKey))
            {
                var firstStartDateTimeStr = PlayerPrefs.GetString(FirstStartDateTimeKey);
                if (long.TryParse(firstStartDateTimeStr, out var firstStartDateTimeUnixTime))
                {
                    try
                    {
                        return DateTimeOffset.FromUnixTimeSeconds(firstStartDateTimeUnixTime);
                    }
                    catch (Exception e)
                    {
                        LogService.Error(this, e.ToString());
                    }
                }
                else
                {
                    LogService.Error(this, $"Can't convert {firstStartDateTimeStr} to long");
                }
            }

            // Reached when no valid value is stored: a missing key, unparsable text or
            // out-of-range seconds. The current time then becomes the first start and replaces any
            // bad value.
            var dateTime = DateTimeOffset.UtcNow;
            var unixTime = dateTime.ToUnixTimeSeconds();
            PlayerPrefs.SetString(FirstStartDateTimeKey, unixTime.ToString());
            PlayerPrefs.Save();
            return dateTime;
        }

        private float GetSavedPlaytime()
        {
            return PlayerPrefs.GetFloat(PlaytimeKey);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
                SavePlaytime();
        }

        private void OnApplicationQuit()
        {
            _appQuitting = true;
            SavePlaytime();
        }

        private void OnDestroy()
        {
            // On quit, OnApplicationQuit has already saved, so this skips a second write.
            if (!_appQuitting)
                SavePlaytime();
        }
        
        private void SavePlaytime()
        {
            PlayerPrefs.SetFloat(PlaytimeKey, Playtime);
            PlayerPrefs.Save();
        }
    }
}
