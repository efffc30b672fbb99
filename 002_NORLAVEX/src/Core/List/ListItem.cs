using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace NORLAVEX.Core.List
{
    /// <summary>
    /// A list entry showing one model. The list sets its CurrentIndex, then its model through
    /// InitData; releasing a press on it reports CurrentIndex through OnClickEvent.
    /// </summary>
    public abstract class ListItem<T> : MonoBehaviour, IListItem, IPointerUpHandler
    {
        public Action<int> OnClickEvent { get; set; }

        public bool IsSelected { get; private set; }

        public int CurrentIndex { get; set; }

        public RectTransform RectTransform => transform as RectTransform;

        public T Data { get; private set; }

        public void InitData(T data)
        {
            Data = data;
            OnInit(data);
        }

        public virtual void SetSelected(bool status)
        {
            IsSelected = status;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            OnClickEvent?.Invoke(CurrentIndex);
        }

        protected abstract void OnInit(T model);

        protected virtual void OnAwake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        private void Awake()
        {
            OnAwake();
        }
    }
}
