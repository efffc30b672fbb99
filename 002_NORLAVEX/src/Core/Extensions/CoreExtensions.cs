using System;
using Design.Model.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Core.Extensions
{
    /// <summary>
    /// Size helpers for UI rectangles, read and written through sizeDelta, emptying a transform,
    /// and time helpers for countdowns.
    /// </summary>
    public static class CoreExtensions
    {
        public static float GetWidth(this RectTransform rectTransform)
        {
            return rectTransform.rect.width;
        }

        public static float GetHeight(this RectTransform rectTransform)
        {
            return rectTransform.rect.height;
        }

        public static Vector2 GetSize(this RectTransform rectTransform)
        {
            return rectTransform.rect.size;
        }

        public static void SetSize(this RectTransform rectTransform, Vector2 size)
        {
            rectTransform.sizeDelta = size;
        }

        public static void SetWidth(this RectTransform rectTransform, float width)
        {
            rectTransform.sizeDelta = new Vector2(width, rectTransform.sizeDelta.y);
        }

        public static void SetHeight(this RectTransform rectTransform, float height)
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, height);
        }

        public static void SetWidth(this Graphic graphic, float width)
        {
            graphic.rectTransform.SetWidth(width);
        }

        /// <summary>
        /// Detaches and destroys every child, so a rebuilt list does not count the old ones while
        /// they wait to be destroyed at the end of the frame.
        /// </summary>
        public static void DestroyChildren(this Transform transform)
        {
            for (var i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i);
                child.SetParent(null);
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// The ground-plane part of a world position: x and z, height dropped.
        /// </summary>
        public static Vector2 VectorXZ(this Vector3 vector)
        {
            return new Vector2(vector.x, vector.z);
        }

        /// <summary>
        /// Time left from now until the first day reset after start.
        /// </summary>
        public static TimeSpan GetRemainingTime(this DateTime now, DateTime start, TimeSpan newDayOffset)
        {
            return start.NextDay(newDayOffset) - now;
        }

        /// <summary>
        /// Rounds up to a whole number of steps: 59 seconds with a one-minute step gives one minute.
        /// </summary>
        public static TimeSpan Ceiling(this TimeSpan value, TimeSpan step)
        {
            return TimeSpan.FromTicks((long) System.Math.Ceiling((double) value.Ticks / step.Ticks) * step.Ticks);
        }
    }
}
