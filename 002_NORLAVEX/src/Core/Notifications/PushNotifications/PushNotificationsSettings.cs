namespace NORLAVEX.Core.Notifications.PushNotifications
{
    /// <summary>
    /// Push settings of the build: the Firebase sender id devtodev registers push with (set by the
    /// build; empty when none is given).
    /// </summary>
    public static class PushNotificationsSettings
    {
        public static string FirebaseSenderId { get; set; } = string.Empty;
    }
}
