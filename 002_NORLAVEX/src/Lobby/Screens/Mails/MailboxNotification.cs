/*
 * Shows a MailNotification as a toast. The icon is loaded from the MailBox UI folder using the
 * notice's icon name, and the window closes itself three seconds after OnInit.
 */
namespace NORLAVEX.Lobby.Screens.Mails {
	using Core.ZenjectUi.Presenters;
	using Domain;
	using Factory;
	using Lobby.Services;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using Zenject;

	public sealed class MailboxNotification : WindowPresenter<MailNotification> {
		private const float ShowTime = 3f;
		
        private Image           _icon;
        private TextMeshProUGUI _text;

        private float _destroyTime;
        
        [Inject] private IIconFactory _iconFactory;

        public override void BindComponents() {
	        BindComponent("MailIcon", out _icon);
	        BindComponent("Text", out _text);
        }

        protected override void OnInit() {
	        base.OnInit();
	        _icon.sprite = _iconFactory.CreateIcon("UI/Windows/MailBox/" + Data.Icon);
	        _text.text = Data.Text;
	        // The lifetime is measured in real time since startup, so Time.timeScale does not
	        // affect it.
	        _destroyTime = Time.realtimeSinceStartup + ShowTime;
        }

        protected override void Update() {
	        base.Update();
	        if (_destroyTime < Time.realtimeSinceStartup) {
		        Close();
	        }
        }
    }
}
