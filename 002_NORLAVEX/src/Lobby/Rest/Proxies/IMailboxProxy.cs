/*
 * Declares mailbox calls: status, the mail list, marking one or many mails read, and taking an
 * attachment, which returns a PlainReward.
 */
using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IMailboxProxy
    {
        void GetStatus(Action<MailboxStatusResponse> success, Action<IErrorInfo> fail);

        void GetMails(Action<GetMailsResponse> success, Action<IErrorInfo> fail);

        void Read(string mailId, Action success, Action<IErrorInfo> fail);

        void Read(string[] mailIds, Action success, Action<IErrorInfo> fail);

        void TakeAttachment(string mailId, Action<PlainReward> success, Action<IErrorInfo> fail);
    }
}
