/*
 * A disposable weapon pointer that rotates from vertical and horizontal input over a time value
 * and takes a control strategy and a weapon model. It can be activated with a target manager,
 * reset, or toggled.
 */
using System;
using NORLAVEX.Controls;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Battle.Targeting.TargetSelection;
using UnityEngine;

namespace NORLAVEX.Targets.Pointers
{
    public interface IWeaponPointer : IDisposable, IRotatePointer
    {
        Vector3 FireDirection { get; }
        Transform Transform { get; }
        float Result { get; }

        void Rotate(float vertical, float horizontal, float time);
        void ApplyControlStrategy(IControlStrategy controlStrategy);
        void ApplyWeapon(IWeaponModel weaponModel);
        void Activate(IWeaponModel weaponModel, ITargetManager targetManager);
        void Deactivate();
        void Reset(bool force = false);
        void SetActive(bool status);
        /// <summary>
        /// Redeclares IRotatePointer.SetCancelStatus with the same signature.
        /// </summary>
        void SetCancelStatus(bool cancel);
    }
}
