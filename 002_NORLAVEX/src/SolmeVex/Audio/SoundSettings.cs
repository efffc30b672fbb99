/*
 * Inspector-editable asset holding the playback parameters of one sound: clips, mixer routing,
 * fade and timing values, volume and pitch ranges, and 3D and curve settings. It holds data only;
 * SoundPossibility pairs a clip with an integer Possibility value for the AudioClips list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;


namespace SolmeVex.Audio
{
    [CreateAssetMenu(fileName = "SoundSettings", menuName = "Sounds/Settings", order = 1)]
    public class SoundSettings : ScriptableObject
    {
        /// <summary>
        /// An auto-property, so Unity does not serialize it; it is set at runtime and not saved in
        /// the asset.
        /// </summary>
        public string Name { get; set; }
        public AudioClip AudioClip;
        public List<SoundPossibility> AudioClips;
        [Space] public AudioType AudioType;
        public AudioMixerGroup AudioMixerGroup;
        public bool Interrupted = true;
        public int Priority;
        public bool Loop;
        public float FadeIn;
        public float FadeOut;
        public float Timeout;
        [Space] public float MinVolume = 1;
        public float MaxVolume = 1;
        [Space] public float MinPitch;
        public float MaxPitch;
        public float MinSecondsDiff = 0.01f;
        public float NextVolum;
        public float NextPitch;
        [Range(0f, 1f)] public float SpatialBlend;

        /// <summary>
        /// Hidden from the inspector but still serialized, being a public field.
        /// </summary>
        [HideInInspector] public int CountRepeat;
        public bool Is3D;

        [Range(0f, 5f)] public float DopplerLevel = 1f;
        [Range(0f, 360f)] public float Spread = 0f;

        public AudioRolloffMode AudioRolloffMode;
        public float MinDistance = 1f;
        public float MaxDistance = 100f;
        public AnimationCurve CustomVolumeCurve;

        public bool LowPass;
        public AnimationCurve CustomLowPassCurve;

        public bool PriorityCurve;
        public AnimationCurve CustomPriorityCurve;

        /// <summary>
        /// Defaults to a flat curve at 1 from time 0 to time 1.
        /// </summary>
        public AnimationCurve CustomReverbCurve = AnimationCurve.Linear(0.0f, 1.0f, 1.0f, 1.0f);
    }

    [System.Serializable]
    public class SoundPossibility
    {
        public AudioClip AudioClip;
        public int Possibility;
    }
}
