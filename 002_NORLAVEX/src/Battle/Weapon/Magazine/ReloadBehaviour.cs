/*
 * Holds what every reload shares: one set of callbacks and the Reloading flag. A subclass supplies
 * CanReload, OnBegin and OnUpdate, and ends a reload itself by calling Finish; outside code ends
 * it with Abort, or with Dispose, which clears the callbacks without invoking any of them.
 */
using System;

namespace NORLAVEX.Battle.Weapon.Magazine
{
    /// <summary>
    /// Common reload flow: Reload keeps the callbacks and starts the reload, Update steps it,
    /// Finish and Abort end it with exactly one of the finish or cancel callbacks.
    /// </summary>
    public abstract class ReloadBehaviour : IReloadBehaviour
    {
        private Action _finishCallback;
        private Action _cancelCallback;
        private Action<int> _chargedAmmoCallback;

        public event Action<float, int> UpdateAmmoMagazineEvent;
        public event Action<float> AmmoReloadingEvent;

        public bool Reloading { get; private set; }

        public bool Reload(Action finishCallback, Action cancelCallback, Action<int> chargedAmmoCallback)
        {
            // A second Reload while one runs is refused, so the callbacks of the running reload
            // are never overwritten.
            if (Reloading || !CanReload())
            {
                return false;
            }

            _finishCallback = finishCallback;
            _cancelCallback = cancelCallback;
            _chargedAmmoCallback = chargedAmmoCallback;
            // Reloading is set before OnBegin, so a subclass that calls Finish from OnBegin ends
            // the reload it has just begun.
            Reloading = true;
            OnBegin();
            return true;
        }

        public void Abort()
        {
            if (!Reloading)
            {
                return;
            }

            Reloading = false;
            // The callback is taken into a local and the fields are cleared before it runs, so a
            // callback that starts a new Reload keeps the new callbacks.
            var cancel = _cancelCallback;
            ClearCallbacks();
            cancel?.Invoke();
        }

        public void Update(float deltaTime)
        {
            if (Reloading)
            {
                OnUpdate(deltaTime);
            }
        }

        public virtual void Dispose()
        {
            ClearCallbacks();
            Reloading = false;
        }

        protected abstract bool CanReload();

        protected abstract void OnBegin();

        protected abstract void OnUpdate(float deltaTime);

        /// <summary>
        /// Ends the reload: reports the rounds charged, then the finish.
        /// </summary>
        protected void Finish(int chargedAmmo)
        {
            Reloading = false;
            var finish = _finishCallback;
            var charged = _chargedAmmoCallback;
            ClearCallbacks();
            // The count is reported first: a reload that loaded 3 rounds calls the charged
            // callback with 3, and only then the finish callback.
            charged?.Invoke(chargedAmmo);
            finish?.Invoke();
        }

        protected void RaiseAmmoReloading(float progress)
        {
            AmmoReloadingEvent?.Invoke(progress);
        }

        protected void RaiseUpdateAmmoMagazine(float progress, int ammo)
        {
            UpdateAmmoMagazineEvent?.Invoke(progress, ammo);
        }

        private void ClearCallbacks()
        {
            _finishCallback = null;
            _cancelCallback = null;
            _chargedAmmoCallback = null;
        }
    }
}
