using System.Collections.Generic;
using JetBrains.Annotations;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Factory;
using SmartLocalization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.UI.Game.HUD
{
    /// <summary>
    /// HUD widget of the weapons in hand: one ammo item per round of the primary weapon's
    /// magazine, a reload progress fill, and the secondary weapon's name.
    /// </summary>
    public class WeaponReloadBehaviour : MonoBehaviour
    {
        [SerializeField, UsedImplicitly]
        private Transform _ammoContainer;

        [SerializeField, UsedImplicitly]
        private Image _reloadProgress;

        [SerializeField, UsedImplicitly]
        private TMP_Text _secondaryWeaponName;

        private readonly List<Image> _ammoItems = new List<Image>();
        private IUiFactory _uiFactory;
        private IRangedWeaponController _primaryWeapon;

        /// <summary>
        /// The factory makes the ammo items, so it must be applied before the primary weapon.
        /// </summary>
        public void ApplyFactory(IUiFactory uiFactory)
        {
            _uiFactory = uiFactory;
        }

        /// <summary>
        /// Replaces the ammo items with one per round of the magazine, all shown as loaded.
        /// </summary>
        public void ApplyPrimaryWeapon(IRangedWeaponController weapon, IRangedWeaponModel model)
        {
            if (_primaryWeapon != null)
            {
                _primaryWeapon.UpdateAmmoMagazineEvent -= OnUpdateAmmoMagazine;
                _primaryWeapon.AmmoReloadingEvent -= OnAmmoReloading;
            }

            _primaryWeapon = weapon;
            _primaryWeapon.UpdateAmmoMagazineEvent += OnUpdateAmmoMagazine;
            _primaryWeapon.AmmoReloadingEvent += OnAmmoReloading;

            foreach (var item in _ammoItems)
            {
                Destroy(item.gameObject);
            }
            _ammoItems.Clear();

            for (var i = 0; i < model.MagazineSize; i++)
            {
                var item = _uiFactory.CreateAmmoItem();
                item.transform.SetParent(_ammoContainer, false);
                _ammoItems.Add(item);
            }

            ShowAmmo(model.AmmoInMagazine);
            _reloadProgress.fillAmount = 0f;
        }

        public void ApplySecondaryWeapon(IWeaponModel model)
        {
            _secondaryWeaponName.text = LanguageManager.Instance.GetTextValue(model.NameLocalizationKey);
        }

        private void OnDestroy()
        {
            if (_primaryWeapon == null) return;

            _primaryWeapon.UpdateAmmoMagazineEvent -= OnUpdateAmmoMagazine;
            _primaryWeapon.AmmoReloadingEvent -= OnAmmoReloading;
        }

        private void OnUpdateAmmoMagazine(IWeaponController weapon, float progress, int ammo)
        {
            ShowAmmo(ammo);
            _reloadProgress.fillAmount = progress;
        }

        private void OnAmmoReloading(IWeaponController weapon, float progress)
        {
            _reloadProgress.fillAmount = progress;
        }

        /// <summary>
        /// The first items stand for the loaded rounds, e.g. 3 of 8 enables items 0 to 2.
        /// </summary>
        private void ShowAmmo(int ammo)
        {
            for (var i = 0; i < _ammoItems.Count; i++)
            {
                _ammoItems[i].enabled = i < ammo;
            }
        }
    }
}
