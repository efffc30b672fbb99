/*
 * View side of a battle unit in Unity, extending the destroyable view and also disposable. It
 * exposes the Rigidbody and the transforms used for the camera target, body, movement, shooting
 * and the left hand. It accepts commands to rotate, shoot, throw a grenade, switch weapons, change
 * visibility and material, and put on or take off outfits, vests, helmets and backpacks.
 */
using System.Collections.Generic;
using Design.Model.Enums;
using NORLAVEX.Core;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.CharacterConstructor;
using NORLAVEX.Targets.Pointers;
using UnityEngine;
using NORLAVEX.UI.Game;

namespace NORLAVEX.Battle.Unit
{
    public interface IUnitView : IDestroyableView, System.IDisposable
    {
        event System.Action WeaponSwitched;

        Rigidbody Rigidbody { get; }

        Transform CameraTarget { get; }

        Transform BodyTransform { get; }

        Transform TransformContainer { get; }

        Transform MoveTransform { get; }

        Transform ShootTransform { get; }

        IRotatePointer RotatePointer { get; }

        List<WeaponContainer> WeaponContainers { get; }

        CharacterConstructor.CharacterConstructor Constructor { get; }

        Transform LeftHandTransform { get; }

        bool IgnoreRotateToTarget { get; }

        bool ShootToTarget { get; }

        EmojiIconPresenter EmojiIconPresenter { get; set; }

        /// <summary>
        /// Sets the view up from a unit model and the unit's GameObject.
        /// </summary>
        void InitView(IUnitModel model, GameObject unit);

        void UpdateView(float deltaTime);

        void RotateToTarget(Transform target, float timeToRotate);

        /// <summary>
        /// Overload that rotates toward a direction instead of a Transform, with a target flag and
        /// separate animation and rotation times.
        /// </summary>
        void RotateToTarget(Vector3 direction, bool isTarget, float animationTime, float timeToRotate);

        void RealShoot();

        void GrenadeThrow(Vector3 direction);

        void SetVisibility(bool visible);

        void SwitchWeapon(int index, WeaponAnimationType weaponAnimationType, float time);

        void StartAim(IRotatePointer rotatePointer);

        void SetVisualWeapon(GameObject weapon, int index);

        /// <summary>
        /// The forced flag is optional and defaults to false when it is omitted.
        /// </summary>
        void ResetRenderer(bool forced = false);

        void SetMaterial(Material material);

        void SetTarget(Transform target);

        void RefreshAim();

        void WearOutfit(string slotName, string assetName);

        void ReinitializeRenderer();

        void WearVest(string assetName);

        void UnwearVest();

        void WearHelmet(string assetName);

        void UnwearHelmet();

        void WearBackpack(string assetName);

        void UnwearBackpack();

        /// <summary>
        /// Begin and end calls come in pairs, here for reloading and below for applying a kit.
        /// </summary>
        void BeginReloadWeapon();

        void EndReloadWeapon();

        void BeginApplyKit();

        void EndApplyKit();
    }
}
