// Stand-in for DG.Tweening (DOTween by Demigiant): tweens run over frames from a hidden
// DontDestroyOnLoad object, interpolate the real target values (colour, alpha, scale, position,
// rotation) and fire OnComplete. Only the shortcuts, settings and eases the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// OutQuad is the default ease, as in DOTween.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum RotateMode
    {
        FastBeyond360
    }

    /// <summary>
    /// One tween: start values are read when it starts (after its delay); the setter gets the
    /// eased progress, plus the loop index for incremental loops.
    /// </summary>
    public class Tweener
    {
        private readonly float _duration;
        private readonly Func<Action<float>> _startup;
        private Action<float> _apply;
        private float _delay;
        private float _delayElapsed;
        private float _position;
        private int _loops = 1;
        private int _loop;
        private LoopType _loopType;
        private Ease _ease = Ease.OutQuad;
        private bool _unscaled;
        private bool _autoKill = true;
        private bool _started;
        private bool _playing = true;
        private bool _backwards;
        private bool _complete;
        private TweenCallback _onComplete;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            Target = target;
            _duration = duration;
            _startup = startup;
            IsActive = true;
        }

        internal object Target { get; private set; }

        internal bool IsActive { get; private set; }

        public Tweener SetDelay(float delay)
        {
            _delay = delay;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        /// <summary>
        /// -1 loops forever.
        /// </summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            _loops = loops;
            _loopType = loopType;
            return this;
        }

        /// <summary>
        /// true runs on unscaled time.
        /// </summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            _unscaled = isIndependentUpdate;
            return this;
        }

        public Tweener SetAutoKill(bool autoKillOnCompletion)
        {
            _autoKill = autoKillOnCompletion;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        /// <summary>
        /// Jumps to the end and fires OnComplete; ignored for infinite loops.
        /// </summary>
        public void Complete()
        {
            if (!IsActive || _loops < 0)
                return;
            Startup();
            _backwards = false;
            _loop = Math.Max(_loops - 1, 0);
            _position = _duration;
            Apply();
            Finish();
        }

        public void Kill(bool complete = false)
        {
            if (!IsActive)
                return;
            if (complete)
                Complete();
            IsActive = false;
            DOTweenRunner.Remove(this);
        }

        public void PlayForward()
        {
            if (!IsActive || _complete)
                return;
            _backwards = false;
            _playing = true;
        }

        /// <summary>
        /// Plays towards the start and pauses there.
        /// </summary>
        public void PlayBackwards()
        {
            if (!IsActive)
                return;
            _backwards = true;
            _complete = false;
            _playing = true;
        }

        internal void Update(float deltaTime, float unscaledDeltaTime)
        {
            if (!_playing)
                return;
            var dt = _unscaled ? unscaledDeltaTime : deltaTime;
            if (!_started)
            {
                _delayElapsed += dt;
                if (_delayElapsed < _delay)
                    return;
                dt = _delayElapsed - _delay;
                Startup();
            }

            if (_backwards)
            {
                _position -= dt;
                if (_position <= 0f)
                {
                    _position = 0f;
                    _playing = false;
                }
                Apply();
                return;
            }

            _position += dt;
            while (_position >= _duration)
            {
                if (_loops >= 0 && _loop >= _loops - 1)
                {
                    _position = _duration;
                    Apply();
                    Finish();
                    return;
                }
                _loop++;
                if (_duration <= 0f)
                    break;
                _position -= _duration;
            }
            Apply();
        }

        private void Startup()
        {
            if (_started)
                return;
            _started = true;
            _delayElapsed = _delay;
            _apply = _startup();
        }

        private void Apply()
        {
            var t = _duration > 0f ? Mathf.Clamp01(_position / _duration) : 1f;
            if (_loopType == LoopType.Yoyo && _loop % 2 == 1)
                t = 1f - t;
            if (_ease == Ease.OutQuad)
                t = t * (2f - t);
            _apply(_loopType == LoopType.Incremental ? _loop + t : t);
        }

        private void Finish()
        {
            _complete = true;
            _playing = false;
            _onComplete?.Invoke();
            if (_autoKill)
                Kill();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.color.a;
                return t =>
                {
                    var color = target.color;
                    color.a = Lerp(from, endValue, t);
                    target.color = color;
                };
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.alpha;
                return t => target.alpha = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.color;
                return t => target.color = new Color(Lerp(from.r, endValue.r, t), Lerp(from.g, endValue.g, t),
                    Lerp(from.b, endValue.b, t), Lerp(from.a, endValue.a, t));
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.localScale;
                return t => target.localScale = Vector3.LerpUnclamped(from, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.localPosition;
                return t => target.localPosition = Vector3.LerpUnclamped(from, endValue, t);
            });
        }

        /// <summary>
        /// Moves only y; x and z stay free for others to change.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.localPosition.y;
                return t =>
                {
                    var position = target.localPosition;
                    position.y = Lerp(from, endValue, t);
                    target.localPosition = position;
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return Run(target, duration, () =>
            {
                var from = target.anchoredPosition;
                return t => target.anchoredPosition = new Vector2(Lerp(from.x, endValue.x, t), Lerp(from.y, endValue.y, t));
            });
        }

        /// <summary>
        /// FastBeyond360: the Euler angles are interpolated as given, so -360 is a full turn.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            // The mode argument is never read, so the Euler angles are always interpolated as
            // given. In DOTween, DORotate's mode is optional and defaults to RotateMode.Fast,
            // which takes the shortest way round. This stub defines neither the default nor Fast.
            return Run(target, duration, () =>
            {
                var from = target.eulerAngles;
                return t => target.rotation = Quaternion.Euler(Vector3.LerpUnclamped(from, endValue, t));
            });
        }

        /// <summary>
        /// A fading wobble around z (10 swings) that ends on the start rotation.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f)
        {
            return Run(target, duration, () =>
            {
                var from = target.localRotation;
                // Unlike DOTween, whose shake rotates in random directions on every axis and has
                // vibrato and randomness settings, this stub swings only about z along a fixed
                // sine. Each run of the same tween therefore traces the same path.
                return t => target.localRotation = from * Quaternion.Euler(0f, 0f, strength * (1f - t) * Mathf.Sin(t * 20f * Mathf.PI));
            });
        }

        /// <summary>
        /// Kills every tween of this target, completing them first if asked; returns how many.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenRunner.KillTarget(target, complete);
        }

        private static float Lerp(float from, float to, float t)
        {
            return from + (to - from) * t;
        }

        private static Tweener Run(object target, float duration, Func<Action<float>> startup)
        {
            var tween = new Tweener(target, duration, startup);
            DOTweenRunner.Add(tween);
            return tween;
        }
    }

    /// <summary>
    /// Updates the live tweens once per frame; a tween whose target was destroyed is killed quietly.
    /// </summary>
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        private static readonly List<Tweener> Tweens = new List<Tweener>();
        private static DOTweenRunner _runner;

        internal static void Add(Tweener tween)
        {
            if (_runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                _runner = go.AddComponent<DOTweenRunner>();
            }
            Tweens.Add(tween);
        }

        internal static void Remove(Tweener tween)
        {
            Tweens.Remove(tween);
        }

        internal static int KillTarget(object target, bool complete)
        {
            var count = 0;
            foreach (var tween in Tweens.ToArray())
            {
                if (!tween.IsActive || !ReferenceEquals(tween.Target, target))
                    continue;
                tween.Kill(complete);
                count++;
            }
            return count;
        }

        private void Update()
        {
            foreach (var tween in Tweens.ToArray())
            {
                if (!tween.IsActive)
                    continue;
                var target = tween.Target as UnityEngine.Object;
                if (!ReferenceEquals(target, null) && target == null)
                    tween.Kill();
                else
                    tween.Update(Time.deltaTime, Time.unscaledDeltaTime);
            }
        }
    }
}
