/*
 * Disposable handler that is bound to a Unity Rigidbody and a unit controller, with a settable
 * speed and enable and disable switches.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Battle.Unit.ControlHandler
{
    public interface IControlHandler : IDisposable
    {
        float Speed { get; set; }

        void ApplyRigidbody(Rigidbody rigidbody);

        void ApplyMech(IUnitController unitController);

        void Disable();

        void Enable();
    }
}
