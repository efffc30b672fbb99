/*
 * Resolves sprites by name from an IconManager, which is cloned from the "UI/IconsManager" prefab
 * when the factory is constructed. Every lookup goes by the bare icon name. When the manager has
 * no sprite for that name, the name is logged and a generated placeholder sprite is returned, so
 * callers never receive null.
 */
using System.Collections.Generic;
using NORLAVEX.UI;
using UnityEngine;

namespace NORLAVEX.Factory
{
    public class IconFactory : IIconFactory
    {
        private const string IconsContentPath = "UI/IconsContent/";
        private const string ShopIconsContentPath = "UI/Windows/Shop/";

        private const string IconsAmmo = "IconsAmmo/";
        private const string IconsArmor = "IconsArmor/";
        private const string IconsBackPack = "IconsBackPack/";
        private const string IconsCharacter = "IconsCharacter/";
        private const string IconsMaterial = "IconsMaterial/";
        private const string IconsMedicalKit = "IconsKit/IconsMedicalKit/";
        private const string IconsOutfit = "IconsOutfit/";
        private const string IconsSteamKits = "IconsKit/IconsSteamKits/";
        private const string IconsWeapon = "IconsWeapon/";
        private const string IconsAccessory = "IconsAccessory/";
        private const string IconsEmoji = "IconsEmoji/";
        private const string IconsCharacteristics = "IconsCharacteristics/";
        private const string IconsBoosterSlot = "IconsBoosterSlot/";
        private const string IconsBooster = "IconsBooster/";

        /// <summary>
        /// Maps each icon type to its folder name under the icons content path.
        /// </summary>
        private readonly Dictionary<IconType, string> _pathDictionary;

        private IconManager iconsManager;

        public IconFactory()
        {
            _pathDictionary = new Dictionary<IconType, string>()
            {
                {IconType.Ammo, IconsAmmo},
                {IconType.Armor, IconsArmor},
                {IconType.Backpack, IconsBackPack},
                {IconType.Character, IconsCharacter},
                {IconType.Material, IconsMaterial},
                {IconType.MedicalKit, IconsMedicalKit},
                {IconType.Outfit, IconsOutfit},
                {IconType.SteamKit, IconsSteamKits},
                {IconType.Weapon, IconsWeapon},
                {IconType.Accessory, IconsAccessory},
                {IconType.Emoji, IconsEmoji},
                {IconType.Characteristics, IconsCharacteristics},
                {IconType.BoosterSlot,  IconsBoosterSlot},
                {IconType.Booster, IconsBooster}
            };
            // This runs once per factory instance, so each IconFactory owns its own IconManager
            // object in the scene.
            var iconManagerObject = Object.Instantiate(Resources.Load<GameObject>("UI/IconsManager"));
            iconsManager = iconManagerObject.GetComponent<IconManager>();
        }

        public Sprite CreateIcon(IconType iconType, string iconName)
        {
            var sprite = iconsManager.GetIcon(iconName);

            if (sprite == null)
            {
                Debug.LogError("No sprite " + iconName);
                sprite = CreateFailSprite();
            }
            return sprite;
        }

        public Sprite CreateIcon(string iconPath)
        {
            // Only the last segment counts, e.g. "UI/IconsContent/IconsWeapon/Rifle" looks up
            // "Rifle"; a path with no slash is used whole.
            var parts = iconPath.Split('/');
            var iconName = parts[parts.Length - 1];
            var sprite = iconsManager.GetIcon(iconName);

            if (sprite == null)
            {
                Debug.LogError("No sprite " + iconName);
                sprite = CreateFailSprite();
            }
            return sprite;
        }

        /// <summary>
        /// Does the same lookup as CreateIcon; only the log text differs.
        /// </summary>
        public Sprite CreateShopIcon(string iconName)
        {
            var sprite = iconsManager.GetIcon(iconName);

            if (sprite == null)
            {
                Debug.LogError("No sprite at path " + iconName);
                sprite = CreateFailSprite();
            }

            return sprite;
        }

        /// <summary>
        /// Each call allocates a new 100 by 100 texture, so every failed lookup builds a fresh
        /// placeholder.
        /// </summary>
        private Sprite CreateFailSprite()
        {
            var texture = new Texture2D(100, 100);
            for (var i = 0; i < texture.width; i++)
            {
                for (var j = 0; j < texture.height; j++)
                {
                    // Pixels where i equals j form one black diagonal, from (0,0) to (99,99).
                    if (i == j)
                    {
                        texture.SetPixel(i, j, Color.black);
                    }
                    else if (i + j == texture.height + 1)
                    {
                        // Pixels where i + j equals height + 1, which is 101, form the other black
                        // diagonal, running from (2,99) to (99,2). Sums of 101 with a coordinate
                        // of 0 or 1 would lie outside the texture, so the loop never visits them.
                        texture.SetPixel(i, j, Color.black);
                    }
                    else
                    {
                        texture.SetPixel(i, j, Color.red);
                    }
                }
            }

            // Apply uploads the SetPixel changes; without it the sprite would show the texture's
            // unmodified contents.
            texture.Apply();

            // The sprite covers the whole texture, with a centred pivot and 100 pixels per unit.
            var sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            return sprite;
        }
    }
}
