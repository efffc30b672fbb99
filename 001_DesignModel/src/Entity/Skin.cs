/*
 * A localized skin with a minimum player level and a change price, which the constructor sets to a
 * new Price so it starts non-null.
 */
using Design.Model.Base;
using Design.Model.Complex;

namespace Design.Model.Entity
{
    public class Skin : LocalizedEntity
    {
        public Skin()
        {
            ChangePrice = new Price();
        }

        public int MinPlayerLevel { get; set; }
        public Price ChangePrice { get; set; }
    }
}
