using JetBrains.Annotations;
using NORLAVEX.Factory;
using Zenject;

namespace NORLAVEX.Battle.UI
{
    /// <summary>
    /// Base battle UI lifecycle; game-mode variants add their own elements in the overrides.
    /// </summary>
    public class BattleUiManager : IUiManager
    {
        [Inject, UsedImplicitly]
        private readonly IUiFactory _uiFactory;

        protected IUiFactory UiFactory => _uiFactory;

        public virtual void Initialize()
        {
        }

        public virtual void BattleStart()
        {
        }

        public virtual void BattleFinish()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
