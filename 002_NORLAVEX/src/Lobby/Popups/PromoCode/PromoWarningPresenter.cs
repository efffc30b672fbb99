/*
 * A promo warning window with no behaviour beyond the base WindowPresenter.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;

namespace NORLAVEX.Lobby.Popups.PromoCode
{
    public sealed class PromoWarningPresenter : WindowPresenter
    {
    }
}
