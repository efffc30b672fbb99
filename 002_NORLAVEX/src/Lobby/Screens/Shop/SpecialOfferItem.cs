/*
 * One reward tile of a special offer. Init supplies the icon factory that ApplyItem needs.
 * ApplyItem places the tile at a horizontal offset, sets its icon from the item's game item, and
 * shows either a new label or an amount.
 */
using Design.Model.Entity;
using Design.Model.Entity.Market;
using Design.Model.Enums;
using NORLAVEX.Factory;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class SpecialOfferItem : MonoBehaviour
    {
        private IIconFactory _iconFactory;
        
        [SerializeField] private RectTransform _rectTransform;
        [SerializeField] private GameObject _newLabel;
        [SerializeField] private TextMeshProUGUI _count;
        [SerializeField] private Image _icon;

        public void Init(IIconFactory iconFactory)
        {
            _iconFactory = iconFactory;
        }

        public void ApplyItem(LootItem item, float positionX)
        {
            _rectTransform.anchoredPosition = new Vector2(positionX, 0f);
            
            _icon.sprite = _iconFactory.CreateShopIcon(GetIconName(item.GameItem));
            
            // Specific items show the new label with no count and stop here. Countable items show
            // their amount, so 250 gives "x250". Items that are neither keep the label and count
            // from before.
            if (item.GameItem.Type == GameItemType.Specific)
            {
                _newLabel.gameObject.SetActive(true);
                _count.text = string.Empty;

                return;
            }

            if (item.GameItem is CountableGameItem countableItem)
            {
                _newLabel.gameObject.SetActive(false);
                _count.text = $"x{countableItem.Amount}";
            }
        }
        
        private string GetIconName(GameItem item)
        {
            if (item is BoosterGameItem boosterItem)
            {
                return boosterItem.BoosterQuality.Booster.AssetName;
            }
            
            if (item is OutfitGameItem outfitItem)
            {
                return outfitItem.OutfitLevel.Outfit.AssetName;
            }
            
            if (item is MaterialGameItem materialItem)
            {
                return materialItem.Material.AssetName;
            }
            
            if (item is TokenGameItem)
            {
                return "token";
            }
            
            if (item is CurrencyGameItem currencyItem)
            {
                // Hard currency maps to "hardcur_pack4" and any other currency to "softcur_pack3".
                // A type matched by none of these checks returns null, which ApplyItem still
                // passes to CreateShopIcon.
                return currencyItem.Currency == Currency.Hard ? "hardcur_pack4" : "softcur_pack3";
            }

            return null;
        }
    }
}
