/*
 * Keeps a local, sorted copy of the player's mailbox and asks the mailbox proxy for status, mail
 * lists, read marks and attachment claims. Each proxy call takes success and failure callbacks.
 * Failures are only logged. Successes update the profile's new-mail count or the cached list, then
 * fire a MailUpdatedSignal or an AttachmentTakenSignal. GetMails rebuilds the cache from the
 * server response: it converts each server mail to a typed model and adds a local
 * last-battle-result mail when the response has one. Read callbacks flip read flags in the cache
 * and re-sort it, so GetMails must have filled the cache for a read mark to show. Claiming an
 * attachment triggers a fresh GetMails.
 */
using System;
using System.Collections.Generic;
using Design.Model.Entity;
using Design.Model.Enums;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Domain.Rewards;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    public class MailboxService : IMailboxService
    {
        #region Injections

        [Inject, UsedImplicitly] private IMailboxProxy _mailboxProxy;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        #endregion


        /// <summary>
        /// Cache of mail models handed to listeners. It is cleared and refilled on each successful
        /// GetMails and re-sorted with MailComparison after every change.
        /// </summary>
        readonly List<IMailModel> _mails;

        public MailboxService()
        {
            _mails = new List<IMailModel>();
        }

        public void GetStatus()
        {
            // Only the new-mail count comes back here; the cached list is left alone.
            _mailboxProxy.GetStatus(OnGetStatusSuccess, OnGetStatusFail);

            void OnGetStatusSuccess(MailboxStatusResponse suceess)
            {
                _lobbyProfileModel.NewMailsCount.Value = suceess.NewMailsCount;
            }

            void OnGetStatusFail(IErrorInfo failStatusCode)
            {
                // On failure the profile keeps its previous new-mail count.
                LogService.Error(this, LogType.Debug, "Get Status fail: {0}", failStatusCode);
            }
        }

        public void GetMails()
        {
            _mailboxProxy.GetMails(OnGetMailsSuccess, OnGetMailsFail);
        }

        private void OnGetMailsSuccess(GetMailsResponse response)
        {
            // Clearing first drops mails the server no longer returns. If the request fails, this
            // handler never runs and the old list stays.
            _mails.Clear();

            // The last battle result is not a server mail, so it is turned into a local model and
            // added before sorting.
            if (response.LastBattleResult != null)
                _mails.Add(GetButtleResultMail(response.LastBattleResult));

            foreach (var mailResponse in response.Mails)
            {
                // Convert returns null for message types it doesn't handle and for service mails
                // whose message id is not in the design snapshot; those are left out of the list.
                var mailModel = Convert(mailResponse);

                if (mailModel != null)
                    _mails.Add(mailModel);
            }

            // Sorting after all adds puts unread mail first and, within each group, newest first;
            // see MailComparison.
            _mails.Sort(MailComparison);
            _signalBus.Fire(new MailUpdatedSignal { MailModels = _mails });
        }

        private void OnGetMailsFail(IErrorInfo errorInfo)
        {
            LogService.Error(this, LogType.Debug, "Read mail fail: {0}", errorInfo.HttpStatusCode);
        }

        public void Read(string mailId)
        {
            // The id is captured in the lambda because the proxy's success callback takes no
            // arguments.
            _mailboxProxy.Read(mailId, () => OnReadMailSuccess(mailId), OnReadMailFail);
        }

        public void Read(string[] mailIds)
        {
            // One request marks all ids. On success each id is flagged locally and a single signal
            // fires for the whole batch.
            _mailboxProxy.Read(mailIds, () => OnReadMailSuccess(mailIds), OnReadMailFail);
        }

        private void OnReadMailSuccess(string id)
        {
            // Find returns null when the id is not cached, for example after a reload dropped it;
            // such an id is skipped.
            var mail = _mails.Find(m => m.Id == id);
            if (mail != null)
                mail.ReadStatus = true;
            // Re-sorting moves the now-read mail below the unread ones before listeners are told.
            _mails.Sort(MailComparison);
            _signalBus.Fire(new MailUpdatedSignal { MailModels = _mails });
        }

        private void OnReadMailSuccess(string[] ids)
        {
            // Each id is looked up separately; an id not in the cache is skipped.
            foreach (var id in ids)
            {
                var mail = _mails.Find(m => m.Id == id);
                if (mail != null)
                    mail.ReadStatus = true;
            }
            
            _mails.Sort(MailComparison);
            _signalBus.Fire(new MailUpdatedSignal { MailModels = _mails });
        }

        private void OnReadMailFail(IErrorInfo errorInfo)
        {
            LogService.Error(this, LogType.Debug, "Reads mail fail: {0}", errorInfo.HttpStatusCode);
        }

        public void TakeAttachment(string mailId)
        {
            _mailboxProxy.TakeAttachment(mailId, OnTakeAttachmentSuccess, OnTakeAttachmentFail);
        }

        private void OnTakeAttachmentSuccess(PlainReward plainReward)
        {
            // The reward is converted with design data, so the signal carries a display model
            // rather than the raw server reward.
            var rewardModel = plainReward.ConvertReward(RewardSource.Battle, _designSnapshot);
            _signalBus.Fire(new AttachmentTakenSignal { RewardInfo = rewardModel });
            // Refetching lets the mailbox show the claimed attachment as the server now reports
            // it, instead of editing the cache locally.
            GetMails();
        }

        private void OnTakeAttachmentFail(IErrorInfo errorInfo)
        {
            LogService.Error(this, LogType.Debug, "Get attachment fail: {0}", errorInfo.HttpStatusCode);
        }

        /// <summary>
        /// Builds a local mail from the last battle result. It expires one day after the battle's
        /// creation time and starts as read, so it sorts among read mail by its date.
        /// </summary>
        private BattlerResultMail GetButtleResultMail(LastBattleResult lastBattleResult)
        {
            return new BattlerResultMail(string.Empty)
            {
                Killed = lastBattleResult.Kills,
                Place = lastBattleResult.Place,
                PlayerCount = 15,
                Time = lastBattleResult.Time,
                HeaderLocalizationKey = "Lobby.Mailbox.BattleResult.Header",
                IconAsset = "last_battle_results",
                CreateDateTime = lastBattleResult.CreateTime,
                ExpiresDateTime = lastBattleResult.CreateTime + TimeSpan.FromDays(1),
                ReadStatus = true
            };
        }

        /// <summary>
        /// Maps a server mail to a typed model by MessageType. Service mails take their icon and
        /// localization keys from the design snapshot message with the matching id. The other
        /// handled types use fixed keys and icons. A reward, when present, is converted with design
        /// data. Any type not handled falls through every branch and yields null.
        /// </summary>
        private IMailModel Convert(Rest.Api.Model.Mail mail)
        {
            IMailModel mailModel = null;
            
            if (mail.MessageType == MessageType.Service)
            {
                Message message = _designSnapshot.Messages.Find(m => m.Id == mail.MessageId);
                if(message == null) return null;
                
                var serviceMail = new ServiceMail(mail.Id)
                {
                    CreateDateTime = mail.CreatedOn,
                    ExpiresDateTime = mail.ExpirationTimestamp,
                    IconAsset = message.AssetName,
                    HeaderLocalizationKey = message.GetLocalizationField(LocalizationField.Header),
                    ContentLocalizationKey = message.GetLocalizationField(LocalizationField.Content),
                    ReadStatus = mail.Read
                };
                
                if (mail.PlainReward != null)
                    serviceMail.RewardInfo = mail.PlainReward.ConvertReward(RewardSource.Battle, _designSnapshot);

                mailModel = serviceMail;
            }
            else if (mail.MessageType == MessageType.PromoCode)
            {
                var promoRewardMail = new PromoRewardMail(mail.Id)
                {
                    CreateDateTime = mail.CreatedOn,
                    ExpiresDateTime = mail.ExpirationTimestamp,
                    IconAsset = "promocode_reward",
                    HeaderLocalizationKey = "Lobby.Mailbox.PromoReward.Header",
                    ContentLocalizationKey = "Lobby.Mailbox.PromoReward.Content",
                    ReadStatus = mail.Read
                };

                if (mail.PlainReward != null)
                    promoRewardMail.RewardInfo = mail.PlainReward.ConvertReward(RewardSource.Battle, _designSnapshot);

                mailModel = promoRewardMail;
            }
            else if (mail.MessageType == MessageType.SpecialOffer)
            {
                var specialOfferMail = new SpecialOfferMail(mail.Id)
                {
                    CreateDateTime = mail.CreatedOn,
                    ExpiresDateTime = mail.ExpirationTimestamp,
                    IconAsset = "storage_reward",
                    HeaderLocalizationKey = "Lobby.Mailbox.SpecialOffer.Header",
                    ContentLocalizationKey = "Lobby.Mailbox.SpecialOffer.Content",
                    ReadStatus = mail.Read
                };

                if (mail.PlainReward != null)
                    specialOfferMail.RewardInfo = mail.PlainReward.ConvertReward(RewardSource.Battle, _designSnapshot);

                mailModel = specialOfferMail;
            }
            else if (mail.MessageType == MessageType.BetReward)
            {
                var betPrizeMail = new BetPrizeMail(mail.Id)
                {
                    CreateDateTime = mail.CreatedOn,
                    ExpiresDateTime = mail.ExpirationTimestamp,
                    IconAsset = "bet_reward",
                    HeaderLocalizationKey = "Lobby.Mailbox.BetPrize.Header",
                    ContentLocalizationKey = "Lobby.Mailbox.BetPrize.Content",
                    ReadStatus = mail.Read
                };
                
                if (mail.PlainReward != null)
                    betPrizeMail.RewardInfo = mail.PlainReward.ConvertReward(RewardSource.Battle, _designSnapshot);

                mailModel = betPrizeMail;
            }
            else if(mail.MessageType == MessageType.ReferralReward)
            {
                // Referral rewards are built as a BetPrizeMail that differs from bet prizes only
                // in icon and localization keys.
                var betPrizeMail = new BetPrizeMail(mail.Id)
                {
                    CreateDateTime = mail.CreatedOn,
                    ExpiresDateTime = mail.ExpirationTimestamp,
                    IconAsset = "referral_reward",
                    HeaderLocalizationKey = "Lobby.Mailbox.ReferralReward.Header",
                    ContentLocalizationKey = "Lobby.Mailbox.ReferralReward.Content",
                    ReadStatus = mail.Read
                };
                
                if (mail.PlainReward != null)
                    betPrizeMail.RewardInfo = mail.PlainReward.ConvertReward(RewardSource.Battle, _designSnapshot);

                mailModel = betPrizeMail;
            }
            

            return mailModel;
        }

        /// <summary>
        /// Orders unread mail before read mail, then newer creation time before older. Example: an
        /// unread mail from 10:00 and a read mail from 12:00 give -1, so the unread one comes
        /// first. Two unread mails from 10:00 and 12:00 give 1, so the 12:00 one comes first. Ties
        /// return 0, and List.Sort does not keep the order of equal items.
        /// </summary>
        private int MailComparison(IMailModel mail1, IMailModel mail2)
        {
            //Compare by ReadStatus
            if (mail1.ReadStatus != mail2.ReadStatus)
                return mail1.ReadStatus ? 1 : -1;

            //Compare by CreateDate
            if (mail1.CreateDateTime < mail2.CreateDateTime)
                return 1;
            if (mail1.CreateDateTime > mail2.CreateDateTime)
                return -1;
            
            return 0;
        }
    }
}
