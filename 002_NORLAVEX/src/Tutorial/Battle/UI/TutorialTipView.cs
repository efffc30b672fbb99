/*
 * Shows and hides a localized tutorial tip with a pulsing effect. Show and Hide return early when
 * the object is already in the requested state, so repeated calls neither restart nor re-stop the
 * pulse. SetText takes a localization key, not display text.
 */
using JetBrains.Annotations;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.UI
{
    public class TutorialTipView : ViewPresenter
    {
        [UsedImplicitly,SerializeField]
        private LocalizedTextMeshPro _text;
       
        [UsedImplicitly,SerializeField]
        private PulseComponent _pulseComponent;

        public void Show()
        {
            if (gameObject.activeSelf) return;
            gameObject.SetActive(true);
            _pulseComponent.Animate();
        }

        public void Hide()
        {
            if (!gameObject.activeSelf) return;
            _pulseComponent.Deactivate();
            gameObject.SetActive(false);
        }

        public void SetText(string textKey)
        {
            _text.UpdateValue(textKey);
        }
    }
}
