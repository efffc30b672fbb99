/*
 * Shows a coloured tag on a shop bundle for a MarketBundleTag value, or hides itself for None. Set
 * turns the object on or off, picks a localization key and background colour for the tag, and then
 * applies both.
 */
using JetBrains.Annotations;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Factory;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System;
using Design.Model.Enums;

namespace NORLAVEX.Lobby.Screens.Shop
{
	public class Sticker : MonoBehaviour
	{
		[SerializeField] private Image _background;

		[SerializeField]
		private LocalizedTextMeshPro _tag;
		
		public void Set(MarketBundleTag bundleTag)
		{
			// Visibility is set before the switch, so None hides the sticker and returns at once,
			// leaving the old colour and text in place.
			gameObject.SetActive(bundleTag != MarketBundleTag.None);
			
			string tagKey;
			Color color;
			switch (bundleTag)
			{
				case MarketBundleTag.None:
					return;
				case MarketBundleTag.BestPrice:
					tagKey = BestpriceTagKey;
					color = _bestPriceColor;
					break;
				case MarketBundleTag.BestSeller:
					tagKey = BestsellerTagKey;
					color = _bestsellerColor;
					break;
				case MarketBundleTag.Discount:
					tagKey = DiscountTagKey;
					color = _discountColor;
					break;
				default:
					// An unknown tag value throws after the sticker has already been made visible.
					throw new ArgumentOutOfRangeException(nameof(bundleTag), bundleTag, null);
			}

			_background.color = color;
			// The key is sent to the localized text component, which supplies the translated text.
			_tag.UpdateValue(tagKey);
		}
		
		private const string BestpriceTagKey = "Shop.Sticker.BestPrice";
		private const string BestsellerTagKey = "Shop.Sticker.BestSeller";
		private const string DiscountTagKey = "Shop.Sticker.Discount";
		
		/// <summary>
		/// BestPrice and BestSeller have the same colour values, so only their text tells them
		/// apart.
		/// </summary>
		private readonly Color _bestPriceColor = new Color32(252, 210, 62, 255);
		private readonly Color _bestsellerColor = new Color32(252, 210, 62, 255);
		private readonly Color _discountColor = new Color32(255, 59, 48, 255);
	}
}
