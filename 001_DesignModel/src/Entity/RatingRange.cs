/*
 * A player rating range from min to max, attached through nullable ids to solo or squad
 * matchmaking settings; this type requires neither link.
 */
using Design.Model.Base;

namespace Design.Model.Entity
{
    public class RatingRange : DesignEntity
    {
        #region Properties

        public Settings.MatchMakingSoloSettings MatchMakingSoloSettings { get; set; }
        public int? MatchMakingSoloSettingsId { get; set; }

        public Settings.MatchMakingSquadSettings MatchMakingSquadSettings { get; set; }
        public int? MatchMakingSquadSettingsId { get; set; }

        public int MinPlayerRating { get; set; }
        public int MaxPlayerRating { get; set; }

        #endregion
    }
}
