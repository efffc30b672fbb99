using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SolmeVex.Audio
{
    /// <summary>
    /// Plays named sounds described by SoundSettings assets under Resources ("Sounds/" + name). Each
    /// sound gets its own object with an AudioSource; a one-shot is reported finished once its clip
    /// has played (audio is inert here, so on the next frame), a looping one runs until stopped.
    /// </summary>
    public static class AudioManager
    {
        private const string SoundsPath = "Sounds/";

        private static readonly Dictionary<AudioSource, Action> Playing = new Dictionary<AudioSource, Action>();

        /// <summary>
        /// The transform 3D sounds follow, e.g. the player's unit in battle.
        /// </summary>
        public static Transform FollowTransform { get; set; }

        /// <summary>
        /// The mixer snapshot last transitioned to.
        /// </summary>
        public static string CurrentSnapshot { get; private set; }

        /// <summary>
        /// Returns null, and never calls onFinish, when no sound of that name exists.
        /// </summary>
        public static AudioSource Play(string name, Action onFinish = null)
        {
            var settings = Resources.Load<SoundSettings>(SoundsPath + name);
            if (settings == null)
            {
                return null;
            }

            settings.Name = name;
            var source = new GameObject("Sound " + name).AddComponent<AudioSource>();
            source.gameObject.AddComponent<SoundPlayback>();
            source.clip = settings.AudioClip;
            source.loop = settings.Loop;
            source.volume = settings.MaxVolume;
            source.Play();
            Playing[source] = onFinish;
            return source;
        }

        /// <summary>
        /// Stops without calling the finish callback; null or an already stopped source is ignored.
        /// The fade is not heard, so the sound stops at once.
        /// </summary>
        public static void Stop(AudioSource source, float fade = 0f)
        {
            if (source == null || !Playing.Remove(source))
            {
                return;
            }

            source.Stop();
            Object.Destroy(source.gameObject);
        }

        public static void TransitionTo(string snapshot, float time)
        {
            CurrentSnapshot = snapshot;
        }

        private static void Finish(AudioSource source)
        {
            Action onFinish;
            if (!Playing.TryGetValue(source, out onFinish))
            {
                return;
            }

            Stop(source);
            onFinish?.Invoke();
        }

        /// <summary>
        /// Ends its one-shot sound when the clip is over and keeps the sound on FollowTransform.
        /// </summary>
        private sealed class SoundPlayback : MonoBehaviour
        {
            private AudioSource _source;

            private void Awake()
            {
                _source = GetComponent<AudioSource>();
            }

            private void Update()
            {
                if (FollowTransform != null)
                {
                    transform.position = FollowTransform.position;
                }

                if (!_source.loop)
                {
                    Finish(_source);
                }
            }

            private void OnDestroy()
            {
                Playing.Remove(_source);
            }
        }
    }
}
