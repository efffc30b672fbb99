/*
 * Marks a spot on the map with a circle of a given radius and, optionally, an animated arrow made
 * of five images. BindComponents makes all five images transparent. Show sets the circle radius.
 * When the arrow is enabled, Show also plays its animation and fades each image in after a
 * one-second delay. Hide fades the circle and images out, again after one second. It invokes the
 * caller's callback when the first listed image's fade finishes.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Tutorial.UI;
using UnityEngine;
using UnityEngine.UI;

namespace NORLAVEX.Tutorial.Battle.UI
{
    public class TutorialMapIndexPointer : ViewPresenter
    {
        private const string IndicateAnimation = "Arrow_animation";
        private Animator _animator;

        private List<Image> _pointerImgs;
        private MapPointerCircle _circle;

        private bool _enablePointer;

        public override void BindComponents()
        {
            BindComponent("TutorialCursor", out _animator);
            BindComponent("CircleContainer/Circle", out _circle);
            // The circle's fade lasts half a second.
            _circle.FadeTime = 0.5f;
            Image transparentElement1 = null;
            Image transparentElement2 = null;
            Image blackElement1       = null;
            Image blackElement2       = null;
            Image blackElement3       = null;
            BindComponent("TutorialCursor/Container/element1", out transparentElement1);
            BindComponent("TutorialCursor/Container/element2", out transparentElement2);
            BindComponent("TutorialCursor/Container/element3", out blackElement1);
            BindComponent("TutorialCursor/Container/element4", out blackElement2);
            BindComponent("TutorialCursor/Container/element5", out blackElement3);
            // The list runs from element5 down to element1, so Hide's callback hangs on element5's
            // fade.
            _pointerImgs = new List<Image>() { blackElement3, blackElement2 , blackElement1, transparentElement2, transparentElement1 };
            foreach (var t in _pointerImgs)
            {
                // White with zero alpha: the images start invisible and DOFade only has to change
                // the alpha.
                t.color = new Color(1, 1, 1, 0);
            }

            _enablePointer = true;
        }
        
        public void ShowWithOffset(float circleRadius, bool enablePointer)
        {
            _enablePointer = enablePointer;
            Show(circleRadius);
        }

        private void Show(float cirlceRadius)
        {
            _circle.Radius = cirlceRadius;
            _circle.ShowCircle();

            if (_enablePointer)
            {
                
                _animator.enabled = true;
                _animator.Play(IndicateAnimation);
                for (int i = 0; i < _pointerImgs.Count; i++)
                {
                    // Kills any fade still running from an earlier Show or Hide, so two tweens
                    // don't fight over the same alpha.
                    _pointerImgs[i].DOKill();
                    // Each image waits one second, then fades to opaque over ShowMapIndexDuration.
                    _pointerImgs[i].DOFade(1, TutorialViewManager.ShowMapIndexDuration).SetDelay(1f);
                }
            }
        }
        
        public void Hide(Action onComplete = null)
        {
            _enablePointer = true;
            _circle.HideCircle();
            // Disabling the animator freezes the arrow in its current pose while it fades out.
            _animator.enabled = false;
            for (int i = 0; i < _pointerImgs.Count; i++)
            {
                _pointerImgs[i].DOKill();
                // Only one tween carries the callback, so onComplete runs once. All fades share
                // the same delay and duration, so they end together. A later Show or Hide that
                // kills this tween before it ends also stops the callback from running.
                if (i == 0)
                {
                    _pointerImgs[i].DOFade(0, TutorialViewManager.HideMapIndexDuration).OnComplete(() =>
                    {
                        onComplete?.Invoke();
                    }).SetDelay(1f);
                }
                else
                {
                    _pointerImgs[i].DOFade(0, TutorialViewManager.HideMapIndexDuration).SetDelay(1f);
                }
                
            }
        }
    }
}
