/*
 * Builds the battle controls in Awake by finding child objects by name, then turns their taps and
 * stick gestures into events that PlayerControlStrategy relays. The two weapon slots track the
 * weapon controllers set into them, listen to their magazine and reload events, and show the name,
 * icon and ammo. Reload progress is stored as events arrive and drawn each frame while the unit's
 * active weapon reloads. BlockControl and SetSelectedSlot share _selectedSlot, so unblocking
 * restores which slot button is disabled. InitIconFactory must run before SetWeapon for the slot
 * icons to be set.
 */
using System;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using NORLAVEX.Factory;
using SmartLocalization;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Controls.View
{
    /// <summary>
    /// The on-screen battle controls, found by name as the tutorial names them: the move stick
    /// (Joystick); the fire stick (FireButton: a tap shoots, a drag aims by hand and shoots on
    /// release); the weapon slots, each showing its weapon's name and magazine, and the switch
    /// button; Reload with the reload's progress; the kit buttons and the accessory stick (a tap
    /// throws, a drag aims). While BlockControl is set none of them responds; the selected slot's
    /// button is the one that cannot be tapped again.
    /// </summary>
    public class ControlView : MonoBehaviour, IControlView
    {
        /// <summary>
        /// Fixed at two slots; an index other than 0 or 1 given to SetWeapon or UnsetWeapon makes
        /// the array access throw.
        /// </summary>
        private readonly WeaponSlotView[] _slots = new WeaponSlotView[2];
        private Joystick _moveJoystick;
        private Joystick _fireJoystick;
        private Joystick _accessoryJoystick;
        private TMP_Text _reloadProgress;
        private IIconFactory _iconFactory;
        private IUnitController _unit;
        private bool _blockControl;
        /// <summary>
        /// -1 means no slot is selected, and SetSelectedSlot(-1) leaves both slot buttons
        /// interactable.
        /// </summary>
        private int _selectedSlot = -1;
        /// <summary>
        /// Holds the last progress raised by any slot's weapon; Update shows it only while the
        /// active weapon reloads.
        /// </summary>
        private float _progress;

        public event Action ShootEvent;
        public event Action CancelShootEvent;
        public event Action ActivateAimEvent;
        public event Action<bool> DeactivateAimEvent;
        public event Action<int> SelectSlotEvent;
        public event Action ReloadEvent;
        public event Action<bool> BlockControlEvent;
        public event Action UseMedicalKitEvent;
        public event Action UseSteamKitEvent;
        public event Action ActivateAccessoryAimEvent;
        public event Action UseAccessoryEvent;
        public event Action CancelAccessoryEvent;

        public Button WeaponSwitchButton { get; private set; }

        public Button FirstWeaponSlot => _slots[0].Button;

        public Button SecondWeaponSlot => _slots[1].Button;

        /// <summary>
        /// The move stick's direction, up being forward.
        /// </summary>
        public ReactiveProperty<Vector2> MoveControlPosition => _moveJoystick.Position;

        public ReactiveProperty<Vector2> WeaponControlPosition { get; } = new ReactiveProperty<Vector2>(Vector2.zero);

        public bool BlockControl
        {
            get => _blockControl;
            set
            {
                _blockControl = value;
                // The true argument takes inactive children too, so buttons that are hidden now
                // are still blocked when they are shown.
                foreach (var selectable in GetComponentsInChildren<Selectable>(true))
                {
                    selectable.interactable = !value;
                }

                foreach (var joystick in GetComponentsInChildren<Joystick>(true))
                {
                    joystick.Blocked = value;
                }

                // Unblocking has just made every selectable interactable, so the selected slot's
                // button is turned off again here.
                if (!value)
                {
                    SetSelectedSlot(_selectedSlot);
                }

                BlockControlEvent?.Invoke(value);
            }
        }

        /// <summary>
        /// Takes the controls off the screen, or puts them back.
        /// </summary>
        public bool DeactivateControl
        {
            set => gameObject.SetActive(!value);
        }

        public void InitIconFactory(IIconFactory iconFactory)
        {
            _iconFactory = iconFactory;
        }

        public void SetWeapon(int index, IWeaponController weaponController)
        {
            // Clearing first drops the previous weapon's subscriptions, so replacing the weapon in
            // a slot never leaves two sets of listeners.
            UnsetWeapon(index);
            var slot = _slots[index];
            slot.Weapon = weaponController;
            slot.Name.text = LanguageManager.Instance.GetTextValue(weaponController.WeaponModel.NameLocalizationKey);
            if (_iconFactory != null)
            {
                slot.Button.image.sprite = _iconFactory.CreateIcon(IconType.Weapon, weaponController.WeaponModel.AssetName);
            }

            weaponController.UpdateAmmoMagazineEvent += OnUpdateAmmoMagazine;
            weaponController.AmmoReloadingEvent += OnAmmoReloading;
            // A melee model is not an IRangedWeaponModel, so it gets 0 and ShowAmmo writes
            // nothing, leaving the ammo text as UnsetWeapon cleared it.
            ShowAmmo(slot, (weaponController.WeaponModel as IRangedWeaponModel)?.AmmoInMagazine ?? 0);
        }

        public void UnsetWeapon(int index)
        {
            var slot = _slots[index];
            if (slot.Weapon != null)
            {
                slot.Weapon.UpdateAmmoMagazineEvent -= OnUpdateAmmoMagazine;
                slot.Weapon.AmmoReloadingEvent -= OnAmmoReloading;
                slot.Weapon = null;
            }

            // The texts are cleared even when the slot held no weapon.
            slot.Name.text = string.Empty;
            slot.Ammo.text = string.Empty;
        }

        public void ApplyUnit(IUnitController unit)
        {
            _unit = unit;
        }

        public void SetSelectedSlot(int index)
        {
            _selectedSlot = index;
            // While blocked only the index is stored; the buttons follow when BlockControl is
            // cleared.
            if (_blockControl)
            {
                return;
            }

            // Index 0 disables the first slot button and 1 the second; any other value enables
            // both.
            FirstWeaponSlot.interactable = index != 0;
            SecondWeaponSlot.interactable = index != 1;
        }

        public void Dispose()
        {
            for (var i = 0; i < _slots.Length; i++)
            {
                UnsetWeapon(i);
            }

            WeaponControlPosition.Dispose();
        }

        private void Awake()
        {
            for (var i = 0; i < _slots.Length; i++)
            {
                // Each click lambda captures its own copy of the loop index, so each button raises
                // its own slot number.
                var slot = i;
                var button = Part<Button>(i == 0 ? "FirstWeaponSlot" : "SecondWeaponSlot");
                _slots[i] = new WeaponSlotView
                {
                    Button = button,
                    Name = button.transform.Find("Name").GetComponent<TMP_Text>(),
                    Ammo = button.transform.Find("Ammo").GetComponent<TMP_Text>()
                };
                button.onClick.AddListener(() => SelectSlotEvent?.Invoke(slot));
            }

            WeaponSwitchButton = Part<Button>("SwitchWeaponButton");
            // The switch asks for slot 1 when slot 0 is selected, and for slot 0 otherwise,
            // including when nothing is selected (-1).
            WeaponSwitchButton.onClick.AddListener(() => SelectSlotEvent?.Invoke(_selectedSlot == 0 ? 1 : 0));
            var reload = Part<Button>("Reload");
            reload.onClick.AddListener(() => ReloadEvent?.Invoke());
            _reloadProgress = reload.transform.Find("Progress").GetComponent<TMP_Text>();
            Part<Button>("MedicalKit").onClick.AddListener(() => UseMedicalKitEvent?.Invoke());
            Part<Button>("SteamKit").onClick.AddListener(() => UseSteamKitEvent?.Invoke());

            _moveJoystick = Part<Joystick>("Joystick");

            _fireJoystick = Part<Joystick>("FireButton");
            _fireJoystick.TapEvent += () => ShootEvent?.Invoke();
            _fireJoystick.BeginEvent += () => ActivateAimEvent?.Invoke();
            // The fire stick and the accessory stick both write this one property, so whichever
            // stick moved last sets the weapon axes.
            _fireJoystick.Position.Subscribe(position => WeaponControlPosition.Value = position);
            // A drag's end always raises DeactivateAim with its cancel flag; CancelShoot follows
            // only when the drag was cancelled.
            _fireJoystick.EndEvent += cancel =>
            {
                DeactivateAimEvent?.Invoke(cancel);
                if (cancel)
                {
                    CancelShootEvent?.Invoke();
                }
            };

            _accessoryJoystick = Part<Joystick>("Accessory");
            _accessoryJoystick.TapEvent += () => UseAccessoryEvent?.Invoke();
            _accessoryJoystick.BeginEvent += () => ActivateAccessoryAimEvent?.Invoke();
            _accessoryJoystick.Position.Subscribe(position => WeaponControlPosition.Value = position);
            // Unlike the fire stick, a finished accessory drag uses the accessory just as a tap
            // does; only a cancelled drag cancels it.
            _accessoryJoystick.EndEvent += cancel =>
            {
                if (cancel)
                {
                    CancelAccessoryEvent?.Invoke();
                }
                else
                {
                    UseAccessoryEvent?.Invoke();
                }
            };
        }

        /// <summary>
        /// The reload's progress shows while the active weapon reloads.
        /// </summary>
        private void Update()
        {
            var weapon = _unit?.GetActiveWeapon();
            // Progress 0.456 shows as 45%, because FloorToInt never rounds up.
            _reloadProgress.text = weapon != null && weapon.IsReloading() ? Mathf.FloorToInt(_progress * 100f) + "%" : string.Empty;
        }

        private void OnUpdateAmmoMagazine(IWeaponController weapon, float progress, int ammo)
        {
            // Array.Find gives null for a weapon in no slot, and ShowAmmo then writes nothing.
            ShowAmmo(Array.Find(_slots, slot => slot.Weapon == weapon), ammo);
        }

        private void OnAmmoReloading(IWeaponController weapon, float progress)
        {
            _progress = progress;
        }

        /// <summary>
        /// A ranged weapon shows the rounds in its magazine of its magazine's size; a melee weapon
        /// shows nothing.
        /// </summary>
        private static void ShowAmmo(WeaponSlotView slot, int ammo)
        {
            var model = slot?.Weapon.WeaponModel as IRangedWeaponModel;
            if (model != null)
            {
                slot.Ammo.text = ammo + "/" + model.MagazineSize;
            }
        }

        private T Part<T>(string partName) where T : Component
        {
            // When the named child is missing, Find returns null and GetComponent throws
            // NullReferenceException, so a renamed part fails in Awake.
            return transform.Find(partName).GetComponent<T>();
        }

        private sealed class WeaponSlotView
        {
            public Button Button;
            public TMP_Text Name;
            public TMP_Text Ammo;
            public IWeaponController Weapon;
        }
    }
}
