using JetBrains.Annotations;
using SmartLocalization.Scripts.uGUI;
using TMPro;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop.WorkshopInformation
{
    /// <summary>
    /// The menu of the selected outfit: its name and level, craft while a blueprint is left to craft,
    /// and put on or take off while the player owns it.
    /// </summary>
    public class UseWorkshopItemMenu : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private LocalizedTextMeshPro _name;
        [SerializeField, UsedImplicitly] private TextMeshProUGUI _levelText;
        [SerializeField, UsedImplicitly] private WorkshopButtonsContainer _workshopButtonsContainer;

        public WorkshopButtonsContainer WorkshopButtonsContainer => _workshopButtonsContainer;

        public WorkshopItemModel Model { get; private set; }

        public void Show(WorkshopItemModel model)
        {
            Model = model;
            var owned = model.OutfitItemModel != null;
            if (model.Blueprint != null)
            {
                _name.UpdateValue(model.Blueprint.GetLocalizationField());
            }

            _levelText.text = model.Level.ToString();
            _workshopButtonsContainer.FirstButton.gameObject.SetActive(model.Blueprint != null && (!owned || model.Blueprint.OutfitLevel.Level > model.Level));
            _workshopButtonsContainer.SecondButton.gameObject.SetActive(owned);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            Model = null;
            gameObject.SetActive(false);
        }
    }
}
