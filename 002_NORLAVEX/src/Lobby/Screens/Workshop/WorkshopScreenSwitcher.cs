/*
 * Init pairs each of the four toggles with its panel and listens to their value changes; a toggle
 * turning on runs Select, which turns every other toggle off, activates only the paired panel and
 * raises OnSwitchAction. Init must run once before the bar is used, because it fills the
 * dictionary with Add and a second call throws on the keys already present. OnDestroy takes the
 * listeners off every paired toggle.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Core.Ui;
using UnityEngine;

namespace NORLAVEX.Lobby.Screens.Workshop
{
    /// <summary>
    /// The workshop's tab bar: turning a tab on shows its panel alone and raises OnSwitchAction.
    /// Outfits is shown first.
    /// </summary>
    public class WorkshopScreenSwitcher : MonoBehaviour
    {
        [SerializeField, UsedImplicitly] private TabToggleButton _outfitsToggleButton;
        [SerializeField, UsedImplicitly] private TabToggleButton _materialsToggleButton;
        [SerializeField, UsedImplicitly] private TabToggleButton _upgradesToggleButton;
        [SerializeField, UsedImplicitly] private TabToggleButton _boostersToggleButton;

        private readonly Dictionary<TabToggleButton, GameObject> _tabs = new Dictionary<TabToggleButton, GameObject>();

        public event Action OnSwitchAction;

        public TabToggleButton OutfitsToggleButton => _outfitsToggleButton;

        public void Init(GameObject outfits, GameObject materials, GameObject upgrades, GameObject boosters)
        {
            _tabs.Add(_outfitsToggleButton, outfits);
            _tabs.Add(_materialsToggleButton, materials);
            _tabs.Add(_upgradesToggleButton, upgrades);
            _tabs.Add(_boostersToggleButton, boosters);
            foreach (var toggle in _tabs.Keys)
            {
                var tabToggle = toggle;
                tabToggle.onValueChanged.AddListener(isOn =>
                {
                    // Only the switch to on selects; the isOn = false that Select sets on the
                    // other toggles reaches this listener with false and is ignored, so Select
                    // does not re-enter itself.
                    if (isOn)
                    {
                        Select(tabToggle);
                    }
                });
            }

            // If the toggle was off, this line already runs Select through the listener; the
            // explicit call covers the case where it was already on and no change event fires, so
            // the panels are still set up.
            _outfitsToggleButton.isOn = true;
            Select(_outfitsToggleButton);
        }

        private void OnDestroy()
        {
            foreach (var toggle in _tabs.Keys)
            {
                // RemoveAllListeners drops every listener added through code on these toggles, not
                // only the ones Init added.
                toggle.onValueChanged.RemoveAllListeners();
            }
        }

        private void Select(TabToggleButton selected)
        {
            foreach (var tab in _tabs)
            {
                if (tab.Key != selected)
                {
                    tab.Key.isOn = false;
                }

                tab.Value.SetActive(tab.Key == selected);
            }

            // This fires on every Select, including the first one that Init runs, so only handlers
            // subscribed before Init hear that first switch.
            OnSwitchAction?.Invoke();
        }
    }
}
