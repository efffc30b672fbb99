/*
 * Unity view that parents a unit body under a container, turns the container and shoot transforms
 * every frame, and swaps renderer materials for visibility effects. InitView must run before
 * anything else: it stores the model, fetches the Rigidbody, creates the lists and collects the
 * renderers. UpdateView then picks one rotation mode per frame. StartAim, RotateToTarget and
 * GrenadeThrow start aiming by setting the pointer, flags and a countdown, and RotateProcessingAim
 * consumes that countdown. Subclasses supply equipment, weapon and animation behavior through the
 * abstract members.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.CharacterConstructor;
using NORLAVEX.Targets.Pointers;
using NORLAVEX.UI.Game;
using Design.Model.Enums;

using UnityEngine;

namespace NORLAVEX.Battle.Unit
{
    public abstract class UnitView : DestroyableView, IUnitView
    {
        public event Action WeaponSwitched;

        /// <summary>
        /// Seconds that a grenade throw keeps the unit facing the throw direction before normal
        /// rotation resumes.
        /// </summary>
        public const float DefaultTimeToResetRotation = 1.75f;

        [SerializeField, UsedImplicitly]
        private Transform _container;

        [SerializeField, UsedImplicitly]
        private Transform _cameraTarget;

        [SerializeField, UsedImplicitly]
        private Transform _moveTransform;

        [SerializeField, UsedImplicitly]
        private Transform _shootTransform;

        /// <summary>
        /// Transform the container looks at. SetTarget cannot replace it while ShootToTarget is
        /// set.
        /// </summary>
        private Transform _targetToRotate;
        /// <summary>
        /// While non-null, this pointer takes priority over every other rotation mode in
        /// UpdateView.
        /// </summary>
        private IRotatePointer _rotatePointer;
        /// <summary>
        /// Countdown in seconds, decremented by RotateProcessingAim until the aim flags are
        /// cleared.
        /// </summary>
        private float _timeToResetRotation;

        /// <summary>
        /// Set to false by SetMaterial and back to true by a non-forced ResetRenderer.
        /// ReinitializeRenderer reads it to decide whether to reapply _lastMaterial.
        /// </summary>
        private bool _currentVisibility = true;
        List<RendererMaterialsPair> _rendererMaterialsPairs;
        private Material _lastMaterial;

        public CharacterConstructor.CharacterConstructor Constructor { get; set; }
        public bool IgnoreRotateToTarget { get; private set; }
        public bool ShootToTarget { get; private set; }

        public EmojiIconPresenter EmojiIconPresenter { get; set; }

        public Rigidbody Rigidbody { get; private set; }
        public Transform CameraTarget { get { return _cameraTarget; } }
        public Transform BodyTransform { get; private set; }
        public Transform TransformContainer { get { return _container; } }
        public Transform MoveTransform { get { return _moveTransform; } }
        public Transform ShootTransform { get { return _shootTransform; } }

        public List<WeaponContainer> WeaponContainers { get; private set; }
        public IUnitModel UnitModel { get; private set; }

        public IRotatePointer RotatePointer { get { return _rotatePointer; } }

        /// <summary>
        /// The body is parented under _container before the renderers are collected, because
        /// OnInitializeRenderer searches only _container's children. The list must exist before
        /// InitializeRenderer runs, since that call resets and clears it.
        /// </summary>
        public void InitView(IUnitModel model,  GameObject unit)
        {
            this.UnitModel = model;

            unit.transform.parent = _container.transform;
            unit.transform.localPosition = Vector3.zero;
            unit.transform.localEulerAngles = Vector3.zero;

            Rigidbody = GetComponent<Rigidbody>();
            // A zero threshold keeps the physics engine from putting the body to sleep when it is
            // nearly still.
            Rigidbody.sleepThreshold = 0;

            WeaponContainers = new List<WeaponContainer>();

            this.BodyTransform = unit.transform;

            this.OnInit(unit);


            _rendererMaterialsPairs = new List<RendererMaterialsPair>();
            InitializeRenderer();
            this.ApplyModel(model);
        }

        public void UpdateView(float deltaTime)
        {
            Target.eulerAngles = BodyTransform.eulerAngles;

            // Priority order is an active pointer first, then timed aiming while either flag is
            // set, and otherwise facing the target or the direction of movement.
            if (_rotatePointer != null)
                this.Rotate();
            else if (IgnoreRotateToTarget || ShootToTarget)
                this.RotateProcessingAim();
            else
                this.RotateAfterAim();

            this.OnUpdate(deltaTime);
        }

        public void RotateToTarget(Transform target, float timeToRotate)
        {
            // With the countdown at zero, the next RotateProcessingAim call clears both flags on
            // its first frame.
            _timeToResetRotation = 0;
            this.ShootToTarget = true;
            this.IgnoreRotateToTarget = true;
        }

        /// <summary>
        /// The vertical component is replaced by the container's, so the shot direction stays level
        /// with the body. For example, timeToRotate 0.5 at 60 fps keeps the aim for about 30
        /// frames.
        /// </summary>
        public void RotateToTarget(Vector3 direction, bool isTarget, float animationTime, float timeToRotate)
        {
            direction.y = this.TransformContainer.forward.y;
            this.ShootTransform.forward = direction;
            _timeToResetRotation = timeToRotate;

            // For a shot without a target, the stored target is dropped and animationTime drives
            // the countdown. ShootToTarget stays unset, so RotateProcessingAim does not track any
            // transform.
            if (!isTarget)
            {
                _targetToRotate = null;
                _timeToResetRotation = animationTime;
            }
            else
            {
                this.ShootToTarget = true;
            }
            this.IgnoreRotateToTarget = true;
        }

        public virtual void SetTarget(Transform target)
        {
            // The target is locked while a shot at a target is active, so new targets are ignored
            // until the countdown clears ShootToTarget.
            if (ShootToTarget == false)
                _targetToRotate = target;
        }

        public virtual void RealShoot()
        {

        }

        public void GrenadeThrow(Vector3 direction)
        {
            direction.y = this.TransformContainer.forward.y;
            this.TransformContainer.forward = direction;
            _timeToResetRotation = DefaultTimeToResetRotation;
            this.ShootToTarget = true;
            this.IgnoreRotateToTarget = true;

            this.OnGrenadeThrow();
        }

        public void SetVisibility(bool visible)
        {
            // Target markers are toggled only while health is positive, so a dead unit's markers
            // keep their state. Renderers are toggled in every case.
            if (this.UnitModel.Health.Value > 0)
            {
                TargetContainer.gameObject.SetActive(visible);
                Target.gameObject.SetActive(visible);
            }

            for (int i = 0; i < _rendererMaterialsPairs.Count; i++)
            {
                // Skips renderers that have been destroyed since they were collected.
                if (_rendererMaterialsPairs[i].RendererLink != null)
                {
                    _rendererMaterialsPairs[i].RendererLink.enabled = visible;
                }
            }
        }

        public void StartAim(IRotatePointer rotatePointer)
        {
            // Passing null ends pointer mode, and UpdateView falls back to timed aiming or
            // RotateAfterAim.
            _rotatePointer = rotatePointer;
        }

        private void Awake()
        {
        }

        private void Rotate()
        {
            if(_rotatePointer != null)
            {
                // The container snaps to the pointer direction while the shoot transform eases
                // after it. At 60 fps the factor 10 × deltaTime is about 0.17 of the remaining
                // angle per frame.
                TransformContainer.forward = _rotatePointer.Direction;
                ShootTransform.rotation = Quaternion.Lerp(ShootTransform.rotation, TransformContainer.rotation, 10.0f * Time.deltaTime);
            }
        }

        void RotateToTarget()
        {
            if(_targetToRotate != null)
            {
                // After LookAt only the yaw is kept, so the unit does not tilt toward targets
                // above or below it.
                TransformContainer.LookAt(_targetToRotate);
                var yRotation = TransformContainer.localEulerAngles.y;
                TransformContainer.localEulerAngles = new Vector3(0.0f, yRotation, 0.0f);
                ShootTransform.rotation = Quaternion.Lerp(ShootTransform.rotation, TransformContainer.rotation, 10.0f * Time.deltaTime);
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Pausing drops the aim pointer. After resuming, the unit rotates by target or
            // movement until StartAim is called again.
            if (pauseStatus)
                StartAim(null);
        }

        private void RotateAfterAim()
        {
            if (_targetToRotate != null)
                RotateToTarget();
            else if (this.IsMove(Rigidbody.velocity) || this.IsMove(this.UnitModel.SyncVelocity))
            {
                TransformContainer.rotation = Quaternion.Lerp(TransformContainer.rotation, MoveTransform.rotation, 10.0f * Time.deltaTime);
                ShootTransform.rotation = Quaternion.Lerp(ShootTransform.rotation, MoveTransform.rotation, 10.0f * Time.deltaTime);
            }
        }

        private bool IsMove(Vector3 velocity)
        {
            // Only x and z are checked against 0.01. A pure fall such as (0, -5, 0) counts as not
            // moving.
            return Mathf.Abs(velocity.x) > 0.01f || Mathf.Abs(velocity.z) > 0.01f;
        }

        private void RotateProcessingAim()
        {
            _timeToResetRotation -= Time.deltaTime;

            // When the countdown runs out, both flags and the target are cleared in the same
            // frame, and the next UpdateView returns to RotateAfterAim.
            if (_timeToResetRotation <= 0)
            {
                this.IgnoreRotateToTarget = false;
                _targetToRotate = null;
                this.ShootToTarget = false;
            }

            if (ShootToTarget == false)
                this.Rotate();
            else
                this.RotateToTarget();
        }

        public abstract Transform LeftHandTransform { get; }

        public abstract void WearOutfit(string slotName, string assetName);
        public abstract void UnwearOutfit(string slotName);

        public abstract void SetVisualWeapon(GameObject weapon, int index);
        public abstract void SwitchWeapon(int index, WeaponAnimationType weaponAnimationType, float time);
        public abstract void RefreshAim();
        public abstract void WearVest(string assetName);
        public abstract void UnwearVest();
        public abstract void WearHelmet(string assetName);
        public abstract void UnwearHelmet();
        public abstract void WearBackpack(string assetName);
        public abstract void UnwearBackpack();

        public abstract void BeginReloadWeapon();
        public abstract void EndReloadWeapon();

        public abstract void BeginApplyKit();
        public abstract void EndApplyKit();
        protected abstract void OnInit(GameObject unit);
        protected abstract void OnUpdate(float deltaTime);

        protected abstract void OnGrenadeThrow();

        protected void InvokeWeaponSwitchedEvent()
        {
            // The null check covers the case where nothing has subscribed.
            if (WeaponSwitched != null)
                WeaponSwitched.Invoke();
        }

        public void InitializeRenderer()
        {
            OnInitializeRenderer();
        }

        public void ReinitializeRenderer()
        {
            // Freshly collected renderers carry their own materials, so an override material that
            // was active is applied again.
            OnInitializeRenderer();
            if (!_currentVisibility && _lastMaterial != null)
            {
                SetMaterial(_lastMaterial);
            }
        }

        public void ResetRenderer(bool forced = false)
        {
            // A forced reset restores the materials but keeps the override state, so a renderer
            // rebuild does not forget that a material was applied.
            if (!forced)
                _currentVisibility = true;
            for (int i = 0; i < _rendererMaterialsPairs.Count; i++)
            {
                _rendererMaterialsPairs[i].RestoreMaterials();
            }
        }

        public void SetMaterial(Material material)
        {
            _currentVisibility = false;
            _lastMaterial = material;

            for (int i = 0; i < _rendererMaterialsPairs.Count; i++)
            {
                // Renderers whose current material is null are left untouched.
                if (_rendererMaterialsPairs[i].RendererLink != null && _rendererMaterialsPairs[i].RendererLink.material != null)
                {
                    _rendererMaterialsPairs[i].RendererLink.material = material;
                }
            }
        }

        protected override void OnDispose()
        {

        }

        protected void OnInitializeRenderer()
        {
            // Original materials are restored before the list is cleared, so the previously
            // collected renderers do not keep an override.
            ResetRenderer(true);
            _rendererMaterialsPairs.Clear();

            // The true argument includes inactive children. Objects whose name contains "Shadow"
            // and particle renderers are excluded, so material swaps and visibility toggles skip
            // them.
            Renderer[] componentsInChildren = _container.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer renderer in componentsInChildren)
            {
                if (!renderer.gameObject.name.Contains("Shadow") && renderer.GetType() != typeof(ParticleSystemRenderer))
                {
                    RendererMaterialsPair pair = new RendererMaterialsPair();
                    pair.RendererLink = renderer;
                    // The renderer's current material array is saved, and RestoreMaterials uses it
                    // later.
                    pair.Materials = renderer.materials;
                    _rendererMaterialsPairs.Add(pair);
                }
            }
        }
    }
}
