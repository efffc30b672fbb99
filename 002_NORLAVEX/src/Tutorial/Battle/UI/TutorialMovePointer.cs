/*
 * Draws a dotted line from the local player toward a target point during a tutorial movement step.
 * StartPointTo stores the target and scales the dots in. Each frame, Update places the pointer on
 * the player and turns the container toward the target in the x-z plane. It also stretches the
 * dots to match the distance. Once the player is within the target radius, the pointer hides and
 * raises FinishPoint.
 */
using System;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi.Presenters;
using Zenject;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.UI
{
    public class TutorialMovePointer : ViewPresenter
    {
        private const float AnimationTime = 0.2f;
        
        public event Action FinishPoint;
        
        private readonly Vector3 _dotsScale = new Vector3(0.02f, 0.02f, 0.02f);

        [Inject, UsedImplicitly]
        private TutorialClient _tutorialClient;
        
        [UsedImplicitly,SerializeField]
        private Transform _container;

        [UsedImplicitly,SerializeField]
        private int _scaleCoefficient = 50;

        [UsedImplicitly,SerializeField]
        private float _offset = 0.5f;

        [UsedImplicitly,SerializeField]
        private RectTransform _dotsImage;

        private Vector3 _targetPosition;
        
        private bool _isActvate;
        
        private float _distance;
        
        private float _targetRadius;


        public void StartPointTo(Transform target, float targetRadius = 1, float delay = 0)
        {
            // The position is copied at call time; later movement of the target is not followed.
            _targetPosition = target.position;
            _targetRadius = targetRadius;
            _isActvate = true;
            // Scale starts at zero so the dots grow in from nothing after the delay.
            _dotsImage.localScale = Vector3.zero;
            _dotsImage.DOScale(_dotsScale,AnimationTime).SetDelay(delay);
        }
        
        public void StartPointTo(Vector3 target, float targetRadius = 1, float delay = 0)
        {
            _targetPosition = target;
            _targetRadius = targetRadius;
            _isActvate = true;
            _dotsImage.localScale= Vector3.zero;
            _dotsImage.DOScale(_dotsScale,AnimationTime).SetDelay(delay);
        }
        
        public void Hide()
        {
            _isActvate = false;
            _dotsImage.DOScale(Vector3.zero, AnimationTime);
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!_isActvate) return;
            transform.position = _tutorialClient.LocalPlayer.View.Transform.position;
            _distance = Vector3.Distance(_tutorialClient.LocalPlayer.View.Transform.position ,_targetPosition);
            var direction = _targetPosition - _tutorialClient.LocalPlayer.View.Transform.position;
            // Measures the ground-plane angle from +x and applies it as the UI container's z
            // rotation. For example, a target straight along +z gives 90 degrees.
            var angle = Mathf.Atan2(direction.z, direction.x) * Mathf.Rad2Deg;
            _container.localRotation =  Quaternion.Euler(new Vector3(0, 0, angle));
            // With the default values, a distance of 3 gives (3 - 0.5) * 50 = 125 units of width.
            _dotsImage.SetWidth((_distance - _offset) * _scaleCoefficient);
            if (_distance <= _targetRadius)
            {
                // Hide clears _isActvate, so FinishPoint fires once per StartPointTo.
                Hide();
                FinishPoint?.Invoke();
            }
        }
    }
}
