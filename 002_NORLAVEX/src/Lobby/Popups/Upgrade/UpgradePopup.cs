/*
 * Previews a character upgrade before it is bought. OnInit shows the upgrade's localized name and
 * research cost, then SetStats builds three attribute sets with LobbyAttributesCalculator. These
 * are a baseline with no upgrades, outfits or boosters, the player's current set, and the set with
 * this upgrade one level higher. The stat item receives the current value through SetValue and the
 * preview through AddChanges. Apply asks the character service to buy the upgrade, passing
 * OnCloseClick as its callback.
 */
using System.Collections.Generic;
using System.Linq;
using NORLAVEX.Attributes;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.DesignModel;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Boosters;
using NORLAVEX.Lobby.Profile;
using UnityEngine.UI;
using NORLAVEX.Lobby.Services;
using NORLAVEX.Services;
using Design.Model.Entity.Modifiers;
using TMPro;
using UnityEngine;
using SmartLocalization.Scripts.uGUI;
using JetBrains.Annotations;
using Zenject;
using NORLAVEX.Lobby.Rest.Api.Model;
using Design.Model.Enums;
using NORLAVEX.Lobby.Screens.Workshop;
using Design.Model.Entity;

namespace NORLAVEX.Lobby.Popups.Upgrade {
    public class UpgradePopup : WindowPresenter<UpgradeModel> {
        [Inject, UsedImplicitly] private readonly ICharacterService _characterService;
        [Inject, UsedImplicitly] private IUiFactory _uiFactory;
        [Inject, UsedImplicitly] private IIconFactory _iconFactory;
        [Inject, UsedImplicitly] private ILobbyProfileModel _lobbyProfileModel;
        [Inject, UsedImplicitly] private IBoosterEquipment _boosterEquipment;
        [Inject, UsedImplicitly] private IDesignSnapshot _designSnapshot;
        private WorkshopStatItem _workshopStatItem;
        private LocalizedTextMeshPro _groupName;
        private TextMeshProUGUI _upgradesPoints;
        private Button _applyButton;

        public override void BindComponents() {
            BindComponent("GroupName", out _groupName);
            BindComponent("WorkshopStatItem", out _workshopStatItem);
            BindComponent("ApplyButton/UpgradeValue", out _upgradesPoints);
            BindComponent("ApplyButton", out _applyButton);
        }

        protected override void OnInit() {
            base.OnInit();
            _groupName.UpdateValue(Data.Upgrade.GetLocalizationField(LocalizationField.Text));
            _upgradesPoints.text = Data.ResearchCost.ToString();
            SetStats();
        }

        protected override void OnStart() {
            base.OnStart();
            _applyButton.onClick.AddListener(OnApplyButtonClick);
        }

        protected override void OnDestroy() {
            _applyButton.onClick.RemoveListener(OnApplyButtonClick);
            base.OnDestroy();
        }

        private void SetStats() {
            // Initializes the single stat row with index 0 and a level-0 copy of the upgrade
            // model.
            _workshopStatItem.Init(0, new UpgradeModel(Data.Upgrade, 0), _iconFactory);

            // Stats use the weapon named EmptyWeapon when present, otherwise the first weapon.
            // First throws if the snapshot has no weapons.
            var selectedWeapon = _designSnapshot.Weapons.FirstOrDefault(w => w.DesignName == "EmptyWeapon");
      
            var weaponInfo = selectedWeapon != null 
                ? new WeaponInfo(selectedWeapon.Id)
                : new WeaponInfo(_designSnapshot.Weapons.First().Id);

            // This baseline has nothing equipped and serves as the divisor for relative
            // percentages.
            LobbyAttributesModel baseAttributes = LobbyAttributesCalculator.GetAttributes(new List<CharacterUpgrade>(), new List<IOutfitModel>(), new List<Booster>(), weaponInfo);
            // Only boosters in non-empty slots count.
            var equippedBoosters = _boosterEquipment.Slots.Where(s => !s.IsEmpty).Select(b => b.Booster.Value).ToList();
            LobbyAttributesModel currentAttributes = LobbyAttributesCalculator.GetAttributes(_lobbyProfileModel.Upgrades, _lobbyProfileModel.Outfits, equippedBoosters, weaponInfo);
            SetStatValue(baseAttributes, currentAttributes);

            // The list is new, but its items are the same objects as in the profile. Changing a
            // level here therefore changes the profile too.
            var upgrades = new List<CharacterUpgrade>(_lobbyProfileModel.Upgrades);

            var upgradeFromServer = upgrades.FirstOrDefault(u => u.Id == Data.Upgrade.Id);

            if (upgradeFromServer != null)
            {
                // Temporarily raises the owned level by one to preview the next level.
                upgradeFromServer.Level += 1;
            }
            else
            {
                // Not owned yet, so an entry at Data.Level + 1 is added to this list only.
                upgrades.Add(new CharacterUpgrade
                {
                    Id = Data.Upgrade.Id,
                    Level = Data.Level + 1
                });    
            }
            
            LobbyAttributesModel futureAttributes = LobbyAttributesCalculator.GetAttributes(upgrades, _lobbyProfileModel.Outfits, equippedBoosters, weaponInfo);
            
            SetStatValue(baseAttributes, futureAttributes, true);
            
            if (upgradeFromServer != null)
            {
                // Restores the shared profile object to its real level after the preview.
                upgradeFromServer.Level -= 1;
            }
        }

