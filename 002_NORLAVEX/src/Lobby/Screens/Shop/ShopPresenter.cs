/*
 * Drives the shop window, where four tab toggles each show or hide one section view (special
 * offers, daily deals, hard currency, soft currency) under a shared content transform. OnAwake
 * binds the scene parts. Start creates the sections hidden, shows a preloader, hides the tab bar
 * and asks the special offer store service for the active offer. The reply arrives as a
 * SpecialOfferStatusUpdatedSignal. Its handler reveals the tabs, picks the opening tab from the
 * optional ShopPresenterData or from offer availability, initialises the special offers section
 * and raises ShopStarted.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using SolmeVex.Audio;
using NORLAVEX.Core.Ui;
using NORLAVEX.Core.ZenjectUi.Factory;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Services.Stores;
using NORLAVEX.Lobby.Signals.Shop;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Lobby.Screens.Shop
{
    public class ShopPresenter : WindowPresenter<ShopPresenterData>
    {
        [JetBrains.Annotations.UsedImplicitly] [Inject] private readonly ViewFactory _viewFactory;
        [JetBrains.Annotations.UsedImplicitly] [Inject] private readonly SignalBus _signalBus;
        [JetBrains.Annotations.UsedImplicitly] [Inject] private readonly SpecialOfferStoreService _specialOfferStoreService;
        
        private Transform _contentContainer;
        private TabToggleButton _specialOffersToggle;
        private TabToggleButton _dailyDealsToggle;
        private TabToggleButton _hardCurrencyToggle;
        private TabToggleButton _softCurrencyToggle;
        private Transform _preloader;
        private ToggleGroup _toggleBar;
        private TabToggleButton[] _sectionToggles;
        /// <summary>
        /// Maps a requested ShopSection to its toggle so that window data can open a given tab; it
        /// is filled in Start.
        /// </summary>
        private Dictionary<ShopSection, TabToggleButton> _sectionToggleMapping;
        
        private SpecialOffersContainer _specialOffersSection;
        private DailyDealsContainer _dailyDealsSection;
        private HardCurrencyContainer _hardCurrencySection;
        private SoftCurrencyContainer _softCurrencySection;
        /// <summary>
        /// Blocker transforms are bound in OnAwake and exposed read-only through the properties
        /// below.
        /// </summary>
        private Transform _tutorialTabsBlocker = null;
        private Transform _tutorialDailyDealsTabBlocker = null;
        
        public Transform TutorialTabsBlocker => _tutorialTabsBlocker;
        public Transform TutorialDailyDealsTabBlocker => _tutorialDailyDealsTabBlocker;
        
        /// <summary>
        /// Raised each time a status signal has been handled, after the tab bar is shown, a tab is
        /// chosen and the special offers section is initialised.
        /// </summary>
        public event Action ShopStarted;

        public SpecialOffersContainer SpecialOffersSection => _specialOffersSection;

        public DailyDealsContainer DailyDealsSection => _dailyDealsSection;

        public TabToggleButton DailyDealsToggle => _dailyDealsToggle;

        public TabToggleButton SpecialOffersToggle => _specialOffersToggle;
        
        protected override void OnAwake()
        {
            BindComponent("Content", out _contentContainer);
            
            BindComponent("TabsToggleGroup/SpecialOffers", out _specialOffersToggle);
            BindComponent("TabsToggleGroup/DailyDeals", out _dailyDealsToggle);
            BindComponent("TabsToggleGroup/HardCurrency", out _hardCurrencyToggle);
            BindComponent("TabsToggleGroup/SoftCurrency", out _softCurrencyToggle);

            BindComponent("Preloader", out _preloader);
            
            BindComponent("TabsToggleGroup", out _toggleBar);

            BindComponent("TutorialTabBlocker", out _tutorialTabsBlocker);
            
            BindComponent("TutorialDailyDealsTabBlocker", out _tutorialDailyDealsTabBlocker);
        }

        protected override void Start()
        {
            base.Start();
            
            // Each section is created by the view factory and parented with worldPositionStays
            // false, so it keeps its layout placement under Content. It starts inactive until its
            // tab handler switches it on.
            _specialOffersSection = _viewFactory.CreateView<SpecialOffersContainer>();
            _specialOffersSection.transform.SetParent(_contentContainer, false);
            _specialOffersSection.gameObject.SetActive(false);
            
            _dailyDealsSection = _viewFactory.CreateView<DailyDealsContainer>();
            _dailyDealsSection.transform.SetParent(_contentContainer, false);
            _dailyDealsSection.gameObject.SetActive(false);

            _hardCurrencySection = _viewFactory.CreateView<HardCurrencyContainer>();
            _hardCurrencySection.transform.SetParent(_contentContainer, false);
            _hardCurrencySection.gameObject.SetActive(false);
            
            _softCurrencySection = _viewFactory.CreateView<SoftCurrencyContainer>();
            _softCurrencySection.transform.SetParent(_contentContainer, false);
            _softCurrencySection.gameObject.SetActive(false);

            // Array order fixes the index GetActiveToggle returns: 0 special offers, 1 daily
            // deals, 2 hard currency, 3 soft currency.
            _sectionToggles = new[] { _specialOffersToggle, _dailyDealsToggle, _hardCurrencyToggle, _softCurrencyToggle };
            _sectionToggleMapping = new Dictionary<ShopSection, TabToggleButton>
            {
                {ShopSection.DailyDeals, _dailyDealsToggle },
                {ShopSection.SpecialOffers, _specialOffersToggle },
                {ShopSection.HardCurrency, _hardCurrencyToggle },
                {ShopSection.SoftCurrency, _softCurrencyToggle }
            };

            // Subscribed before the request below, so the reply is handled even if the service
            // raises the signal during that call.
            _signalBus.Subscribe<SpecialOfferStatusUpdatedSignal>(OnSpecialOfferStatusUpdated);
                
            // Until the status arrives, the preloader is shown and the tab bar is hidden. This
            // keeps any tab from being picked before the special offers tab's interactable state
            // is set.
            _preloader.gameObject.SetActive(true);
            SetContentVisibility(false);
            _specialOfferStoreService.GetActiveSpecialOffer();
        }

        protected override void OnDestroy()
        {
            // TryUnsubscribe does not throw when no subscription exists, so teardown still works
            // if Start never ran.
            _signalBus.TryUnsubscribe<SpecialOfferStatusUpdatedSignal>(OnSpecialOfferStatusUpdated);
            
            base.OnDestroy();
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // Listeners exist only while the window is enabled and are removed in OnDisable.
            _specialOffersToggle.onValueChanged.AddListener(OnSpecialOfferSelected);
            _dailyDealsToggle.onValueChanged.AddListener(OnDailyDealsSelected);
            _hardCurrencyToggle.onValueChanged.AddListener(OnHardCurrencySelected);
            _softCurrencyToggle.onValueChanged.AddListener(OnSoftCurrencySelected);
        }
        
        protected override void OnDisable()
        {
            _specialOffersToggle.onValueChanged.RemoveListener(OnSpecialOfferSelected);
            _dailyDealsToggle.onValueChanged.RemoveListener(OnDailyDealsSelected);
            _hardCurrencyToggle.onValueChanged.RemoveListener(OnHardCurrencySelected);
            _softCurrencyToggle.onValueChanged.RemoveListener(OnSoftCurrencySelected);
            
            base.OnDisable();
        }
        
        /// <summary>
        /// Each tab handler mirrors its toggle onto its section's active state. When a switch fires
        /// the old toggle with false and the new one with true, the sound plays only on the true
        /// call, so once per switch.
        /// </summary>
        private void OnSpecialOfferSelected(bool selected)
        {
            _specialOffersSection.gameObject.SetActive(selected);
            if (selected)
            {
                AudioManager.Play("tab_select");
            }
        }

        private void OnDailyDealsSelected(bool selected)
        {
            _dailyDealsSection.gameObject.SetActive(selected);
            if (selected)
            {
                AudioManager.Play("tab_select");
            }
        }
        
        private void OnHardCurrencySelected(bool selected)
        {
            _hardCurrencySection.gameObject.SetActive(selected);
            if (selected)
            {
                AudioManager.Play("tab_select");
            }
        }

        private void OnSoftCurrencySelected(bool selected)
        {
            _softCurrencySection.gameObject.SetActive(selected);
            if (selected)
            {
                AudioManager.Play("tab_select");
            }
        }
        
        /// <summary>
        /// The reply ends the loading state. The special offers tab becomes interactable only when
        /// the signal carries a status.
        /// </summary>
        private void OnSpecialOfferStatusUpdated(SpecialOfferStatusUpdatedSignal updatedSignal)
        {
            SetContentVisibility(true);
            
            _preloader.gameObject.SetActive(false);
            
            var specialOffersActive = updatedSignal.SpecialOfferStatus != null;

            _specialOffersToggle.interactable = specialOffersActive;
            // With no ShopPresenterData, special offers opens when an offer is active. Otherwise
            // daily deals opens if its toggle is interactable, else hard currency. For example, no
            // offer and a disabled daily deals toggle switch hard currency on.
            if (Data == null)
            {
                _specialOffersToggle.isOn = specialOffersActive;

                if (!_dailyDealsToggle.Toggle.interactable)
                {
                    _hardCurrencyToggle.isOn = !specialOffersActive;
                }
                else
                {
                    _dailyDealsToggle.isOn = !specialOffersActive;
                }
            }
            else
            {
                // A section missing from the mapping leaves the current selection unchanged.
                if (_sectionToggleMapping.TryGetValue(Data.ActiveSection, out var toggle))
                {
                    toggle.isOn = true;
                }
            }
            
            // The status is passed on even when it is null.
            _specialOffersSection.Init(updatedSignal.SpecialOfferStatus);
            ShopStarted?.Invoke();
            
            // Without an offer, the special offers section is hidden directly rather than relying
            // on a toggle change event.
            if (!specialOffersActive)
            {
                OnSpecialOfferSelected(false);
            }
        }

        /// <summary>
        /// Returns the index of the last toggle that is on, or 0 when none is on; that result looks
        /// the same as special offers being on.
        /// </summary>
        private int GetActiveToggle()
        {
            var activeTab = 0;

            for (int i = 0; i < _sectionToggles.Length; i++)
            {
                if (_sectionToggles[i].isOn)
                {
                    activeTab = i;
                }
            }
            
            return activeTab;
        }

        private void SetContentVisibility(bool visible)
        {
            _toggleBar.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Optional window data; when present, ActiveSection names the tab to open instead of the
    /// offer-based default.
    /// </summary>
    public class ShopPresenterData
    {
        public ShopSection ActiveSection { get; set; }
    }
}
