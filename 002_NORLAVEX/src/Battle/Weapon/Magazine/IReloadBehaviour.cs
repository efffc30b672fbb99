/*
 * Disposable reload behaviour advanced by Update with a delta time. It exposes a Reloading flag
 * and Abort, and raises magazine and reload-progress events.
 */
using System;

namespace NORLAVEX.Battle.Weapon.Magazine
{
    public interface IReloadBehaviour : IDisposable
    {
        event Action<float, int> UpdateAmmoMagazineEvent;

        event Action<float> AmmoReloadingEvent;

        bool Reloading { get; }

        bool Reload(Action finishCallback, Action cancelCallback, Action<int> chargedAmmoCallback);

        void Abort();

        void Update(float deltaTime);
    }
}
