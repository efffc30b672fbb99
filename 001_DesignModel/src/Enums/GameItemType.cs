/*
 * Kinds of game item with explicit values 0 to 7, so moving a line around keeps each member's
 * number.
 */
namespace Design.Model.Enums
{
    public enum GameItemType
    {
        Currency                    = 0,

        Material                    = 1,

        Outfit                      = 2,

        Experience                  = 3,

        Token                       = 4,

        Booster                     = 5,

        UpgradePoint                = 6,

        Specific                    = 7
    }
}
