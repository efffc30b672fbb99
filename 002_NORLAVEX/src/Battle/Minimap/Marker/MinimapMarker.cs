/*
 * Pooled minimap icon for a scene object or a team member. InitModel picks a sprite from the
 * object's pickup type and model, and InitPlayerMarker picks one from a team colour. Both first
 * stop any running hide animation and restore scale and active state, so a reused instance starts
 * visible at full size. Deactivate shrinks the image to zero; once the tween ends, it hides the
 * object and returns it to the pool.
 */
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Battle.SceneObjects;
using NORLAVEX.Battle.SceneObjects.Domain;
using NORLAVEX.Pool;
using NORLAVEX.Squad.Model;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace NORLAVEX.Battle.Minimap.Marker
{
    public class MinimapMarker : MonoBehaviour, IMinimapMarker
    {
        /// <summary>
        /// Pool that OnHide returns this marker to; Zenject injects it.
        /// </summary>
        [Inject] [UsedImplicitly] private readonly MinimapMarkerPool _minimapMarkerPool;

        [UsedImplicitly] [SerializeField] private Image _image;

        [UsedImplicitly] [SerializeField] private Sprite _ammoSprite;
        [UsedImplicitly] [SerializeField] private Sprite _weaponSprite;
        [UsedImplicitly] [SerializeField] private Sprite _medKitSprite;
        [UsedImplicitly] [SerializeField] private Sprite _armorSprite;
        [UsedImplicitly] [SerializeField] private Sprite _backpackSprite;
        [UsedImplicitly] [SerializeField] private Sprite _materialSprite;
        [UsedImplicitly] [SerializeField] private Sprite _boxSprite;

        [UsedImplicitly] [SerializeField] private Sprite _playerSprite;

        [UsedImplicitly] [SerializeField] private RectTransform _transform;
        [UsedImplicitly] [SerializeField] private Sprite _blueMarker;
        [UsedImplicitly] [SerializeField] private Sprite _magentaMarker;
        [UsedImplicitly] [SerializeField] private Sprite _redMarker;


        public SceneObjectContainer SceneObjectContainer { get; private set; }
        public ISceneObjectModel SceneObjectModel { get; private set; }

        /// <summary>
        /// Set while the shrink tween runs, so a second Deactivate neither starts another tween nor
        /// despawns the marker twice.
        /// </summary>
        private bool _isDeactivating;

        public void InitModel(SceneObjectContainer container)
        {
            // Killing the image's tweens first stops any in-flight shrink, so its OnComplete
            // cannot despawn a marker that is being reused.
            _image.transform.DOKill();
            _isDeactivating = false;
            _image.transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            SceneObjectContainer = container;
            SceneObjectModel = container.Model;

            // The pickup type chooses the sprite. Ammo and the default branch first check for a
            // BoxModel and show the box sprite for it.
            switch (SceneObjectModel.RuntimeType)
            {
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Ammo:
                    switch (SceneObjectModel)
                    {
                        case BoxModel _:
                            _image.sprite = _boxSprite;
                            break;
                        default:
                            _image.sprite = _ammoSprite;
                            break;
                    }

                    break;
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Armor:
                    _image.sprite = _armorSprite;
                    break;
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Backpack:
                    _image.sprite = _backpackSprite;
                    break;
                // Bag shares the backpack sprite.
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Bag:
                    _image.sprite = _backpackSprite;
                    break;
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Medkit:
                    _image.sprite = _medKitSprite;
                    break;
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Material:
                    _image.sprite = _materialSprite;
                    break;
                case Torderia.Messaging.Protocol.Dto.Enums.PickupType.Weapon:
                    _image.sprite = _weaponSprite;
                    break;
                default:
                    switch (SceneObjectModel)
                    {
                        case BoxModel _:
                            _image.sprite = _boxSprite;
                            break;
                        default:
                            // Any other model that is not a box falls back to the material sprite.
                            _image.sprite = _materialSprite;
                            break;
                    }

                    break;
            }

            // Resizes the image to the chosen sprite's own size, so each icon keeps its sprite's
            // pixel dimensions.
            _image.SetNativeSize();
        }

        public void InitPlayerMarker(TeamMemberColor color)
        {
            _image.transform.DOKill();
            _isDeactivating = false;
            _image.transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            // A colour outside these three keeps the sprite left from this pooled marker's
            // previous use.
            switch (color)
            {
                case TeamMemberColor.Blue:
                    _image.sprite = _blueMarker;
                    break;
                case TeamMemberColor.Magenta:
                    _image.sprite = _magentaMarker;
                    break;
                case TeamMemberColor.Red:
                    _image.sprite = _redMarker;
                    break;
            }

            _image.SetNativeSize();
        }

        public void Deactivate()
        {
            if (_isDeactivating)
            {
                return;
            }

            _isDeactivating = true;
            // Shrinks to zero over 0.3 seconds before OnHide deactivates and despawns the marker.
            _image.transform.DOScale(0, 0.3f).OnComplete(OnHide);
        }

        private void OnHide()
        {
            _image.transform.DOKill();
            gameObject.SetActive(false);
            // Clearing the flag after the despawn leaves the returned marker ready for its next
            // Deactivate.
            _minimapMarkerPool.Despawn(this);
            _isDeactivating = false;
        }

        private void OnDestroy()
        {
        }
    }
}
