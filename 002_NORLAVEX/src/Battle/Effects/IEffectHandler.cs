using System;
using NORLAVEX.Battle.Effects.Domain;

namespace NORLAVEX.Battle.Effects
{
    /// <summary>
    /// Handles all effects of one type on one unit.
    /// </summary>
    public interface IEffectHandler : IDisposable
    {
        bool HasEffect { get; }

        void ApplyEffect(IEffect effect);

        void RemoveEffect(IEffect effect);

        void Reset();

        void Pause();

        void Unpause();

        void Update(float deltaTime);
    }
}
