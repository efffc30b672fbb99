/*
 * Drives the battle tutorial's on-screen aids: messages, animations, pointers, glows, control
 * visibility, doors, the minimap and map markers. It also hands out the SignalBus, ViewFacade,
 * move pointer, tip view and joystick view so that tutorial code can reach them, and declares
 * Prewarm for preparing them.
 */
using System;
using NORLAVEX.Tutorial.Battle.UI.Dialog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using SignalBus = Zenject.SignalBus;
using ViewFacade = NORLAVEX.Core.ZenjectUi.Signals.ViewFacade;
using TutorialMovePointer = NORLAVEX.Tutorial.Battle.UI.TutorialMovePointer;
using TutorialTipView = NORLAVEX.Tutorial.Battle.UI.TutorialTipView;
using ControlView = NORLAVEX.Controls.View.ControlView;
using ShopTutorialInfo = NORLAVEX.Tutorial.UI.ShopTutorialInfo;

namespace NORLAVEX.Tutorial.Battle.UI
{
    public interface ITutorialViewManager
    {
        SignalBus SignalBus { get; }
        ViewFacade ViewFacade { get; }

        TutorialMovePointer TutorialMovePointer { get; }
        TutorialTipView TutorialTipView { get; }
        ControlView JoystickControlView { get; }

        void Prewarm();

        void SetActiveMinimap(bool status);
        void HideSkipButton();
        void ShowTryAgain();
        /// <summary>
        /// messageKey defaults to an empty string and dialogModel to null, so passing a position
        /// alone is a valid call.
        /// </summary>
        void ShowMessage(TutorialDialogPosition positionType, string messageKey = "", TutorialDialogModel dialogModel = null);
        void ShowAnimation(TutorialAnimationType animationType, Transform curTransform=null);
        void OpenDoor(int doorIndex);
        void CloseDoor(int doorIndex);
        /// <summary>
        /// radius defaults to 2, and the pointer is enabled unless the caller passes false.
        /// </summary>
        void ShowItemOnMap(Vector3 position, float radius = 2f, bool enablePointer = true);
        void HideItemPointerOnMap(Action onComplete = null);
        void HideMessage(bool hideAll = true);
        ShopTutorialInfo ShowShopTutorialInfo();
        void AddGlowTo(Image target);
        void RemoveGlow(Image target);
        void AddGlowTo(TextMeshProUGUI target);
        /// <summary>
        /// Takes any number of JoystickControlEnum values as params.
        /// </summary>
        void ShowControls(params JoystickControlEnum[] flags);
        /// <summary>
        /// y defaults to 20, and the created arrow GameObject is returned to the caller.
        /// </summary>
        GameObject AddCharacterArrow(Transform target, float y = 20f);
        Transform CreateTutorialClickPointerAnimation();
        Transform AddGlowOnButton(Transform curTransform, Color color);
    }
}
