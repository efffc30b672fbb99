using System;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    /// <summary>
    /// Wraps mailbox status, listing, marking read and taking attachments.
    /// </summary>
    public class MailboxProxy : Proxy, IMailboxProxy
    {
        protected override string RootPath => "mailbox";

        public void GetStatus(Action<MailboxStatusResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("status", string.Empty, success, fail);
        }

        public void GetMails(Action<GetMailsResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest("mails", string.Empty, success, fail);
        }

        public void Read(string mailId, Action success, Action<IErrorInfo> fail)
        {
            var request = new ReadMailRequest { MailId = mailId };
            PostWaitableRequest("read", request.ToJson(), success, fail);
        }

        /// <summary>
        /// One "read" request is sent per id, reusing a single request object and serializing it
        /// before each send. The result is decided once every request has completed, and fail
        /// receives the last error reported. Success and fail are called without
        /// a null check, so both must be given.
        /// </summary>
        public void Read(string[] mailIds, Action success, Action<IErrorInfo> fail)
        {
            var request = new ReadMailRequest();
            var isFail = false;
            IErrorInfo errorInfo = null;
            var pending = mailIds.Length;
            Action complete = () =>
            {
                if (--pending > 0)
                {
                    return;
                }

                if (isFail)
                {
                    fail.Invoke(errorInfo);
                }
                else
                {
                    success.Invoke();
                }
            };

            if (pending == 0)
            {
                success.Invoke();
                return;
            }

            for (var i = 0; i < mailIds.Length; ++i)
            {
                request.MailId = mailIds[i];

                // This passes a shared completion callback, typed as Action so the non-generic overload
                // is chosen.
                PostWaitableRequest("read", request.ToJson(), complete, (error) =>
                {
                    isFail = true;
                    errorInfo = error;
                    complete();
                });
            }
        }

        /// <summary>
        /// Only the reward actually granted is passed on.
        /// </summary>
        public void TakeAttachment(string mailId, Action<PlainReward> success, Action<IErrorInfo> fail)
        {
            var request = new TakeAttachmentRequest { MailId = mailId };
            PostWaitableRequest<TakeAttachmentResponse>("attachments", request.ToJson(), response =>
            {
                success?.Invoke(response.ActualReward);
            }, fail);
        }

        protected override void OnDispose()
        {
        }
    }
}
