/*
 * A Unity component that hides itself on load, shows exactly one of two state objects depending on
 * a flag, and exposes the name of its assigned animation clip.
 */
using UnityEngine;

namespace NORLAVEX.UI.LockNotification
{
    public class LockNotificationItem : MonoBehaviour
    {
        [SerializeField]
        private AnimationClip _animation;
        [SerializeField]
        private GameObject _stateOn;
        [SerializeField]
        private GameObject _stateOff;

        public string AnimationName
        {
            get => _animation.name;
        }

        public void Awake()
        {
            gameObject.SetActive(false);
        }

        public void Show(bool isOn)
        {
            // After each call exactly one of the two state objects is active: the on object when
            // isOn is true, the off object otherwise.
            _stateOn.SetActive(isOn);
            _stateOff.SetActive(!isOn);
        }
    }
}
