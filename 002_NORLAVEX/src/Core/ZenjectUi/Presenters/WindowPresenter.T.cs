/*
 * Data casts Options to T on every read, so a stored object that is not a T makes the getter
 * throw.
 */
using JetBrains.Annotations;

namespace NORLAVEX.Core.ZenjectUi.Presenters
{
    [UsedImplicitly]
    public abstract class WindowPresenter<T> : WindowPresenter
    {
        public T Data
        {
            get => (T) Options;
            set => Options = value;
        }
    }
}
