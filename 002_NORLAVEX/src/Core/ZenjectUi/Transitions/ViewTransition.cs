using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace NORLAVEX.Core.ZenjectUi.Transitions
{
    /// <summary>
    /// Plays a set of tween transitions together, all showing or all hiding as MoveType says, and
    /// calls OnComplete once the last of them has finished (at once when there are none).
    /// </summary>
    public class ViewTransition : AbstractTransition
    {
        [SerializeField] private MoveType _moveType;
        [SerializeField] private List<TweenTransition> _transitions;

        private readonly List<Tweener> _tweeners = new List<Tweener>();
        private int _running;

        public override Action OnComplete { get; set; }

        public override AbstractTransition Play()
        {
            Kill();
            foreach (var transition in _transitions)
            {
                transition.Init(_moveType == MoveType.Show);
                var tweener = transition.Play();
                if (tweener != null)
                {
                    _running++;
                    _tweeners.Add(tweener.OnComplete(OnTweenComplete));
                }
            }

            if (_running == 0)
            {
                OnComplete?.Invoke();
            }

            return this;
        }

        /// <summary>
        /// The tweens carry no animation clips, so the clip and trigger names change nothing.
        /// </summary>
        public override AbstractTransition Play(string clipName, string triggerName)
        {
            return Play();
        }

        public override void Clear()
        {
            Kill();
            OnComplete = null;
        }

        /// <summary>
        /// A deactivated window hides the objects its transitions move or fade.
        /// </summary>
        public override void Activate(bool state)
        {
            foreach (var transition in _transitions)
            {
                transition.ObjectTransform?.gameObject.SetActive(!state);
            }
        }

        private void Kill()
        {
            _tweeners.ForEach(tweener => tweener.Kill());
            _tweeners.Clear();
            _running = 0;
        }

        private void OnTweenComplete()
        {
            if (--_running == 0)
            {
                _tweeners.Clear();
                OnComplete?.Invoke();
            }
        }
    }
}
