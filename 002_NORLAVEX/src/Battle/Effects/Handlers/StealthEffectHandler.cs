/*
 * Tracks the stealth effects on one unit and hides the unit when a countdown, started from the
 * newest effect's Time, runs out. Applying an effect while none are held sends a bush-enter
 * notice. Removing the last effect sends a bush-exit notice, makes the unit visible again and
 * disposes the composite disposable. A reset makes the unit visible and restarts the countdown
 * from the first effect's Time, while pause only stops the countdown. Visibility changes send
 * stealth enter or exit notices, give the player's own unit the stealth material, and show or hide
 * any other unit.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Effects.Domain;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Unit;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Battle.Effects.Handlers
{
    public class StealthEffectHandler : EffectHandler<StealthEffect>
    {
        private readonly IMessageNotifier _messageNotifier;
        private readonly Material _stealthMaterial;
        private readonly CompositeDisposable _disposable;
        private readonly List<StealthEffect> _effects;

        private bool _activated;
        private float _activationTime;
        private bool _paused;

        public StealthEffectHandler(IUnitController unitController, IMessageNotifier messageNotifier) : base(unitController)
        {
            _messageNotifier = messageNotifier;
            // Loaded once per handler from Resources, and used only for the player's own unit.
            _stealthMaterial = Resources.Load<Material>("Prefabs/Effects/Materials/StealthMaterial");
            _disposable = new CompositeDisposable();
            _activated = true;
            _effects = new List<StealthEffect>();
        }

        protected override void OnApplyEffect(StealthEffect effect)
        {
            if (_effects.Count == 0)
            {
                var bushEnterNotify = _messageNotifier.GetMessage<BushEnterNotify>();
                bushEnterNotify.UnitController = UnitController;
                _messageNotifier.Send(bushEnterNotify);
            }
            
            if (_effects.Contains(effect))
            {
                return;
            }
            _effects.Add(effect);
            
            // Each newly added effect restarts the countdown from its own Time, even while the
            // unit is already hidden; in that case the unit simply stays hidden when the countdown
            // ends.
            _activationTime = effect.Time;
            _activated = false;
        }

        protected override void OnRemoveEffect(StealthEffect effect)
        {
            // Sends the bush-exit notice only when this call removed the last tracked effect; an
            // untracked effect passed to an empty handler still reaches the reveal below.
            if (_effects.Remove(effect) && _effects.Count == 0)
            {
                var bushExitNotify = _messageNotifier.GetMessage<BushExitNotify>();
                bushExitNotify.UnitController = UnitController;
                _messageNotifier.Send(bushExitNotify);
            }
            
            if (_effects.Count > 0)
            {
                return;
            }
            
            OnChangeVisibility(true);
            _disposable.Dispose();
        }

        protected override void OnPause()
        {
            _paused = true;
        }

        protected override void OnUnpause()
        {
            _paused = false;
        }

        protected override void OnReset()
        {
            if (_effects.Count == 0)
            {
                return;
            }
            
            OnChangeVisibility(true);
            // Restarts from the first effect's Time, whereas applying an effect uses the newest
            // one's Time.
            _activationTime = _effects[0].Time;
            _activated = false;
            _paused = false;
        }

        protected override void OnUpdate(float deltaTime)
        {
            if (_effects.Count == 0)
            {
                return;
            }
            
            // The check comes before the decrement, so with Time 0.5 and 0.25-second frames the
            // remainder goes 0.25, then 0, and the unit hides on the third update.
            if (!_activated && _activationTime <= 0)
            {
                OnChangeVisibility(false);
                _activated = true;
            }
            // A pause holds the countdown, but a countdown that has already reached zero still
            // hides the unit on the next update.
            if (!_paused)
            {
                _activationTime -= deltaTime;
            }
        }

        private void OnChangeVisibility(bool visible)
        {
            // Returning early on an unchanged state keeps the stealth enter and exit notices from
            // repeating.
            if (UnitController.Model.Visible == visible)
            {
                return;
            }

            if (visible)
            {
                var stealthExitNotify = _messageNotifier.GetMessage<StealthExitNotify>();
                stealthExitNotify.UnitController = UnitController;
                _messageNotifier.Send(stealthExitNotify);
            }
            else
            {
                var stealthEnterNotify = _messageNotifier.GetMessage<StealthEnterNotify>();
                stealthEnterNotify.UnitController = UnitController;
                _messageNotifier.Send(stealthEnterNotify);
            }
            
            UnitController.Model.Visible = visible;
            // The player's unit gets the stealth material when hiding and ResetRenderer(false)
            // when revealed, while any other unit's view is shown or hidden through SetVisibility.
            if (UnitController.Model.IsPlayer)
            {
                if (visible)
                {
                    UnitController.View.ResetRenderer(false);
                }
                else
                {
                    UnitController.View.SetMaterial(_stealthMaterial);
                }
            }
            else
            {
                UnitController.View.SetVisibility(visible);
            }
        }
    }
}
