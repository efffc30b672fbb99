/*
 * Exposes the battle time as an observable float that starts at zero.
 */
using UniRx;

namespace NORLAVEX.Battle.Domain
{
    public sealed class BattleModel : IBattleModel
    {
        public ReactiveProperty<float> BattleTime { get; } = new ReactiveProperty<float>();
    }
}
