using System.Collections.Generic;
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
        private readonly List<SceneObjectContainer> _inRange = new List<SceneObjectContainer>();

        [Inject]
        private IMessageSyncNotifier _messageSyncNotifier;

        private SceneObjectContainer _detected;

        private void OnTriggerEnter(Collider other)
        {
            var container = other.GetComponent<SceneObjectContainer>();
            if (container != null && !_inRange.Contains(container))
            {
                _inRange.Add(container);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            var container = other.GetComponent<SceneObjectContainer>();
            if (container != null)
            {
                _inRange.Remove(container);
            }
        }

        private void Update()
        {
            _inRange.RemoveAll(container => container == null || !container.gameObject.activeInHierarchy);

            SceneObjectContainer nearest = null;
            var nearestDistance = float.MaxValue;
            foreach (var container in _inRange)
            {
                var distance = (container.transform.position - transform.position).sqrMagnitude;
                if (distance < nearestDistance)
                {
                    nearest = container;
                    nearestDistance = distance;
                }
            }

            if (nearest == _detected)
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
