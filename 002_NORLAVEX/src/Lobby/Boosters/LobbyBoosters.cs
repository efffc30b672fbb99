using Design.Model.Entity;
using UniRx;

namespace NORLAVEX.Lobby
{
    /// <summary>
    /// The player's stock of one booster at one quality.
    /// </summary>
    public sealed class Booster
    {
        public Booster(BoosterQuality qualityModel, int amount)
        {
            QualityModel = qualityModel;
            Amount = new ReactiveProperty<int>(amount);
        }

        public BoosterQuality QualityModel { get; }

        public int DesignId => QualityModel.BoosterId;

        /// <summary>
        /// The quality's order.
        /// </summary>
        public int Quality => QualityModel.Order;

        public ReactiveProperty<int> Amount { get; }
    }

    /// <summary>
    /// One of the character's booster slots and the booster equipped in it, if any.
    /// </summary>
    public sealed class Slot
    {
        public Slot(BoosterSlot model)
        {
            Model = model;
        }

        public BoosterSlot Model { get; }

        public ReactiveProperty<Booster> Booster { get; } = new ReactiveProperty<Booster>();

        public bool IsEmpty => Booster.Value == null;
    }
}
