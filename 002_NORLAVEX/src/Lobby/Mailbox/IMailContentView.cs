/*
 * Declares a mail view that shows a model, toggles its visibility and raises TakeAttachment with a
 * string and reward info.
 */
using System;
using NORLAVEX.Lobby.Mailbox.Domain;
using NORLAVEX.UI.Domain.Rewards;

namespace NORLAVEX.Lobby.Mailbox
{
    public interface IMailContentView
    {
        event Action<string, IRewardInfo> TakeAttachment;
        void ApplyModel(IMailModel model);

        void SetActive(bool active);
    }
}
