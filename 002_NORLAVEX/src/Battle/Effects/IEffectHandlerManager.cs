using System;
using NORLAVEX.Battle.Effects.Domain;

namespace NORLAVEX.Battle.Effects
{
    /// <summary>
    /// The effect handlers of one unit, one per effect type.
    /// </summary>
    public interface IEffectHandlerManager : IDisposable
    {
        void ApplyEffect(IEffect effect);

        void RemoveEffect(IEffect effect);

        void ResetEffect(Type type);

        void PauseEffect(Type type);

        void UnpauseEffect(Type type);

        bool HasEffect(Type type);

        void Update(float deltaTime);
    }
}
