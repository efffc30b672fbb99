/*
 * Shows one material prize entry: an icon that the icon factory builds from the material's asset
 * name, the material's rarity, and the stacked amount from the merged prize model.
 */
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

using JetBrains.Annotations;

namespace NORLAVEX.Battle.Betting {
	public class MaterialPrizeItem : MonoBehaviour {
		[SerializeField]
		[UsedImplicitly]
		private TextMeshProUGUI _amount;

		[SerializeField]
		[UsedImplicitly]
		private Image _image;

		[SerializeField]
		[UsedImplicitly]
		private RarityComponent _rarity;

		public void Init(MaterialItemModel material, IIconFactory iconFactory) {
			_image.sprite = iconFactory.CreateIcon(IconType.Material, material.MaterialModel.AssetName);
			_rarity.SetRarity(material.MaterialModel.Rarity);

			_amount.text = material.Amount.ToString();
		}
	}
}
