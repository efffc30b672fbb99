using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Extensions;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Screens.Mails;
using NORLAVEX.Lobby.Screens.Mails.Domain;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Lobby.Signals;
using NORLAVEX.UI.Domain.Rewards;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Mailbox
{
    /// <summary>
    /// The mailbox screen, opened from the lobby's mailbox button: the mails (unread first), the open
    /// mail, a button that marks every mail read, and taking an attachment into the wallet. An empty
    /// mailbox and a full inventory are told by a mailbox notification.
    /// </summary>
    public sealed class MailboxPresenter : WindowPresenter
    {
        [Inject, UsedImplicitly] private IMailboxService _mailboxService;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        private MailboxList _mailList;
        private MailContentView _mailContent;
        private Button _readAllButton;

        private List<IMailModel> _mails = new List<IMailModel>();
        private string _openMailId;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("MailList", out _mailList);
            BindComponent("MailContent", out _mailContent);
            BindComponent("ReadAllButton", out _readAllButton);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _mailContent.SetActive(false);
            _mailList.OnItemClick += OnMailClick;
            _mailContent.TakeAttachment += OnTakeAttachment;
            _readAllButton.onClick.AddListener(OnReadAll);
            _signalBus.Subscribe<MailUpdatedSignal>(OnMailUpdated);
            _mailboxService.GetMails();
        }

        protected override void OnDestroy()
        {
            _mailList.OnItemClick -= OnMailClick;
            _mailContent.TakeAttachment -= OnTakeAttachment;
            _readAllButton.onClick.RemoveListener(OnReadAll);
            _signalBus.TryUnsubscribe<MailUpdatedSignal>(OnMailUpdated);
            base.OnDestroy();
        }

        /// <summary>
        /// Every load, read or take shows the list again, keeps the open mail up to date and asks for
        /// the new-mail count the lobby's badge shows.
        /// </summary>
        private void OnMailUpdated(MailUpdatedSignal signal)
        {
            _mails = signal.MailModels;
            _mailList.Init(_mails);
            _readAllButton.interactable = _mails.Any(m => !m.ReadStatus);
            var openMail = _mails.FirstOrDefault(m => m.Id == _openMailId);
            _mailContent.SetActive(openMail != null);
            if (openMail != null)
            {
                _mailContent.ApplyModel(openMail);
            }

            if (_mails.Count == 0)
            {
                ViewFacade.OpenNotification<MailboxNotification>(new EmptyNotification());
            }

            _mailboxService.GetStatus();
        }

        private void OnMailClick(int index, IMailModel mail)
        {
            _openMailId = mail.Id;
            _mailContent.SetActive(true);
            _mailContent.ApplyModel(mail);
            if (!mail.ReadStatus)
            {
                _mailboxService.Read(mail.Id);
            }
        }

        private void OnReadAll()
        {
            var unread = _mails.Where(m => !m.ReadStatus).Select(m => m.Id).ToArray();
            if (unread.Length > 0)
            {
                _mailboxService.Read(unread);
            }
        }

        /// <summary>
        /// With no place left for the gift it stays in its mail, to be taken later.
        /// </summary>
        private void OnTakeAttachment(string mailId, IRewardInfo rewardInfo)
        {
            if (_lobbyProfile.IsInventoryFull(_designSnapshot))
            {
                ViewFacade.OpenNotification<MailboxNotification>(new NoPlaceNotification());
                _mailContent.ApplyModel(_mails.First(m => m.Id == mailId));
                return;
            }

            _mailboxService.TakeAttachment(mailId);
        }
    }
}
