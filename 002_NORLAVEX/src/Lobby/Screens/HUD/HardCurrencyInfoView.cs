/*
 * Shows the hard-currency counter by binding a child named "Value" and writing each value as text.
 * AnimationTime stays at its default of 0.
 */
namespace NORLAVEX.Lobby.Screens.HUD {
	using Core.Ui;
	using TMPro;

	public sealed class HardCurrencyInfoView : AnimatedInfoView {
		private TextMeshProUGUI _hardCurrencyText;
        
		public override void BindComponents() {
			base.BindComponents();
			BindComponent("Value", out _hardCurrencyText);
		}

		protected override void OnUpdateValue(int value, bool animated) {
			_hardCurrencyText.text = value.ToString();
		}
	}
}
