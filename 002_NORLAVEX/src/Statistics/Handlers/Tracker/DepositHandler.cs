/*
 * Turns each completed purchase into a tracker deposit. The event's currency, amounts, item id and
 * external transaction id go into one TrackerDepositDto, which is wrapped in a user update with
 * reason Deposit. Unlike the other handlers, it calls TrackUserDeposit rather than
 * TrackUserUpdated. Nothing is sent while no tracker user is set.
 */
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using Braredex.Tracker.Client.ValueObjects;
using NORLAVEX.Core;
using Loging;
using NORLAVEX.Statistics.Events;
using Debug = UnityEngine.Debug;

namespace NORLAVEX.Statistics.Handlers.Tracker
{
    public sealed class DepositHandler : TrackerHandler<CompleteTransactionEvent>
    {
        public DepositHandler(ITrackerClient trackerClient) : base(trackerClient)
        {
        }

        public override void Handle(CompleteTransactionEvent statisticEvent)
        {
            if (TrackerUserDto == null)
                return;

            // The deposit record is stamped with the game timer's current time.
            var depositDto = new TrackerDepositDto
            {
                Time = TimerManager.CurrentTime,
                CurrencyIsoCode = statisticEvent.Currency,
                Amount = statisticEvent.CurrencyAmount,
                GoldAmount = statisticEvent.GameAmount,
                InternalId = statisticEvent.ItemId,
                TransactionId = statisticEvent.ExternalTransactionId
            };

            // The Deposits array holds exactly one record per purchase event.
            var userDto = new TrackerUserUpdatedDto
            {
                User = TrackerUserDto,
                Deposits = new TrackerDepositDto[] {depositDto},
                Reason = TrackerUserUpdateReason.Deposit
            };

            LogService.Log(this, LogType.Statistics, "Tracker: send UserDeposit event.({0})", (int)userDto.Reason);
            TrackerClient.TrackUserDeposit(userDto);
        }
    }
}
