/*
 * Amount plus currency; IsEmpty holds for any Amount of 0 or less, whatever the Currency.
 */
using Design.Model.Enums;
using Design.Model.Json;

namespace Design.Model.Complex
{
    public class Price
    {
        public int Amount { get; set; }

        public Currency Currency { get; set; }

        public bool IsEmpty() => Amount < 1;
    }
}
