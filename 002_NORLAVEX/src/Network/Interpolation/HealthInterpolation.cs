using System;
using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Network.Interpolation.Messages;
using Torderia.Messaging.Protocol.Dto.Enums;
using Zenject;

namespace NORLAVEX.Network.Interpolation
{
    /// <summary>
    /// Shows the server's health of each destroyable: the health a hit of the local player left
    /// and the health of any other change go onto the target's model (so its health bar follows
    /// and a target at zero dies), and every hit is told to its target for its damage numbers (the
    /// safe zone's as the zone's).
    /// </summary>
    public class HealthInterpolation : IInitializable, IDisposable
    {
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;

        public void Initialize()
        {
            _messageSubscriber.Subscribe<UpdateHealthInterpolation>(OnUpdateHealthInterpolation);
            _messageSubscriber.Subscribe<UpdateHealthSync>(OnUpdateHealth);
            _messageSubscriber.Subscribe<DealDamageSync>(OnDealDamage);
        }

        public void Dispose()
        {
            _messageSubscriber.Unsubscribe<UpdateHealthInterpolation>(OnUpdateHealthInterpolation);
            _messageSubscriber.Unsubscribe<UpdateHealthSync>(OnUpdateHealth);
            _messageSubscriber.Unsubscribe<DealDamageSync>(OnDealDamage);
        }

        private void OnUpdateHealthInterpolation(UpdateHealthInterpolation message)
        {
            message.Target?.DestroyableModel.ChangeHealth(message.Health);
        }

        private void OnUpdateHealth(UpdateHealthSync message)
        {
            message.Target?.DestroyableModel.ChangeHealth(message.Health);
        }

        private void OnDealDamage(DealDamageSync message)
        {
            if (message.ImpactType == ImpactType.DangerZone)
            {
                message.Target?.DestroyableModel.NotifyDangerZoneDamageTaken(message.DamageAmount);
                return;
            }

            message.Target?.DestroyableModel.NotifyDamageTaken(message.Shooter, message.DamageAmount, message.EnhancedFactor, message.HitType);
        }
    }
}
