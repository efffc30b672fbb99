using System;
using System.Collections.Generic;
using DG.Tweening;
using JetBrains.Annotations;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Controls.View;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Factory;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Tutorial.Battle.Popups;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using NORLAVEX.Tutorial.Signals;
using NORLAVEX.Tutorial.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

namespace NORLAVEX.Tutorial.Battle.UI
{
    /// <summary>
    /// The tutorial's helpers on screen in the current scene: a click pointer over a transform or
    /// a battle control, dialogs at nine screen anchors, the map pointer on the minimap, the move
    /// pointer on the ground, glows, arrows, the shop info panel and the skip button. Each view is
    /// made from its prefab on first use; screen views go on the tutorial layer.
    /// </summary>
    public class TutorialViewManager : ITutorialViewManager
    {
        /// <summary>
        /// Seconds a control takes to scale in when ShowControls reveals it; the click pointer's
        /// frame waits as long before it appears.
        /// </summary>
        public const float ShowControlDuration = 0.3f;
        public const float ShowMapIndexDuration = 0.5f;
        public const float HideMapIndexDuration = 0.5f;

        private const string GlowPath = "Tutorial/Glow";
        private const string CharacterArrowPath = "Tutorial/CharacterArrow";
        private const string SkipButtonPath = "Tutorial/SkipButton";
        /// <summary>
        /// Scene path of door i: "TutorialLogic/Doors/Door_i". An open door is deactivated.
        /// </summary>
        private const string DoorPath = "TutorialLogic/Doors/Door_";

        [Inject, UsedImplicitly] private SignalBus _signalBus;
        [Inject, UsedImplicitly] private ViewFacade _viewFacade;
        [Inject, UsedImplicitly] private ViewManager _viewManager;
        [Inject, UsedImplicitly] private ViewFactory _viewFactory;
        [Inject, UsedImplicitly] private DiContainer _container;

        private readonly Dictionary<TutorialDialogPosition, TutorialTipView> _tipViews = new Dictionary<TutorialDialogPosition, TutorialTipView>();
        /// <summary>
        /// Keys of the dialogs on screen, in the order they were shown.
        /// </summary>
        private readonly List<KeyValuePair<TutorialDialogPosition, string>> _shownMessages = new List<KeyValuePair<TutorialDialogPosition, string>>();
        private readonly Dictionary<Graphic, GameObject> _glows = new Dictionary<Graphic, GameObject>();
        private readonly Dictionary<int, GameObject> _doors = new Dictionary<int, GameObject>();

        private TutorialMovePointer _movePointer;
        private TutorialClickPointer _clickPointer;
        private TutorialMapIndexPointer _mapPointer;
        private TutorialTipView _lastTipView;
        private ControlView _controlView;
        private MinimapView _minimapView;
        private Button _skipButton;

        public SignalBus SignalBus => _signalBus;
        public ViewFacade ViewFacade => _viewFacade;

        public TutorialMovePointer TutorialMovePointer => _movePointer != null ? _movePointer : (_movePointer = _viewFactory.CreateView<TutorialMovePointer>());

        /// <summary>
        /// The dialog view of the last message shown; null before any.
        /// </summary>
        public TutorialTipView TutorialTipView => _lastTipView;

        public ControlView JoystickControlView => _controlView != null ? _controlView : (_controlView = Object.FindObjectOfType<ControlView>());

        private ViewLayer TutorialLayer => _viewManager.GetLayerById(ViewLayers.TutorialLayer);

        /// <summary>
        /// Kept after the first lookup, so a hidden minimap can be shown again.
        /// </summary>
        private MinimapView MinimapView => _minimapView != null ? _minimapView : (_minimapView = Object.FindObjectOfType<MinimapView>());

        private TutorialClickPointer ClickPointer
        {
            get
            {
                if (_clickPointer == null)
                {
                    _clickPointer = CreateOnLayer<TutorialClickPointer>();
                    _clickPointer.OnTutorialLayer = true;
                }

                return _clickPointer;
            }
        }

