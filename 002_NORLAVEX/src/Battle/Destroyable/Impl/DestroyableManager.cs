/*
 * Maps each registered transform to its destroyable's controller. When a hit transform is found,
 * it fills a HitDamageNotify from the shot data and sends it through the message notifier;
 * otherwise nothing is sent.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Weapon;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Destroyable.Impl
{
    /// <summary>
    /// Keeps destroyables by their root transform and turns a projectile hit into a HitDamageNotify
    /// carrying the shot's data.
    /// </summary>
    public class DestroyableManager : IDestroyableManager
    {
        [Inject]
        private IMessageNotifier _messageNotifier;

        private readonly Dictionary<Transform, IDestroyableController> _destroyables =
            new Dictionary<Transform, IDestroyableController>();

        public void RegisterDestroyable(Transform transform, IDestroyableController destroyableController)
        {
            // Assigning through the indexer means registering the same transform again replaces
            // the earlier controller instead of throwing.
            _destroyables[transform] = destroyableController;
        }

        public void DealDamage(WeaponShootData shootData, int weaponRuntimeId, Transform target, float damageFactor)
        {
            // The null check comes first because a null key would make TryGetValue throw.
            if (target == null || !_destroyables.TryGetValue(target, out var destroyable))
            {
                return;
            }

            var message = _messageNotifier.GetMessage<HitDamageNotify>();
            message.Shooter = shootData.WeaponHolder;
            message.WeaponRuntimeId = weaponRuntimeId;
            // Target is set to the controller found for the transform, not to the transform
            // itself.
            message.Target = destroyable;
            message.EnhancedFactor = shootData.EnhancedFactor;
            message.HitType = shootData.HitType;
            message.DamageFactor = damageFactor;
            _messageNotifier.Send(message);
        }
    }
}
