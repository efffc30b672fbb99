/*
 * Writes each counter value from AnimatedInfoView as plain text into a serialized TextMeshPro
 * field and ignores the animated flag.
 */
namespace NORLAVEX.Lobby.Screens.HUD {
	using JetBrains.Annotations;
	using TMPro;
	using UnityEngine;

	public class AnimatedText : AnimatedInfoView {
		[UsedImplicitly] [SerializeField] private TextMeshProUGUI _softCurrencyTotalValueText;

		protected override void OnUpdateValue(int value, bool animated) {
			_softCurrencyTotalValueText.text = value.ToString();
		}
	}
}
