using System;
using UnityEngine;

namespace NORLAVEX.Info
{
    /// <summary>
    /// What the game knows of the device. The advertising id identifies this install: made once and
    /// kept in PlayerPrefs, it goes with every sign-in.
    /// </summary>
    public static class DeviceInfo
    {
        private const string AdvertisingIdKey = "AdvertisingId";

        public static string AdvertisingId { get; private set; }

        public static void LoadDeviceInfo()
        {
            AdvertisingId = PlayerPrefs.GetString(AdvertisingIdKey, string.Empty);
            if (string.IsNullOrEmpty(AdvertisingId))
            {
                AdvertisingId = Guid.NewGuid().ToString();
                PlayerPrefs.SetString(AdvertisingIdKey, AdvertisingId);
            }
        }
    }
}
