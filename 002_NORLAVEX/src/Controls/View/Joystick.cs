using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace NORLAVEX.Controls.View
{
    /// <summary>
    /// An on-screen stick: a finger dragged away from where it touched gives a direction that
    /// reaches length 1 at Radius pixels, and goes back to zero when the finger lifts. A touch
    /// that lifts without dragging is a tap. A drag released inside the dead zone is cancelled.
    /// </summary>
    public class Joystick : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        private const float Radius = 100f;
        private const float DeadZone = 0.2f;

        public event Action TapEvent;

        public event Action BeginEvent;

        /// <summary>
        /// The bool tells whether the drag was cancelled.
        /// </summary>
        public event Action<bool> EndEvent;

        public ReactiveProperty<Vector2> Position { get; } = new ReactiveProperty<Vector2>(Vector2.zero);

        public bool Blocked { get; set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!Blocked)
            {
                TapEvent?.Invoke();
            }
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!Blocked)
            {
                BeginEvent?.Invoke();
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!Blocked)
            {
                Position.Value = Vector2.ClampMagnitude((eventData.position - eventData.pressPosition) / Radius, 1f);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            var cancel = Position.Value.magnitude < DeadZone;
            Position.Value = Vector2.zero;
            if (!Blocked)
            {
                EndEvent?.Invoke(cancel);
            }
        }
    }
}
