/*
 * Disposable UI manager with hooks for initialisation, battle start and battle finish.
 */
using System;

namespace NORLAVEX.Battle.UI
{
    public interface IUiManager : IDisposable
    {
        void Initialize();

        void BattleStart();

        void BattleFinish();
    }
}
