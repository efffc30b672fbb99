/*
 * Declares one mail entry: a read-only id, plus editable creation and expiry times, read status,
 * icon asset and header key.
 */
using System;

namespace NORLAVEX.Lobby.Mailbox.Domain
{
    public interface IMailModel
    {
        string Id { get; }
        DateTime CreateDateTime { get; set; }
        DateTime ExpiresDateTime { get; set; }
        bool ReadStatus { get; set; }
        string IconAsset { get; set; }
        string HeaderLocalizationKey { get; set; }
    }
}
