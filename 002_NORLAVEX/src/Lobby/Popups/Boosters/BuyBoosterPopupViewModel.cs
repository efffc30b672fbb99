namespace NORLAVEX.Lobby.Popups.Boosters
{
    /// <summary>
    /// The booster (design booster at one quality) the popup sells.
    /// </summary>
    public class BuyBoosterPopupViewModel
    {
        public BuyBoosterPopupViewModel(Booster booster)
        {
            Booster = booster;
        }

        public Booster Booster { get; }
    }
}
