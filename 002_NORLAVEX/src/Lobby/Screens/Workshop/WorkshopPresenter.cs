using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Screens.Character.Outfit;
using NORLAVEX.Lobby.Screens.Workshop.Boosters;
using NORLAVEX.Lobby.Screens.Workshop.Materials;
using NORLAVEX.Lobby.Screens.Workshop.Outfits;
using NORLAVEX.Lobby.Screens.Workshop.Upgrades;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// The workshop screen (outfits, materials, upgrades, boosters), opened from the lobby's craft
    /// button and the character. The switcher shows one tab at a time; the character's stats stay
    /// beside them, follow the outfits list as it is rebuilt (worn, taken off, crafted) and preview
    /// the booster selected in the boosters tab.
    /// </summary>
    public sealed class WorkshopPresenter : WindowPresenter
    {
        private WorkshopScreenSwitcher _workshopScreenSwitcher;
        private OutfitsPresenter _outfitsPresenter;
        private MaterialsPresenter _materialsPresenter;
        private UpgradesPresenter _upgradesPresenter;
        private BoostersPresenter _boostersPresenter;
        private CharacteristicsPresenter _characteristicsPresenter;

        public WorkshopScreenSwitcher WorkshopScreenSwitcher => _workshopScreenSwitcher;

        public OutfitsPresenter OutfitsPresenter => _outfitsPresenter;

        public MaterialsPresenter MaterialsPresenter => _materialsPresenter;

        public CharacteristicsPresenter CharacteristicsPresenter => _characteristicsPresenter;

        public override void BindComponents()
        {
            base.BindComponents();
            BindComponent("WorkshopScreenSwitcher", out _workshopScreenSwitcher);
            BindComponent("Outfits", out _outfitsPresenter);
            BindComponent("Materials", out _materialsPresenter);
            BindComponent("Upgrades", out _upgradesPresenter);
            BindComponent("Boosters", out _boostersPresenter);
            BindComponent("Characteristics", out _characteristicsPresenter);
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            _boostersPresenter.SetCharacteristicsPresenter(_characteristicsPresenter);
            _outfitsPresenter.OnWorkshopListInited += _characteristicsPresenter.UpdateStats;
            _workshopScreenSwitcher.Init(_outfitsPresenter.gameObject, _materialsPresenter.gameObject,
                _upgradesPresenter.gameObject, _boostersPresenter.gameObject);
        }
    }
}
