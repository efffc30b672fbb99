/*
 * Shows a marker and name plate for one selectable target. ApplyTarget binds the target,
 * subscribes to its health and destroy events, and starts with both markers off. Show and
 * Deactivate then switch between the active and unactive markers. Health at or below zero, or
 * destruction, turns both markers off. Each frame the name text is hidden while the unit is a
 * spectator target. Dispose unsubscribes, and Unity's OnDestroy calls it.
 */
using NORLAVEX.Battle.Network;
using NORLAVEX.Battle.Unit;
using JetBrains.Annotations;
using NORLAVEX.UI.Game;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Targets
{
    public class TargetSelectableView : InfoView, ITargetSelectableView
    {
        [SerializeField] private GameObject _activeMarker;
        [SerializeField] private GameObject _unactiveMarker;
        [SerializeField] private GameObject _nameConainer;
        [SerializeField] private TextMeshProUGUI _nameTextMesh;

        [SerializeField] private GameObject _container;
        
        public bool HidedTarget { get; private set; }

        public bool Selectable { get; private set; }
        public ITargetSelectable Target => _target;

        public string PlayerName { get; set; }

        protected GameObject NameConainer => _nameConainer;

        private ITargetSelectable _target;

        private IUnitModel _model;

        /// <summary>
        /// Must run before Show or Deactivate are called elsewhere, because PlayAnimationActive
        /// reads Target.AutoTarget. Each call adds the event handlers again.
        /// </summary>
        public void ApplyTarget(ITargetSelectable target, string targetName = null)
        {
            _target = target;
            ApplyTargetContainer(_target.TargetContainer);
            CanvasContainer.transform.localScale = new Vector3(0.067f, 0.067f, 0.067f);
            target.HealthChangedEvent += OnHealthChangedEvent;
            target.OnDestroyEvent += OnDestroyObject;
            Selectable = true;
            _nameConainer.gameObject.SetActive(true);
            _nameTextMesh.text = targetName;
            
            if (DebugSettings.Instance.Settings.EnableHealthBar)
            {
                // The shift is added, not set, so every ApplyTarget call with health bars enabled
                // raises the name another 25 units.
                _nameConainer.transform.localPosition += new Vector3(0f, 25f, 0f);
            }

            PlayerName = targetName;

            // Both markers start hidden; callers must call Show to reveal one.
            Deactivate();

            // The cast gives null for models that are not UnitModel, and OnUpdate then never
            // toggles the name text.
            _model = Target.DestroyableController.DestroyableModel as UnitModel;

            // For non-auto targets the unactive marker is hidden here for good, because
            // PlayAnimationActive skips it for them.
            if (!Target.AutoTarget)
            {
                _unactiveMarker.gameObject.SetActive(false);
            }
        }

        public void Show(bool active)
        {
            // Show(true) turns on the active marker and turns off the unactive one; Show(false)
            // does the reverse.
            PlayAnimationActive(active, !active);
        }

        public void Deactivate()
        {
            PlayAnimationActive(false, false);
        }

        public void HideTarget(bool hide)
        {
            HidedTarget = hide;
            _container?.SetActive(!hide);
        }

        public void Dispose()
        {
            // A view that never received a target has nothing to unsubscribe, so OnDestroy can
            // always call Dispose.
            if (_target == null)
            {
                return;
            }

            _target.HealthChangedEvent -= OnHealthChangedEvent;
            _target.OnDestroyEvent -= OnDestroyObject;
        }

        protected override void OnUpdate()
        {
            if (_model != null)
            {
                // The current active state is checked first, so SetActive runs only when it
                // differs from the spectator flag.
                if (_nameTextMesh.gameObject.activeSelf)
                {
                    if (_model.IsSpectatorTarget)
                    {
                        _nameTextMesh.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!_model.IsSpectatorTarget)
                    {
                        _nameTextMesh.gameObject.SetActive(true);
                    }
                }
            }
        }

        private void OnDestroyObject(ITargetSelectable target)
        {
            Deactivate();
        }

        private void PlayAnimationActive(bool enableActiveMarker, bool enableUnactiveMarker)
        {
            if (_unactiveMarker != null && Target.AutoTarget)
            {
                _unactiveMarker.gameObject.SetActive(enableUnactiveMarker);
            }

            _activeMarker?.gameObject.SetActive(enableActiveMarker);
        }
        
        private void OnHealthChangedEvent(float helath)
        {
            // Zero counts as dead, so both markers go off as soon as health reaches 0.
            if (helath <= 0)
            {
                Deactivate();
            }
        }

        private void OnDestroy()
        {
            Dispose();
        }
    }
}
