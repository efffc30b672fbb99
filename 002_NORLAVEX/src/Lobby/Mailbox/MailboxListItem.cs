using System.Globalization;
using JetBrains.Annotations;
using NORLAVEX.Core.List;
using NORLAVEX.Lobby.Mailbox.Domain;
using SmartLocalization.Scripts.uGUI;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Mailbox
{
    /// <summary>
    /// One row of the mailbox list: the mail's header and date, a mark while it is unread and
    /// another while it holds an attachment. Pooled by MailboxItemPool.
    /// </summary>
    public class MailboxListItem : ListItem<IMailModel>
    {
        [SerializeField, UsedImplicitly] private LocalizedTextMeshPro _header;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _date;
        [SerializeField, UsedImplicitly] private GameObject _unread;
        [SerializeField, UsedImplicitly] private GameObject _attachment;

        protected override void OnInit(IMailModel model)
        {
            _header.UpdateValue(model.HeaderLocalizationKey);
            _date.text = model.CreateDateTime.ToLocalTime().ToString("g", CultureInfo.CurrentCulture);
            _unread.SetActive(!model.ReadStatus);
            _attachment.SetActive((model as RewardMail)?.RewardInfo != null);
        }
    }
}
