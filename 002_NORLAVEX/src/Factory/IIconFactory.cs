/*
 * Declares sprite lookups by icon type and name, by path, or for the shop.
 */
using UnityEngine;

namespace NORLAVEX.Factory
{
    public interface IIconFactory
    {
        Sprite CreateIcon(IconType iconType, string iconName);
        Sprite CreateIcon(string icoPath);
        Sprite CreateShopIcon(string iconName);
    }
}
