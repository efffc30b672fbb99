/*
 * Serializable base of the effect types, holding only a Time float in a private backing field.
 */
using System;

namespace NORLAVEX.Battle.Effects.Domain
{
    [Serializable]
    public abstract class Effect : IEffect
    {
        private float _time;
        
        public float Time
        {
            get => _time;
            set => _time = value;
        }
    }
}
