using System;
using NORLAVEX.Core;

namespace NORLAVEX.Battle.Accessories
{
    /// <summary>
    /// One unit's accessory use; ticked at the fixed step and disposed with the battle.
    /// </summary>
    public interface IAccessoryManager : IFixedUpdater, IDisposable
    {
        void BeginUse();

        void EndUse();
    }
}
