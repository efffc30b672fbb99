using System;
using UniRx;

namespace NORLAVEX.Battle.Betting
{
    /// <summary>
    /// Betting state of one battle as the bet widgets see it.
    /// </summary>
    public interface IBettingManager
    {
        event BettingManager.BetAcceptedDelegate BetAccepted;

        event BettingManager.BetCountUpdatedDelegate BetCountUpdated;

        event Action<BetPrizeModel> PrizeReceived;

        ReactiveProperty<bool> BettingAllowed { get; }

        bool EnoughTokens { get; }

        bool Win { get; }

        void PlaceBet(int targetId);

        bool IsBetMade(int targetId);

        int GetBetCount(int targetId);
    }
}
