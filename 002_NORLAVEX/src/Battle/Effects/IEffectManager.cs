using System;
using NORLAVEX.Battle.Unit;

namespace NORLAVEX.Battle.Effects
{
    /// <summary>
    /// Applies effects to units; reset, pause and unpause act on all effects of one effect type.
    /// </summary>
    public interface IEffectManager
    {
        void ApplyEffect<TModel>(IUnitController unitController, TModel effect) where TModel : Domain.IEffect;

        void RemoveEffect<TModel>(IUnitController unitController, TModel effect) where TModel : Domain.IEffect;

        void ResetEffect(IUnitController unitController, Type type);

        void PauseEffect(IUnitController unitController, Type type);

        void UnpauseEffect(IUnitController unitController, Type type);

        bool HasEffect(IUnitController unitController, Type type);
    }
}
