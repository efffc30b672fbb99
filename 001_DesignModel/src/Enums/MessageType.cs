/*
 * Five message kinds by order, Service at 0 through ReferralReward at 4.
 */
namespace Design.Model.Enums
{
    public enum MessageType
    {
        Service,

        PromoCode,

        SpecialOffer,

        BetReward,

        ReferralReward
    }
}