        private void SetStatValue(LobbyAttributesModel baseAttributes, LobbyAttributesModel current, bool isChange = false)
        {
            // Only the first modifier decides which stat is shown, so Modifiers must have at least
            // one entry.
            if (Data.Modifiers[0] is CharacterModifier characterModifier)
            {
                if (Data.Upgrade.UiFormatRelative)
                {
                    // Missing attributes count as 1, so a stat absent from both sets shows 0%.
                    float earned = current.UnitAttributes.ContainsKey(characterModifier.Type) ? current.UnitAttributes[characterModifier.Type] : 1f;
                    float current_p = baseAttributes.UnitAttributes.ContainsKey(characterModifier.Type) ? baseAttributes.UnitAttributes[characterModifier.Type] : 1f;
                    
                    // Values within 0.001 of zero become 1, which keeps the division below finite.
                    earned = Mathf.Abs(earned) < 0.001f ? 1f : earned;
                    current_p = Mathf.Abs(current_p) < 0.001f ? 1f : current_p;

                    if (characterModifier.Type == CharacterAttributeType.Armor)
                    {
                        // Armor is compared as its first entry plus one. For example, 0.25 against
                        // a baseline of 0 gives 1.25 / 1, which is 25%.
                        earned = current.Armor.First().Value + 1;
                        current_p = baseAttributes.Armor.First().Value + 1;
                    }
                        
                    // This is the percent gain over the baseline, rounded to a whole number: 1.2
                    // against 1.0 gives RoundToInt(120) - 100 = 20.
                    float per = Mathf.RoundToInt(earned / current_p * 100) - 100;
                    
                    if (isChange)
                    {
                        // The first call sets the current value, and the second call (the future
                        // level) adds the preview change.
                        _workshopStatItem.AddChanges(per, "%");
                    }
                    else
                    {
                        _workshopStatItem.SetValue(per, "%");
                    }
                }
                else
                {
                    // In absolute mode, a stat missing from the set leaves the row unchanged.
                    if (current.UnitAttributes.ContainsKey(characterModifier.Type))
                    {
                        if (isChange)
                        {
                            _workshopStatItem.AddChanges(current.UnitAttributes[characterModifier.Type]);
                        }
                        else
                        {
                            _workshopStatItem.SetValue(current.UnitAttributes[characterModifier.Type]);
                        }
                    }
                }
            }
            else
            {
                // Any modifier that is not a CharacterModifier is read as a WeaponModifier over
                // the weapon attributes. The branches below mirror the character ones, without the
                // armor case.
                var charModifier = Data.Modifiers[0] as WeaponModifier;
                if (Data.Upgrade.UiFormatRelative)
                {
                    float earned = current.WeaponAttributes.ContainsKey(charModifier.Type) ? current.WeaponAttributes[charModifier.Type] : 1f;
                    float current_p = baseAttributes.WeaponAttributes.ContainsKey(charModifier.Type) ? baseAttributes.WeaponAttributes[charModifier.Type] : 1f;
                    
                    earned = Mathf.Abs(earned) < 0.001f ? 1f : earned;
                    current_p = Mathf.Abs(current_p) < 0.001f ? 1f : current_p;
                    
                    float per = Mathf.RoundToInt(earned / current_p * 100) - 100;
                    
                    if (isChange)
                    {
                        _workshopStatItem.AddChanges(per, "%");
                    }
                    else
                    {
                        _workshopStatItem.SetValue(per, "%");
                    }
                }
                else
                {
                    if (current.WeaponAttributes.ContainsKey(charModifier.Type))
                    {
                        if (isChange)
                        {
                            _workshopStatItem.AddChanges(current.WeaponAttributes[charModifier.Type]);
                        }
                        else
                        {
                            _workshopStatItem.SetValue(current.WeaponAttributes[charModifier.Type]);
                        }
                    }
                }
            }
        }

        private void OnApplyButtonClick() {
            // OnCloseClick is handed to the service as the callback instead of closing the popup
            // here.
            _characterService.Upgrade(Data.Upgrade.Id, Data.ResearchCost, OnCloseClick);
        }
    }
}
