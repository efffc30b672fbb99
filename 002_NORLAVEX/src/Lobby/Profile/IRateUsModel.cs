/*
 * Declares the rated state as a nullable reactive bool, so it can hold null as well as true or
 * false.
 */
using UniRx;

namespace NORLAVEX.Lobby.Profile
{
    public interface IRateUsModel
    {
        IReactiveProperty<bool?> Rated { get; }
    }
}
