/*
 * One mailbox entry: MessageType names its kind as a string, MessageId picks the design message a
 * service mail shows, and PlainReward is the attachment.
 */
using System;
using Design.Model.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// One mail of the player's mailbox: its kind, the design message it shows (service mails), its
    /// dates, whether it was read, and its attachment.
    /// </summary>
    public sealed class Mail : Convertable<Mail>
    {
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        /// <summary>
        /// Travels as the enum member's name via StringEnumConverter; an unknown name fails the
        /// read.
        /// </summary>
        [JsonProperty("messageType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(StringEnumConverter))]
        public MessageType MessageType { get; set; }

        /// <summary>
        /// MessageId is an int design id, not the mail's own id, which is the string Id above.
        /// </summary>
        [JsonProperty("messageId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int MessageId { get; set; }

        [JsonProperty("createdOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Missing dates read as DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        [JsonProperty("expirationTimestamp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime ExpirationTimestamp { get; set; }

        [JsonProperty("read", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool Read { get; set; }

        /// <summary>
        /// The JSON key "reward" maps to PlainReward; a mail without one leaves it null.
        /// </summary>
        [JsonProperty("reward", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public PlainReward PlainReward { get; set; }
    }
}
