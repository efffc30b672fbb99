/*
 * Base for a control that steps a value of type T with next and previous buttons. Each click asks
 * the subclass for a candidate and assigns it through Value. There, ValidateValue may adjust the
 * candidate by reference or reject it. An accepted value calls the OnValueChanged hook first and
 * then raises ValueChanged. Button listeners are added in Start and removed in OnDestroy, and an
 * overridable hook runs after each.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Core.Ui
{
    public abstract class Stepper<T> : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private Button _nextValueButton;
        [SerializeField, UsedImplicitly] private Button _prevValueButton;

        private T _value;

        public event Action<T> ValueChanged;

        public T Value
        {
            get => _value;
            set
            {
                // A rejected value leaves the stored value unchanged and notifies nobody.
                // Assigning an equal value that passes validation still notifies.
                if (!ValidateValue(ref value)) return;
                _value = value;
                OnValueChanged(_value);
                ValueChanged?.Invoke(_value);
            }
        }

        protected abstract T GetNextValue();
        protected abstract T GetPrevValue();
        protected abstract bool ValidateValue(ref T value);

        private void Start()
        {
            _nextValueButton.onClick.AddListener(OnNextValueButtonClick);
            _prevValueButton.onClick.AddListener(OnPrevValueButtonClick);

            StartEvent();
        }

        private void OnDestroy()
        {
            _nextValueButton.onClick.RemoveListener(OnNextValueButtonClick);
            _prevValueButton.onClick.RemoveListener(OnPrevValueButtonClick);

            OnDestroyEvent();
        }

        private void OnNextValueButtonClick()
        {
            Value = GetNextValue();
        }

        private void OnPrevValueButtonClick()
        {
            Value = GetPrevValue();
        }

        protected virtual void StartEvent()
        {
        }

        protected virtual void OnDestroyEvent()
        {
        }

        protected virtual void OnValueChanged(T value)
        {
        }
    }
}
