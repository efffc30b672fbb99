/*
 * Rated starts null, and RateUsBootstrap does nothing while it is null or true.
 */
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public class RateUsModel : IRateUsModel
    {
        public RateUsModel()
        {
            Rated = new ReactiveProperty<bool?>();
        }
        
        public IReactiveProperty<bool?> Rated { get; }
    }
}