        public void Prewarm()
        {
            _ = TutorialMovePointer;
            _ = ClickPointer;
            GetMapPointer();

            if (_skipButton == null)
            {
                _skipButton = _container.InstantiatePrefabResourceForComponent<Button>(SkipButtonPath, TutorialLayer.transform);
                _skipButton.onClick.AddListener(() => _signalBus.Fire(new SkipBattleTutorialSignal()));
            }
        }

        public void SetActiveMinimap(bool status)
        {
            MinimapView.gameObject.SetActive(status);
        }

        public void HideSkipButton()
        {
            if (_skipButton != null)
            {
                _skipButton.gameObject.SetActive(false);
            }
        }

        public void ShowTryAgain()
        {
            _viewFacade.OpenPopup<TutorialTryAgainPopup>();
        }

        /// <summary>
        /// One dialog per anchor: a new message at a busy anchor replaces the one there. The model
        /// gives the offset from the anchor and the size; without it the view keeps its own size.
        /// </summary>
        public void ShowMessage(TutorialDialogPosition positionType, string messageKey = "", TutorialDialogModel dialogModel = null)
        {
            HideMessageAt(positionType);

            var view = GetTipView(positionType);
            var rectTransform = (RectTransform) view.transform;
            // Anchors in reading order: columns left to right, rows top to bottom.
            var anchor = new Vector2((int) positionType % 3 * 0.5f, 1f - (int) positionType / 3 * 0.5f);
            rectTransform.anchorMin = anchor;
            rectTransform.anchorMax = anchor;
            rectTransform.pivot = anchor;
            rectTransform.anchoredPosition = dialogModel != null ? (Vector2) dialogModel.Position : Vector2.zero;
            if (dialogModel != null)
            {
                rectTransform.sizeDelta = dialogModel.Size;
            }

            view.SetText(messageKey);
            view.Show();
            _lastTipView = view;
            _shownMessages.Add(new KeyValuePair<TutorialDialogPosition, string>(positionType, messageKey));
            _signalBus.Fire(new ShowDialogSignal { Key = messageKey });
        }

        /// <summary>
        /// None hides the pointer. Without a transform the pointer goes to the battle control the
        /// type names, or to the middle of the screen when it names none.
        /// </summary>
        public void ShowAnimation(TutorialAnimationType animationType, Transform curTransform = null)
        {
            if (animationType == TutorialAnimationType.None)
            {
                if (_clickPointer != null)
                {
                    _clickPointer.Deactivate();
                }

                return;
            }

            var target = curTransform != null ? curTransform : GetAnimationTarget(animationType);
            var pointer = ClickPointer;
            pointer.transform.position = target != null ? target.position : TutorialLayer.transform.position;

            switch (animationType)
            {
                case TutorialAnimationType.MoveJoystick:
                    pointer.SwipeAnimation(true);
                    break;
                case TutorialAnimationType.FirstWeaponEnhancedShoot:
                case TutorialAnimationType.SecondWeaponEnhancedShoot:
                case TutorialAnimationType.AxeHit:
                case TutorialAnimationType.Hit:
                    pointer.SwipeAnimation(false);
                    break;
                default:
                    pointer.OneTap(false);
                    break;
            }

            pointer.Activate();
        }

        public void OpenDoor(int doorIndex)
        {
            GetDoor(doorIndex).SetActive(false);
        }

        public void CloseDoor(int doorIndex)
        {
            GetDoor(doorIndex).SetActive(true);
        }

        /// <summary>
        /// Puts the map pointer on the minimap at the position's ground coordinates (the map is in
        /// world metres) with a circle of the given radius.
        /// </summary>
        public void ShowItemOnMap(Vector3 position, float radius = 2f, bool enablePointer = true)
        {
            var mapPointer = GetMapPointer();
            mapPointer.transform.SetParent(MinimapView.MapTransform, true);
            mapPointer.transform.localPosition = new Vector2(position.x, position.z);
            mapPointer.ShowWithOffset(radius, enablePointer);
        }

