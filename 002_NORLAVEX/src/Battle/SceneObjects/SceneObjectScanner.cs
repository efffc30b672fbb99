using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.SceneObjects
{
    /// <summary>
    /// Sits on the local unit and follows the items whose triggers the unit touches; whenever the
    /// nearest of them changes it reports it with DetectedSceneObjectSync (null once none is left).
    /// </summary>
    public class SceneObjectScanner : MonoBehaviour
    {
        /// <summary>
        /// The reach of the unit's body round its position.
        /// </summary>
        private const float Reach = 0.5f;

        private readonly Collider[] _touched = new Collider[16];

        [Inject]
        private IMessageSyncNotifier _messageSyncNotifier;

        private SceneObjectContainer _detected;

        private void Update()
        {
            SceneObjectContainer nearest = null;
            var nearestDistance = float.MaxValue;
            var count = Physics.OverlapSphereNonAlloc(transform.position, Reach, _touched, ~0);
            for (var i = 0; i < count; i++)
            {
                var container = _touched[i].isTrigger ? _touched[i].GetComponent<SceneObjectContainer>() : null;
                var distance = container == null ? float.MaxValue : (container.transform.position - transform.position).sqrMagnitude;
                if (distance < nearestDistance)
                {
                    nearest = container;
                    nearestDistance = distance;
                }
            }

            // By reference: a destroyed item compares equal to null, and its going is reported.
            if (ReferenceEquals(nearest, _detected))
            {
                return;
            }

            _detected = nearest;
            var message = _messageSyncNotifier.GetMessage<DetectedSceneObjectSync>();
            message.SceneObject = nearest;
            _messageSyncNotifier.Send(message);
        }
    }
}
