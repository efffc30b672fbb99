/*
 * Keeps an info canvas over a world object as seen through a second camera. ApplyTargetContainer
 * parents the view, finds the two cameras by object name and shrinks the canvas. It must run
 * before the first LateUpdate, which needs both cameras. Each frame, the parent's position is
 * projected through the game camera and back out through the target camera, and the view is turned
 * to face that camera. Subclasses then get OnUpdate.
 */
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public class InfoView : MonoBehaviour, IInfoView {
    
        private Camera _camera;
        private Camera _gameCamera;
        [SerializeField] private Transform _canvasContainer;
        public Transform CanvasContainer => _canvasContainer;

        public void ApplyTargetContainer(Transform targetContainer) {
            transform.SetParent(targetContainer);
            transform.localPosition = Vector3.zero;
            _camera = GameObject.Find("TargetCamera").GetComponent<Camera>();
            _gameCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            
            _canvasContainer.localScale = new Vector3(0.075f,0.075f,0.075f);
        }

        public void AddElement(Transform element) {
            AddElement(element, Vector3.zero);
        }

        public void AddElement(Transform element, Vector3 offset) {
            element.SetParent(CanvasContainer, false);
            element.localScale = Vector3.one;
            element.localPosition = offset;
        }

        protected virtual void OnUpdate() {
        }

        private void LateUpdate() {
            Vector3 screenPoint = _gameCamera.WorldToScreenPoint(transform.parent.position);
            Vector3 worldPoint = _camera.ScreenToWorldPoint(screenPoint);

            transform.position = worldPoint;

            transform.LookAt(transform.position + _camera.transform.rotation * Vector3.forward,
                _camera.transform.rotation * Vector3.up);
            
     
            OnUpdate();
            
        }
    }
}
