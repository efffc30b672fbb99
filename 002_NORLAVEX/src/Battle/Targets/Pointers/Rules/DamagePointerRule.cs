using System;
using NORLAVEX.Battle.Targets.Pointers.Domain;

namespace NORLAVEX.Battle.Targets.Pointers.Rules
{
    /// <summary>
    /// Enhanced aim that keeps the cone's shape; only the fill, and with it Result, grows.
    /// </summary>
    public class DamagePointerRule : BasePointerRule
    {
        public DamagePointerRule(DamagePointer pointer) : base(pointer)
        {
        }

        public override void Do(Action onCompleteAction)
        {
            Fill(onCompleteAction);
        }
    }
}
