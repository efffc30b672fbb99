/*
 * Holds the camera, its follow target and the offset that TopDownCamera smooths each frame.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Core.Camera.Settings
{
    [Serializable]
    public class CameraSettings
    {
        public UnityEngine.Camera Camera;
        public Transform Target;
        public Vector3 TargetOffset;
    }
}
