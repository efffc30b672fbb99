/*
 * Hosts one character-constructor instance under a container transform and forwards outfit and
 * outline requests to it. SetSkin swaps that instance. It keeps the old local rotation and
 * destroys the old object. It then loads the new prefab from Resources under the content path,
 * parents and resets it, and registers body parts plus one outfit slot per OutfitCategory name.
 * Outline settings given while no instance exists are stored and applied once SetSkin creates one.
 * Awake must run before SetSkin, because it fills the category names that InitializeBody reads.
 */
using System;
using UnityEngine;

namespace NORLAVEX.Lobby
{
    public class CharacterConstructorController : MonoBehaviour
    {
        [SerializeField]
        private Transform _characterContainer;
        [SerializeField]
        private string _contentPath;

        private NORLAVEX.CharacterConstructor.CharacterConstructor _constructor;
        public NORLAVEX.CharacterConstructor.CharacterConstructor Constructor { get { return _constructor; } }

        /// <summary>
        /// Names of every OutfitCategory enum value, filled in Awake; each name becomes an outfit
        /// slot.
        /// </summary>
        private string[] _outfitCategories;


        /// <summary>
        /// Does nothing until SetSkin has created an instance, so outfit calls made before that are
        /// dropped rather than stored like outline requests.
        /// </summary>
        public void WearOutfit(string slotName, string assetName, int grade = 0)
        {
            if(_constructor != null)
            {
                _constructor.WearOutfit(slotName, assetName, grade);
            }
        }

        public void UnwearOutfit(string slotName)
        {
            if(_constructor != null)
            {
                _constructor.UnwearOutfit(slotName);
            }
        }

        private float _outlineWidth = 1f;
        private Color _outlineColor = Color.yellow;
        /// <summary>
        /// Pending outline request, recorded only while no instance exists; SetSkin applies it and
        /// clears the flag.
        /// </summary>
        private bool _setOutline = false;
        public void EnableOutline(float outlineWidth, Color outlineColor)
        {
            if(_constructor == null)
            {
                _setOutline   = true;
                _outlineWidth = outlineWidth;
                _outlineColor = outlineColor;
                return;
            }

            // Clearing the flag keeps a later SetSkin from applying an older pending width and
            // colour.
            _setOutline = false;
            _constructor.EnableOutline(outlineWidth, outlineColor);
        }

        public void DisableOutline()
        {
            _setOutline = false;
            _constructor.DisableOutline();
        }

        public void SetSkin(string skinAssetName)
        {
            // The new instance inherits the previous one's local rotation; with no previous
            // instance it starts at identity.
            var rotation = Quaternion.identity;

            if(_constructor != null)
            {
                rotation = _constructor.transform.localRotation;

                Destroy(_constructor.gameObject);
                // Nulling the field means that if the load below fails, no instance remains and
                // later forwarding calls are skipped.
                _constructor = null;
            }

            // Resources.Load expects a path relative to a Resources folder without a file
            // extension, so the asset name is passed without one.
            var skinPath = System.IO.Path.Combine(_contentPath, skinAssetName);
            var skinAsset = Resources.Load<NORLAVEX.CharacterConstructor.CharacterConstructor>(skinPath);
            if(skinAsset == null)
            {
                Loging.LogService.Error(this, "character skin not found: " + skinPath);
                return;
            }

            _constructor = Instantiate(skinAsset);

            _constructor.transform.SetParent(_characterContainer);
            _constructor.transform.localScale    = Vector3.one;
            _constructor.transform.localPosition = Vector3.zero;
            _constructor.transform.localRotation = rotation;

            // Runs only after the new instance is parented, scaled, positioned and rotated.
            NORLAVEX.CharacterConstructor.CharacterRotation.Instance.RestoreRotation();

            InitializeBody();

            // Applied last, after body parts and outfit slots are registered on the new instance.
            if (_setOutline)
            {
                _setOutline = false;
                _constructor.EnableOutline(_outlineWidth, _outlineColor);
            }
        }

        private void Awake()
        {
            _outfitCategories = Enum.GetNames(typeof(Design.Model.Enums.OutfitCategory));
        }

        /// <summary>
        /// Registers ten fixed body part names, then adds one outfit slot per category name in enum
        /// order.
        /// </summary>
        private void InitializeBody()
        {
            _constructor.RegisterBodypart("eyes");
            _constructor.RegisterBodypart("foot");
            _constructor.RegisterBodypart("forearm");
            _constructor.RegisterBodypart("hair");
            _constructor.RegisterBodypart("hand");
            _constructor.RegisterBodypart("head");
            _constructor.RegisterBodypart("leg");
            _constructor.RegisterBodypart("pelvis");
            _constructor.RegisterBodypart("shoulder");
            _constructor.RegisterBodypart("torso");

            var categories = _outfitCategories;
            foreach (var c in categories)
            {
                _constructor.AddOutfitSlot(c);
            }
        }
    }
}
