namespace NORLAVEX.Friends
{
    /// <summary>
    /// The referral tag of the invite link the game was opened with; null when it was not opened from
    /// one. Registration sends it so the inviting friend is credited.
    /// </summary>
    public static class ReferralLinkReceiver
    {
        public static string ReferralTag { get; set; }
    }
}
