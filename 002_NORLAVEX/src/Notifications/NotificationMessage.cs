/*
 * Base for notification messages. The constructor fills defaults: the Unity product name as title,
 * a fixed icon name, opaque black colour and no repetition. Subclasses then set their own delay,
 * interval and text. DelayTime has a public setter so the manager can override it on each send.
 * Clear and UpdateMessageArgs are empty hooks that subclasses override to reset or format their
 * text, and ToString gives a one-line summary for logs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace NORLAVEX.Notifications
{
    public abstract class NotificationMessage : INotificationMessage
    {
        protected NotificationMessage(int id)
        {
            Id             = id;
            Title          = Application.productName;
            IconName       = "app_icon";
            Color          = new Color32(0, 0, 0, 255);
            RepeatInterval = RepeatInterval.None;
        }

        public int Id { get; protected set; }

        public string Title { get; protected set; }

        /// <summary>
        /// Virtual so subclasses can compute the text on each read instead of storing it.
        /// </summary>
        public virtual string Message { get; protected set; }

        public string SoundName { get; protected set; }

        public string IconName { get; protected set; }

        public Color32 Color { get; protected set; }

        public TimeSpan DelayTime { get; set; }

        public RepeatInterval RepeatInterval { get; protected set; }

        /// <summary>
        /// Stays null unless a subclass assigns it.
        /// </summary>
        public Dictionary<string, int> UserInfo { get; protected set; }

        public virtual void Clear()
        {
        }

        public override string ToString()
        {
            var notifBuilder = new StringBuilder();
            notifBuilder.Append("id:").Append(Id);
            notifBuilder.Append(" title:").Append(Title);
            notifBuilder.Append(" message:").Append(Message);
            // The delay is logged in seconds, so a one-day delay prints 86400.
            notifBuilder.Append(" delay:").Append(DelayTime.TotalSeconds);

            if (RepeatInterval != RepeatInterval.None)
            {
                notifBuilder.Append(" repeatInterval:").Append(RepeatInterval);
            }
            
            return notifBuilder.ToString();
        }

        public virtual void UpdateMessageArgs(params object[] args)
        {
        }
    }
}