        /// <summary>
        /// With no map pointer made yet there is nothing to hide, so onComplete runs at once.
        /// </summary>
        public void HideItemPointerOnMap(Action onComplete = null)
        {
            if (_mapPointer == null)
            {
                onComplete?.Invoke();
                return;
            }

            _mapPointer.Hide(onComplete);
        }

        /// <summary>
        /// hideAll false hides only the message shown last.
        /// </summary>
        public void HideMessage(bool hideAll = true)
        {
            if (_shownMessages.Count == 0)
            {
                return;
            }

            if (!hideAll)
            {
                HideMessageAt(_shownMessages[_shownMessages.Count - 1].Key);
                return;
            }

            while (_shownMessages.Count > 0)
            {
                HideMessageAt(_shownMessages[0].Key);
            }
        }

        /// <summary>
        /// The panel starts hidden; the caller shows it.
        /// </summary>
        public ShopTutorialInfo ShowShopTutorialInfo()
        {
            var info = CreateOnLayer<ShopTutorialInfo>();
            info.gameObject.SetActive(false);
            return info;
        }

        public void AddGlowTo(Image target)
        {
            AddGlow(target);
        }

        public void RemoveGlow(Image target)
        {
            GameObject glow;
            if (_glows.TryGetValue(target, out glow))
            {
                _glows.Remove(target);
                Object.Destroy(glow);
            }
        }

        public void AddGlowTo(TextMeshProUGUI target)
        {
            AddGlow(target);
        }

        /// <summary>
        /// Shows only the listed controls; a control that was hidden scales in over
        /// ShowControlDuration.
        /// </summary>
        public void ShowControls(params JoystickControlEnum[] flags)
        {
            foreach (JoystickControlEnum control in Enum.GetValues(typeof(JoystickControlEnum)))
            {
                var controlTransform = GetControl(control);
                if (controlTransform == null)
                {
                    continue;
                }

                var controlObject = controlTransform.gameObject;
                if (Array.IndexOf(flags, control) < 0)
                {
                    controlObject.SetActive(false);
                }
                else if (!controlObject.activeSelf)
                {
                    controlObject.SetActive(true);
                    controlObject.transform.localScale = Vector3.zero;
                    controlObject.transform.DOScale(Vector3.one, ShowControlDuration);
                }
            }
        }

        /// <summary>
        /// The arrow is made under the target, y units above it.
        /// </summary>
        public GameObject AddCharacterArrow(Transform target, float y = 20f)
        {
            var arrow = _container.InstantiatePrefabResourceForComponent<Transform>(CharacterArrowPath, target);
            arrow.localPosition = new Vector3(0f, y, 0f);
            return arrow.gameObject;
        }

        /// <summary>
        /// A separate pointer playing the tap with the hand only; the caller places it.
        /// </summary>
        public Transform CreateTutorialClickPointerAnimation()
        {
            var pointer = _viewFactory.CreateView<TutorialClickPointer>();
            pointer.OneTap(false);
            pointer.Activate(true, false);
            return pointer.transform;
        }

        /// <summary>
        /// The glow is made beside the button, at its place and size, so the caller can move it
        /// under another parent.
        /// </summary>
        public Transform AddGlowOnButton(Transform curTransform, Color color)
        {
            var glow = _container.InstantiatePrefabResourceForComponent<Image>(GlowPath, curTransform.parent);
            glow.color = color;
            glow.transform.localPosition = curTransform.localPosition;
            var buttonRect = curTransform as RectTransform;
            if (buttonRect != null)
            {
                glow.rectTransform.sizeDelta = buttonRect.sizeDelta;
            }

            return glow.transform;
        }

