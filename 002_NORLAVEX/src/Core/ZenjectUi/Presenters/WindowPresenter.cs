/*
 * Drives a UI window through opening and closing. Start disables input and plays the opening
 * through an Animator trigger, an AbstractTransition, or immediate completion; completion
 * re-enables input and raises TransitionInCompleteAction. Close runs once: it raises
 * StartTransitionOutAction, plays the out animation or transition, and when that completes it
 * stops both sounds and, one frame later, reports this window's type to the ViewFacade injected
 * through Construct. Deactivate and Activate toggle a deactivated state that is passed to the
 * in-transition, skips the transitions and ignores the Escape key.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using SolmeVex.Audio;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Core.ZenjectUi.Transitions;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Core.ZenjectUi.Presenters
{
    [PublicAPI]
    public class WindowPresenter : ViewPresenter
    {
        [SerializeField] [UsedImplicitly] private bool _needBlackout = true;
        [SerializeField] [UsedImplicitly] private AbstractTransition _transitionIn;
        [SerializeField] [UsedImplicitly] private AbstractTransition _transitionOut;

        [SerializeField] [UsedImplicitly] private Button _closeButton;
        private ViewFacade _viewFacade;

        public event Action OnAndroidBackClick;
        public event Action TransitionInCompleteAction;
        public event Action StartTransitionOutAction;

        public object Options { get; set; }

        public ViewLayer Layer { get; set; }
        public bool IsDebug { get; set; }
        public bool IsForce { get; set; }
        public bool DeactivateAnimation { get; set; }

        /// <summary>
        /// When false, a close-button click does not call Close; it only disables input and plays
        /// the click sound.
        /// </summary>
        private bool _isAutoCloseEnabled = true;
        private bool _isEnabled = true;


        public bool NeedBlackout => _needBlackout;

        public Button CloseButton => _closeButton;

        /// <summary>
        /// Requires _closeButton to be assigned, since IsActive is called on it directly.
        /// </summary>
        public bool IsCloseButtonEnabled =>
            IsEnabled && _closeButton.IsActive() && _closeButton.interactable;

        public bool IsEnabled
        {
            get => _isEnabled;
            // OnIsEnabledChanged runs on every assignment, even when the value does not change.
            set
            {
                _isEnabled = value;
                OnIsEnabledChanged();
            }
        }

        public bool IsAutoCloseEnabled
        {
            set => _isAutoCloseEnabled = value;
        }


        protected bool IsAndroidBackButtonEnabled { get; set; }

        protected ViewFacade ViewFacade => _viewFacade;

        protected virtual string OpenSound => "default_window_open";

        protected virtual string CloseSound => "default_window_close";

        /// <summary>
        /// Handles returned by AudioManager.Play, reset to null by the completion callback passed
        /// with each play.
        /// </summary>
        private AudioSource _openSound;
        private AudioSource _closeSound;

        private bool _isDeactivated;
        /// <summary>
        /// Set by the first Close, which makes later Close, Activate and Deactivate calls no-ops.
        /// </summary>
        private bool _isRemoving;


        /// <summary>
        /// When an Animator is present, PlayIn and PlayOut only set its triggers and never use
        /// either transition.
        /// </summary>
        private Animator _animator;
        private int _playInId;
        private int _playOutId;


        public void Open()
        {
        }

        public virtual void Close()
        {
            if (_isRemoving) return;

            _isRemoving = true;
            PlayOut();
        }

        [Inject]
        public void Construct(ViewFacade viewFacade)
        {
            _viewFacade = viewFacade;
        }

        public void Activate()
        {
            if (_isRemoving) return;
            if (!_isDeactivated) return;

            // The argument is the new deactivated state, so false here means the window becomes
            // active again.
            ChangeActiveState(false);
        }


        public void Deactivate()
        {
            if (_isRemoving) return;
            if (_isDeactivated) return;

            ChangeActiveState(true);
        }

        protected virtual void Update()
        {
            // Layer must be assigned before the first Update, because its InFocus is read on every
            // Escape press.
            if (Input.GetKeyDown(KeyCode.Escape) && !_isDeactivated && Layer.InFocus)
            {
                OnAndroidBackClick?.Invoke();
            }
        }

        protected virtual void ChangeActiveState(bool isDeactivated)
        {
            _isDeactivated = isDeactivated;

            _transitionIn?.Activate(isDeactivated);
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            _animator = GetComponent<Animator>();
            // The trigger names are hashed once so that SetTrigger does not look up strings each
            // time.
            _playInId = Animator.StringToHash("PlayIn");
            _playOutId = Animator.StringToHash("PlayOut");
        }

        protected override void Start()
        {
            base.Start();

            // Input stays blocked until the opening transition completes, which PlayIn may do
            // synchronously.
            IsEnabled = false;
            PlayIn();

            // The back-key handler is wired only for windows with a close button. It clicks that
            // button, so Escape follows the same path as a click.
            if (_closeButton != null)
            {
                _closeButton.onClick.AddListener(OnCloseClick);
                OnAndroidBackClick += OnAndroidBackClickHandler;
            }
        }

        protected override void OnDestroy()
        {
            _transitionIn?.Clear();
            _transitionOut?.Clear();

            OnAndroidBackClick -= OnAndroidBackClickHandler;
            _closeButton?.onClick.RemoveListener(OnCloseClick);

            base.OnDestroy();
        }

        protected virtual void OnCloseClick()
        {
            if (_isAutoCloseEnabled)
            {
                Close();
            }

            // Input is disabled whether or not auto-close is on.
            IsEnabled = false;

            OnPlayClickClose();
        }

        protected virtual void OnIsEnabledChanged()
        {
        }

        protected virtual void OnTransitionInComplete()
        {
            TransitionInCompleteAction?.Invoke();
        }

        protected virtual void OnTransitionOutComplete()
        {
        }

        protected void OnPlayOpenSound()
        {
            _openSound = AudioManager.Play
            (
                OpenSound,
                () => { _openSound = null; }
            );
        }

        protected void OnPlayCloseSound()
        {
            _closeSound = AudioManager.Play
            (
                CloseSound,
                () => { _closeSound = null; }
            );
        }

        protected virtual void OnPlayClickClose()
        {
            AudioManager.Play("close_button_pressed");
        }

        private void PlayIn()
        {
            // A deactivated window skips every animation and completes at once.
            // DeactivateAnimation suppresses only the in-transition, not the Animator. The open
            // sound plays on every path.
            if (!_isDeactivated)
            {
                if (_animator != null)
                {
                    _animator.SetTrigger(_playInId);
                }
                else if (_transitionIn != null && !DeactivateAnimation)
                {
                    _transitionIn.OnComplete += OnPlayInComplete;
                    _transitionIn.Play();
                }
                else
                {
                    OnPlayInComplete();
                }
            }
            else
            {
                OnPlayInComplete();
            }

            OnPlayOpenSound();
        }

        private void OnPlayInComplete()
        {
            _transitionIn?.Clear();

            IsEnabled = true;

            OnTransitionInComplete();
        }

        private void PlayOut()
        {
            // Raised before any animation starts, so the ViewLayer learns about the close first.
            StartTransitionOutAction?.Invoke();
            if (_animator != null)
            {
                _animator.SetTrigger(_playOutId);
            }
            else if (_transitionOut != null && !_isDeactivated)
            {
                _transitionOut.OnComplete += OnPlayOutComplete;
                _transitionOut.Play();
            }
            else
            {
                OnPlayOutComplete();
            }

            OnPlayCloseSound();
        }

        private void OnPlayOutComplete()
        {
            if (_animator != null)
            {
                // Only the Animator component is destroyed, not the window's game object.
                Destroy(_animator);
            }

            AudioManager.Stop(_openSound);
            AudioManager.Stop(_closeSound);

            OnTransitionOutComplete();

            // UniRx Observable.NextFrame delays the facade notification by one frame. The window's
            // runtime type identifies which view has closed.
            Observable.NextFrame().Subscribe(f => { _viewFacade.CloseViewComplete(GetType()); });
        }

        private void OnAndroidBackClickHandler()
        {
            // Uses the same conditions as IsCloseButtonEnabled. Invoking onClick runs OnCloseClick
            // together with any other listeners on the button.
            if (IsEnabled && _closeButton.IsActive() && _closeButton.interactable)
            {
                _closeButton.onClick.Invoke();
            }
        }
    }
}
