using NORLAVEX.Core.ZenjectUi.Presenters;
using TMPro;

namespace NORLAVEX.Lobby.Popups.Info
{
    /// <summary>
    /// A popup with one message, given as the popup's data.
    /// </summary>
    public sealed class InfoPresenter : WindowPresenter<string>
    {
        private TextMeshProUGUI _messageText;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("Message", out _messageText);
        }

        protected override void OnInit()
        {
            base.OnInit();
            _messageText.text = Data;
        }
    }
}