        private T CreateOnLayer<T>() where T : ViewPresenter
        {
            var view = _viewFactory.CreateView<T>();
            TutorialLayer.AddChild(view.gameObject);
            return view;
        }

        private TutorialMapIndexPointer GetMapPointer()
        {
            return _mapPointer != null ? _mapPointer : (_mapPointer = _viewFactory.CreateView<TutorialMapIndexPointer>());
        }

        private TutorialTipView GetTipView(TutorialDialogPosition position)
        {
            TutorialTipView view;
            if (!_tipViews.TryGetValue(position, out view) || view == null)
            {
                view = CreateOnLayer<TutorialTipView>();
                // Made hidden, so its first Show starts the pulse.
                view.gameObject.SetActive(false);
                _tipViews[position] = view;
            }

            return view;
        }

        private void HideMessageAt(TutorialDialogPosition position)
        {
            var index = _shownMessages.FindIndex(message => message.Key == position);
            if (index < 0)
            {
                return;
            }

            var key = _shownMessages[index].Value;
            _shownMessages.RemoveAt(index);
            _tipViews[position].Hide();
            _signalBus.Fire(new HideDialogSignal { Key = key });
        }

        /// <summary>
        /// Adds the glow once; a graphic that already glows is left as it is.
        /// </summary>
        private void AddGlow(Graphic target)
        {
            if (_glows.ContainsKey(target))
            {
                return;
            }

            var glow = _container.InstantiatePrefabResourceForComponent<Image>(GlowPath, target.transform);
            glow.rectTransform.sizeDelta = target.rectTransform.sizeDelta;
            _glows.Add(target, glow.gameObject);
        }

        private GameObject GetDoor(int doorIndex)
        {
            GameObject door;
            if (!_doors.TryGetValue(doorIndex, out door))
            {
                door = GameObject.Find(DoorPath + doorIndex);
                _doors.Add(doorIndex, door);
            }

            return door;
        }

        private Transform GetAnimationTarget(TutorialAnimationType animationType)
        {
            switch (animationType)
            {
                case TutorialAnimationType.MoveJoystick:
                    return GetControl(JoystickControlEnum.Joystick);
                case TutorialAnimationType.FirstWeaponAttack:
                case TutorialAnimationType.SecondWeaponAttack:
                case TutorialAnimationType.FirstWeaponEnhancedShoot:
                case TutorialAnimationType.SecondWeaponEnhancedShoot:
                case TutorialAnimationType.AxeHit:
                case TutorialAnimationType.Hit:
                    return GetControl(JoystickControlEnum.FireButton);
                case TutorialAnimationType.FirstWeaponSelect:
                case TutorialAnimationType.AxeFirst:
                    return GetControl(JoystickControlEnum.FirstWeaponSlot);
                case TutorialAnimationType.SecondWeaponSelect:
                case TutorialAnimationType.AxeSecond:
                    return GetControl(JoystickControlEnum.SecondWeaponSlot);
                case TutorialAnimationType.FirstWeaponReload:
                case TutorialAnimationType.SecondWeaponReload:
                    return GetControl(JoystickControlEnum.Reload);
                case TutorialAnimationType.KitButton:
                    return GetControl(JoystickControlEnum.SteamKit);
                case TutorialAnimationType.MedKitButton:
                    return GetControl(JoystickControlEnum.MedicalKit);
                case TutorialAnimationType.Minimap:
                    return MinimapView != null ? MinimapView.TouchButton.transform : null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The on-screen control a flag names: the object of that name under the control view.
        /// Null outside a battle, where there are no controls.
        /// </summary>
        private Transform GetControl(JoystickControlEnum control)
        {
            var view = JoystickControlView;
            return view == null ? null : FindByName(view.transform, control.ToString());
        }

        private static Transform FindByName(Transform parent, string name)
        {
            for (var i = 0; i < parent.childCount; i++)
            {
                var child = parent.GetChild(i);
                var found = child.name == name ? child : FindByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
