/*
 * Battle state that holds only the battle time as an observable property.
 */
using UniRx;

namespace NORLAVEX.Battle.Domain
{
    public interface IBattleModel
    {
        ReactiveProperty<float> BattleTime { get; }
    }
}
