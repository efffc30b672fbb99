/*
 * Describes one notification: its id, title, message, sound, icon, color, delay, repeat interval
 * and an integer user info map. DelayTime is the only settable member, and UpdateMessageArgs takes
 * new message arguments.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NORLAVEX.Notifications
{
    public interface INotificationMessage
    {
        int Id { get; }
        string Title { get; }
        string Message { get; }
        string SoundName { get; }
        string IconName { get; }
        Color32 Color { get; }
        TimeSpan DelayTime { get; set; }
        RepeatInterval RepeatInterval { get; }
        Dictionary<string, int> UserInfo { get; }

        void Clear();

        void UpdateMessageArgs(params object[] args);
    }
}
