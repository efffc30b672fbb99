/*
 * Holds one current window and a first-in, first-out queue of pending ViewInfo entries for a UI
 * layer. AddView makes a window current and forwards its transition events as the layer's own
 * events. AddViewToLine and ForceAdd choose where an entry lands in the queue, and GetNextView
 * takes entries from the front. ClearLayer destroys the current window and every child, empties
 * the queue and raises OnAllViewRemovedAction. The queue is created in Awake, so queue members
 * fail before Awake has run.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Core.ZenjectUi.Data;
using NORLAVEX.Core.ZenjectUi.Presenters;
using UnityEngine;

namespace NORLAVEX.Core.ZenjectUi.Layers
{
    public class ViewLayer : MonoBehaviour
    {
        private List<ViewInfo> _inLineViews;

        public bool IsGui { get; set; }
        /// <summary>
        /// WindowPresenter.Update reads this flag, so the Escape key reaches a window only while
        /// its layer is in focus.
        /// </summary>
        public bool InFocus { get; set; }

        public event Action OnAddViewAction;
        public event Action OnTransitionInCompleteAction;
        public event Action OnStartRemoveViewAction;
        public event Action OnAllViewRemovedAction;
        public WindowPresenter CurrentWindow { get; set; }

        public int CountViewsInLine => _inLineViews.Count;

        public List<ViewInfo> InLineViews => _inLineViews;

        public void Awake()
        {
            _inLineViews = new List<ViewInfo>();
        }

        /// <summary>
        /// Each forwarded handler unsubscribes itself when it fires, so a window's transition-in
        /// completion and its start of transition-out are each relayed at most once.
        /// </summary>
        public void AddView(WindowPresenter view)
        {
            CurrentWindow = view;

            CurrentWindow.StartTransitionOutAction += OnStartHideView;
            CurrentWindow.TransitionInCompleteAction += OnTransitionInComplete;

            OnAddViewAction?.Invoke();
        }

        public void AddChild(GameObject child)
        {
            // worldPositionStays is false, so the child keeps its local position, rotation and
            // scale relative to the layer.
            child.transform.SetParent(transform, false);
        }

        /// <summary>
        /// An index of -1 appends. Any other index inserts there and must lie between 0 and Count,
        /// or List.Insert throws. For example, queue [A,B] with index 0 and view C becomes [C,A,B].
        /// </summary>
        public void AddViewToLine(Type viewServiceType, object options = null, bool isDebug = false, int index = -1)
        {
            if (index == -1)
            {
                _inLineViews.Add(new ViewInfo(viewServiceType, options));
                return;
            }

            _inLineViews.Insert(index, new ViewInfo(viewServiceType, options));
        }

        /// <summary>
        /// With no current window the entry is appended. For example, if the current window's type
        /// is B and the queue is [A,B,C], view D is inserted at index 2, giving [A,B,D,C].
        /// </summary>
        public void ForceAdd(Type viewServiceType, object options = null)
        {
            if (CurrentWindow == null)
            {
                _inLineViews.Add(new ViewInfo(viewServiceType, options));
            }
            else
            {
                for (int i = 0; i < _inLineViews.Count; i++)
                {
                    // Inserts right after the first queued entry whose type matches the current
                    // window; if no entry matches, the view goes to the front of the queue.
                    if (_inLineViews[i].ViewServiceType == CurrentWindow.GetType())
                    {
                        _inLineViews.Insert(i + 1, new ViewInfo(viewServiceType, options));
                        return;
                    }
                }

                _inLineViews.Insert(0, new ViewInfo(viewServiceType, options));
            }
        }

        public void ClearLine()
        {
            _inLineViews.Clear();
        }

        /// <summary>
        /// Returns and removes the head of the queue, or returns null when the queue is empty.
        /// Remove(info) drops the first matching element, which is index 0 here.
        /// </summary>
        public ViewInfo GetNextView()
        {
            if (_inLineViews.Count > 0)
            {
                ViewInfo info = _inLineViews[0];
                _inLineViews.Remove(info);
                return info;
            }

            return null;
        }

        /// <summary>
        /// Only StartTransitionOutAction is detached here. Unity defers Destroy to the end of the
        /// frame, while CurrentWindow is cleared at once.
        /// </summary>
        public void RemoveCurrentView()
        {
            if (CurrentWindow != null)
            {
                CurrentWindow.StartTransitionOutAction -= OnStartHideView;

                Destroy(CurrentWindow.gameObject);

                CurrentWindow = null;
            }
        }

        public void ClearLayer()
        {
            RemoveCurrentView();
            // Walks the children from last to first and destroys each one.
            for (var i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }

            _inLineViews.Clear();

            // Raised even when the layer was already empty.
            OnAllViewRemovedAction?.Invoke();
        }

        public void OnAllViewRemoved()
        {
            OnAllViewRemovedAction?.Invoke();
        }

        private void OnStartHideView()
        {
            CurrentWindow.StartTransitionOutAction -= OnStartHideView;

            OnStartRemoveViewAction?.Invoke();
        }

        private void OnTransitionInComplete()
        {
            CurrentWindow.TransitionInCompleteAction -= OnTransitionInComplete;

            OnTransitionInCompleteAction?.Invoke();
        }
    }
}
