/*
 * Top-down camera that is initialised with a target Transform and client camera settings and
 * exposes TargetPosition. Offset and scale behaviours can be added and removed while it runs. It
 * can shake with default values or with an explicit amount and duration.
 */
using Design.Model.Entity.Settings;
using NORLAVEX.Core.Camera.Settings;
using UnityEngine;

namespace NORLAVEX.Core.Camera
{
    public interface ITopDownCamera
    {
        CameraSettings CameraSettings { get; set; }

        Vector3 TargetPosition { get; }

        void Init(Transform target, ClientCameraSettings settings);

        /// <summary>
        /// Sets the scale.
        /// </summary>
        /// <param name="scale">Scale.</param>
        void SetScale(float scale);

        void AddOffsetBehaviour(IOffsetBehaviour offsetBehaviour);

        void RemoveOffsetBehaviour(IOffsetBehaviour offsetBehaviour);

        void AddScaleBehaviour(IScaleBehaviour scaleBehaviour);

        void RemoveScaleBehaviour(IScaleBehaviour scaleBehaviour);

        void Shake();

        void Shake(float amount, float duration);
    }
}
