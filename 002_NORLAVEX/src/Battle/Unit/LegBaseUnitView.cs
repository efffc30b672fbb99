/*
 * Connects the unit's view calls to the character model found under the body. Outfit changes go
 * through the character constructor. Reload, kit, shoot and grenade calls go to the animation
 * controller. Weapon objects are parented into per-slot containers that OnInit creates under the
 * right hand. OnInit must run first: until then the animation controller is null, so those calls
 * do nothing, and this class has added no weapon containers. Each OnUpdate feeds velocity and
 * aiming to the animator and counts down the switch time set by SwitchWeapon, raising the switched
 * event once it runs out.
 */
using System.Collections.Generic;
using Design.Model.Enums;
using JetBrains.Annotations;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.CharacterConstructor;
using UnityEngine;

namespace NORLAVEX.Battle.Unit
{
    /// <summary>
    /// The unit view used in battle: the character model's animation controller and constructor
    /// come from the body, each weapon slot hangs under the right hand and only the active one is
    /// shown; a slot change ends after its switch time with WeaponSwitched.
    /// </summary>
    public class LegBaseUnitView : UnitView
    {
        [SerializeField, UsedImplicitly]
        private string _leftHandName = "LeftHand";

        [SerializeField, UsedImplicitly]
        private string _rightHandName = "RightHand";

        [SerializeField, UsedImplicitly]
        private string _vestSlotName = "Vest";

        [SerializeField, UsedImplicitly]
        private string _helmetSlotName = "Helmet";

        [SerializeField, UsedImplicitly]
        private string _backpackSlotName = "Backpack";

        /// <summary>
        /// Indexed by weapon slot. Entries can be null for slots that have no visual weapon yet.
        /// </summary>
        private readonly List<GameObject> _visualWeapons = new List<GameObject>();
        private CharacterAnimationController _animation;
        private Transform _leftHand;
        /// <summary>
        /// Records the slot last passed to SwitchWeapon. _switching and _switchTimeLeft hold the
        /// countdown that OnUpdate runs.
        /// </summary>
        private int _activeSlot;
        private bool _switching;
        private float _switchTimeLeft;

        public override Transform LeftHandTransform => _leftHand;

        public override void WearOutfit(string slotName, string assetName)
        {
            // With no character constructor, either because none was found under the body or
            // because OnInit has not run, outfit calls do nothing.
            if (Constructor == null)
            {
                return;
            }

            Constructor.WearOutfit(slotName, assetName);
            ReinitializeRenderer();
        }

        public override void UnwearOutfit(string slotName)
        {
            if (Constructor == null)
            {
                return;
            }

            Constructor.UnwearOutfit(slotName);
            ReinitializeRenderer();
        }

        public override void SetVisualWeapon(GameObject weapon, int index)
        {
            // Pads the list with nulls so any index can be assigned. For example, index 1 on an
            // empty list first adds two null entries.
            while (_visualWeapons.Count <= index)
            {
                _visualWeapons.Add(null);
            }

            // A different object already in the slot is destroyed. Passing the same object again
            // keeps it.
            if (_visualWeapons[index] != null && _visualWeapons[index] != weapon)
            {
                Destroy(_visualWeapons[index]);
            }

            _visualWeapons[index] = weapon;
            // The weapon is recorded either way, but it is only parented when a container exists
            // for that index.
            if (weapon != null && index < WeaponContainers.Count)
            {
                // Parenting with worldPositionStays set to false, then zeroing the local pose,
                // puts the weapon exactly at the container's BarrelEnd.
                weapon.transform.SetParent(WeaponContainers[index].BarrelEnd, false);
                weapon.transform.localPosition = Vector3.zero;
                weapon.transform.localEulerAngles = Vector3.zero;
            }

            ReinitializeRenderer();
        }

        public override void SwitchWeapon(int index, WeaponAnimationType weaponAnimationType, float time)
        {
            _activeSlot = index;
            for (var i = 0; i < WeaponContainers.Count; i++)
            {
                // Only the chosen slot's container stays active, which hides the weapons in the
                // other slots.
                WeaponContainers[i].BarrelEnd.gameObject.SetActive(i == index);
            }

            if (_animation != null)
            {
                _animation.ChangeWeapon(weaponAnimationType, time);
            }

            // With a time of 0, as UnitController.SetWeapon passes, the next OnUpdate finishes the
            // switch at once.
            _switching = true;
            _switchTimeLeft = time;
        }

        public override void RefreshAim()
        {
            if (_animation != null)
            {
                _animation.SetAiming(RotatePointer != null);
            }
        }

        public override void WearVest(string assetName) => WearOutfit(_vestSlotName, assetName);

        public override void UnwearVest() => UnwearOutfit(_vestSlotName);

        public override void WearHelmet(string assetName) => WearOutfit(_helmetSlotName, assetName);

        public override void UnwearHelmet() => UnwearOutfit(_helmetSlotName);

        public override void WearBackpack(string assetName) => WearOutfit(_backpackSlotName, assetName);

        public override void UnwearBackpack() => UnwearOutfit(_backpackSlotName);

        public override void BeginReloadWeapon()
        {
            if (_animation != null)
            {
                _animation.StartReloading();
            }
        }

        public override void EndReloadWeapon()
        {
            if (_animation != null)
            {
                _animation.StopReloading();
            }
        }

        public override void BeginApplyKit()
        {
            if (_animation != null)
            {
                _animation.StartHealing();
            }
        }

        public override void EndApplyKit()
        {
            if (_animation != null)
            {
                _animation.StopHealing();
            }
        }

        public override void RealShoot()
        {
            if (_animation != null)
            {
                _animation.Attack();
            }
        }

        /// <summary>
        /// Finds the hands in the body by name (the body root stands in when a hand is missing)
        /// and makes one weapon container per slot under the right hand.
        /// </summary>
        protected override void OnInit(GameObject unit)
        {
            _animation = unit.GetComponentInChildren<CharacterAnimationController>(true);
            Constructor = unit.GetComponentInChildren<CharacterConstructor.CharacterConstructor>(true);

            _leftHand = TransformUtils.GetTransformWithName(unit.transform, _leftHandName) ?? unit.transform;
            var rightHand = TransformUtils.GetTransformWithName(unit.transform, _rightHandName) ?? unit.transform;
            // Creates two containers, matching the unit's two weapon slots. Each is named by its
            // index and sits at the right hand's origin.
            for (var i = 0; i < 2; i++)
            {
                var container = new GameObject("WeaponContainer" + i).transform;
                container.SetParent(rightHand, false);
                WeaponContainers.Add(new WeaponContainer(container));
            }
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (_animation != null)
            {
                // Uses the rigidbody's own velocity while it moves and otherwise the model's
                // synced velocity, so a unit moved by sync still animates. Only x and z reach the
                // animator.
                var velocity = Rigidbody.velocity.sqrMagnitude > 0f ? Rigidbody.velocity : UnitModel.SyncVelocity;
                _animation.SetVelocity(new Vector2(velocity.x, velocity.z));
                _animation.SetAiming(RotatePointer != null);
            }

            if (!_switching)
            {
                return;
            }

            // With a time of 0.5 and frames of 0.2, the countdown goes 0.3, 0.1, -0.1, so the
            // third update resets the flag and raises the event once.
            _switchTimeLeft -= deltaTime;
            if (_switchTimeLeft <= 0f)
            {
                _switching = false;
                InvokeWeaponSwitchedEvent();
            }
        }

        protected override void OnGrenadeThrow()
        {
            if (_animation != null)
            {
                _animation.GrenadeThrow();
            }
        }
    }
}
