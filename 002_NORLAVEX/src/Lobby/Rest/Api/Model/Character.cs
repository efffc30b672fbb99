/*
 * Full view of the player's own character, read and written by the lowercase JSON keys below; the
 * currencies sit flat here as Soft, Hard and Tokens, where CharacterLight nests Soft and Hard in a
 * CharacterWallet.
 */
using Newtonsoft.Json;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    /// <summary>
    /// A character: name and tag, progress and wallet. The tag tells players of the same name apart.
    /// </summary>
    public sealed class Character : Convertable<Character>
    {
        /// <summary>
        /// Id is a string, as in the other character DTOs; when it is null, ToJson leaves it out.
        /// </summary>
        [JsonProperty("id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }

        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }

        /// <summary>
        /// Name alone need not be unique; Tag is what separates players who share it.
        /// </summary>
        [JsonProperty("tag", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Tag { get; set; }

        [JsonProperty("level", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Level { get; set; }

        [JsonProperty("xp", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Xp { get; set; }

        [JsonProperty("upgradePoints", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int UpgradePoints { get; set; }

        [JsonProperty("skinId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int SkinId { get; set; }

        /// <summary>
        /// Int fields cannot be null, so NullValueHandling has no effect on them, and a missing key
        /// reads as 0.
        /// </summary>
        [JsonProperty("soft", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Soft { get; set; }

        [JsonProperty("hard", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Hard { get; set; }

        [JsonProperty("tokens", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Tokens { get; set; }

        [JsonProperty("tutorialCompleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool TutorialCompleted { get; set; }
    }
}
