/*
 * Reports a press and hold on this UI element: StateChanged gets true on pointer down and false on
 * pointer up.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace NORLAVEX.UI.Game
{
    public class ScoreButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public event Action<bool> StateChanged;

        public void OnPointerDown(PointerEventData eventData)
        {
            StateChanged?.Invoke(true);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            StateChanged?.Invoke(false);
        }
    }
}
