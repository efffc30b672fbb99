using Design.Model.Complex;
using TMPro;

namespace NORLAVEX.Core.Extensions
{
    /// <summary>
    /// Writes a price into a text as its plain amount; the currency is shown by the sprite beside it.
    /// </summary>
    public static class PriceTextExtensions
    {
        public static void SetPrice(this TMP_Text text, Price price)
        {
            text.text = price.Amount.ToString();
        }
    }
}
