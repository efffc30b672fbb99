using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Screens.Workshop.WorkshopInformation
{
    /// <summary>
    /// The selected outfit's actions: the first button crafts, the second puts it on or takes it off.
    /// </summary>
    public class WorkshopButtonsContainer : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private Button _firstButton;
        [SerializeField, UsedImplicitly] private Button _secondButton;

        public Button FirstButton => _firstButton;

        public Button SecondButton => _secondButton;
    }
}
