/*
 * Shows a 3D character in the UI by rendering a dedicated camera into a RenderTexture that a
 * RawImage displays, and forwards outfit and outline requests to the
 * CharacterConstructorController. Pointer events drive interaction: a drag that begins over the
 * rotate area starts the character rotation, and a release that was not part of a drag raises
 * OnClickAction.
 */
using System;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi.Presenters;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.CharacterConstructor;
using NORLAVEX.Lobby;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace NORLAVEX.UI
{
    public class CharacterPresenter : ViewPresenter, IBeginDragHandler, IDragHandler, IEndDragHandler,
        IPointerUpHandler,
        IPointerDownHandler
    {
        public Transform Transform => transform;
        public CharacterRotation CharacterRotation => _characterRotation;
        public CharacterConstructorController CharacterConstructorController => _characterConstructorController;
        public RawImage CharacterImage => _characterImage;
        public event Action OnClickAction;

        public const float HideCharacterTime = 0.01f;
        public const float HideCharacterScale = 0.9f;
        public const float MoveCharacterTime = 0.15f;

        [UsedImplicitly]
        [SerializeField]
        private Camera _characterCamera;

        [UsedImplicitly]
        [SerializeField]
        private CharacterConstructorController _characterConstructorController;

        [UsedImplicitly]
        [SerializeField]
        private CharacterRotation _characterRotation;

        [UsedImplicitly]
        [SerializeField]
        private RawImage _characterImage;

        [UsedImplicitly]
        [SerializeField]
        private GameObject _rotateArea;

        public void Apply(string category, string assetName, int level = 0)
        {
            WearOutfit(category, assetName, level);
        }

        public void UnwearOutfit(string category)
        {
            _characterConstructorController.UnwearOutfit(category);
        }

        public void SetActive(bool status)
        {
            _characterConstructorController.gameObject.SetActive(status);
        }

        public void EnableOutline(float width, Color color)
        {
            _characterConstructorController.EnableOutline(width, color);
        }

        public void DisableOutline()
        {
            _characterConstructorController.DisableOutline();
        }

        public void SetPosition(Transform positionTransform)
        {
            // Copies the target's local position and scale, so they are applied as-is in the
            // image's own parent space; both tweens take MoveCharacterTime, 0.15 seconds.
            _characterImage.transform.DOLocalMove(positionTransform.localPosition, MoveCharacterTime);
            _characterImage.transform.DOScale(positionTransform.localScale, MoveCharacterTime);
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Drags that start elsewhere on this presenter leave the rotation untouched.
            if (eventData.pointerCurrentRaycast.gameObject == _rotateArea)
                _characterRotation.StartRotation();
        }

        /// <summary>
        /// Unity sends begin and end drag events only to an object that handles drag, so this empty
        /// handler is what lets OnBeginDrag run.
        /// </summary>
        public void OnDrag(PointerEventData data)
        {
            
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            
        }

        /// <summary>
        /// Unity sends pointer-up only to an object that handled pointer-down, so this empty
        /// handler is what makes OnPointerUp fire.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // A release after a drag, such as a rotation, is not treated as a click.
            if (!eventData.dragging)
            {
                OnClickAction?.Invoke();
            }
        }


        protected void WearOutfit(string category, string assetName, int grade = 0)
        {
            _characterConstructorController.WearOutfit(category, assetName, grade);
        }

        protected override void OnStart()
        {
            base.OnStart();
            StartRenderFromCamera();
        }

        private void StartRenderFromCamera()
        {
            var targetSize = _characterImage.rectTransform.GetSize();
            // The image size is truncated to whole pixels, e.g. 512.7 by 300.2 becomes 512 by 300,
            // with a 16-bit depth buffer; the texture is made once at start and is not resized
            // later.
            var renderTexture = new RenderTexture((int)targetSize.x, (int)targetSize.y, 16, RenderTextureFormat.ARGB32);
            renderTexture.Create();
            _characterCamera.targetTexture = renderTexture;
            _characterImage.texture = renderTexture;
        }
    }
}
