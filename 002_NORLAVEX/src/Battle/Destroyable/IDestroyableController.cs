using System;
using UnityEngine;

namespace NORLAVEX.Battle.Destroyable
{
    /// <summary>
    /// Anything with health and a view that can be damaged and destroyed.
    /// </summary>
    public interface IDestroyableController
    {
        /// <summary>
        /// Raised on death and again on dispose.
        /// </summary>
        event Action OnDestroyEvent;

        IDestroyableModel DestroyableModel { get; }

        IDestroyableView DestroyableView { get; }

        Vector3 Position { get; }
    }
}
