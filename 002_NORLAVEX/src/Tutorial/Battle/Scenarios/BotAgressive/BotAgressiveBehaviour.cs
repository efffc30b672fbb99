/*
 * Drives one tutorial bot that chases the local player, or patrols a list of points, and attacks
 * it with sync messages sent through the tutorial client. Each Update picks a destination and
 * delivers any damage that is due. It then either moves toward the destination or, when within
 * attack distance and off cooldown, sends a WeaponShootSync and schedules the matching
 * DealDamageSync. All timing uses Time.realtimeSinceStartup.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Developer;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Network.LiteNet;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Weapon;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class BotAgressiveBehaviour
    {
        private readonly int _botId;
        private readonly TutorialClient _tutorialClient;
        private Vector3 _startPosition;
        private float _attackDistance;
        private float _projectileSpeed;
        private float _timeToDealDamage;
        /// <summary>
        /// This is the first cooldown: _lastShootSyncTime starts at 0, so the first shot waits
        /// until realtimeSinceStartup passes 5 seconds. After each shot the cooldown is redrawn
        /// between MinTime and MaxTime.
        /// </summary>
        private float _timeBetweenShoots = 5.0f;
        private IUnitController _botUnit;

        private float _lastShootSyncTime;
        /// <summary>
        /// Set when a shot is sent and cleared when its DealDamageSync goes out, so each shot
        /// yields at most one damage message.
        /// </summary>
        private bool _dealDamage;

        public IUnitController BotUnit => _botUnit;

        protected float MinTime = 3.0f;
        protected float MaxTime = 4.0f;
        protected int Damage = 10;
        protected IUnitController TargetController;
        protected Vector3 DestinationPosition;
        protected List<Vector3> DestinationList = new List<Vector3>();
        protected bool FollowTarget = true;

        private int _positionIndex;

        public BotAgressiveBehaviour(TutorialClient tutorialClient, int id, Vector3 startPosition)
        {
            _botId = id;
            _tutorialClient = tutorialClient;
            _startPosition = startPosition;

            _projectileSpeed = 2.0f;
            IWeaponController weaponController = _tutorialClient.GetUnitController(id).GetActiveWeapon();
            // Keeps the bot 3 units inside the weapon's maximum range, clamped to at least 1:
            // MaxRange 10 gives 7, while MaxRange 3.5 gives 0.5 and becomes 1.
            _attackDistance = weaponController.WeaponModel.MaxRange - 3.0f;
            if (weaponController.WeaponModel is IRangedWeaponModel rangedWeaponModel)
            {
                _projectileSpeed = rangedWeaponModel.ProjectileSpeed;
            }
            if (_attackDistance <= 1.0f)
            {
                _attackDistance = 1.0f;
            }
            TargetController = tutorialClient.LocalPlayer;
            _botUnit = tutorialClient.GetUnitController(id);
        }

        public void ResetBot()
        {
            _tutorialClient.TeleportPlayer(_botId, _startPosition);
        }

        public void Update(float deltaSyncTime)
        {
            // A bot at zero health neither moves nor shoots, and any damage pending from an
            // earlier shot stays pending.
            if (_botUnit.Model.Health.Value <= 0)
            {
                return;
            }

            if (FollowTarget)
            {
                DestinationPosition = TargetController.View.Transform.position;
            }
            else
            {
                if (Vector3.Distance(DestinationPosition, _botUnit.View.Transform.position) <= 0.2f)
                {
                    // Moves to the next patrol point once within 0.2 units and wraps around: with
                    // 3 points, index 2 goes back to 0. DestinationList must not be empty.
                    _positionIndex = (_positionIndex + 1 >= DestinationList.Count) ? 0 : _positionIndex + 1;
                }
                DestinationPosition = DestinationList[_positionIndex];
            }

            NetworkPlayerStats botStat = _tutorialClient.ServerSimulation.GetPlayerStat(_botId);

            // Damage is sent only after the delay computed at the shot. This check runs before
            // this tick's shoot decision, so damage goes out on a later Update than its shot.
            if (_dealDamage && Time.realtimeSinceStartup - _lastShootSyncTime >= _timeToDealDamage)
            {
                _dealDamage = false;
                IUnitController shooter = _tutorialClient.GetUnitController(_botId);
                DealDamageSync message = _tutorialClient.MessageSyncNotifier.GetMessage<DealDamageSync>();
                message.DamageAmount = Damage;
                message.HealthLeft = (int) (TargetController.Model.Health.Value - Damage);
                message.PlayerId = _botId;
                message.Shooter = shooter;
                message.Target = TargetController;
                message.Time = Time.realtimeSinceStartup;
                message.TargetId = _tutorialClient.GetUnitId(TargetController);
                // The reported health never drops below 1: target health 8 with Damage 10 gives
                // -2, which is sent as 1.
                if (message.HealthLeft <= 1)
                {
                    message.HealthLeft = 1;
                }
                _tutorialClient.MessageSyncNotifier.Send<DealDamageSync>(message);
            }

            float distance = Vector3.Distance(DestinationPosition, botStat.LastPosition);
            if (distance > _attackDistance)
            {
                Move(deltaSyncTime, botStat);
            }
            else
            {
                // Shoots only while the target has more than 1 health and the cooldown has passed.
                // Otherwise the bot keeps moving, even inside attack distance.
                if (TargetController.Model.Health.Value > 1.0f &&
                    Time.realtimeSinceStartup - _lastShootSyncTime > _timeBetweenShoots)
                {
                    _dealDamage = true;
                    _lastShootSyncTime = Time.realtimeSinceStartup;
                    // This is projectile travel time: 6 units at speed 2 delays damage by 3
                    // seconds.
                    _timeToDealDamage = distance / _projectileSpeed;
                    _timeBetweenShoots = Random.Range(MinTime, MaxTime);
                    WeaponShootSync message = _tutorialClient.MessageSyncNotifier.GetMessage<WeaponShootSync>();
                    message.Time = Time.realtimeSinceStartup;
                    message.PlayerId = _botId;
                    message.Target = TargetController;
                    message.ShooterPosition = _botUnit.DestroyableView.Transform.position;
                    _tutorialClient.MessageSyncNotifier.Send<WeaponShootSync>(message);
                }
                else
                {
                    Move(deltaSyncTime, botStat);
                }
            }
        }

        public void SetDestinationPosition(List<Vector3> positions)
        {
            DestinationList.Clear();
            DestinationList.AddRange(positions);
            // Needs a non-empty list. _positionIndex is not reset, and the next patrol Update
            // replaces DestinationPosition with the point at that index.
            DestinationPosition = DestinationList[0];
        }

        private void Move(float deltaSyncTime, NetworkPlayerStats botStat)
        {
            // The stop radius is measured from the view transform, while the direction comes from
            // the server-side LastPosition. Speed is fixed at 2.5.
            if (Vector3.Distance(DestinationPosition, _botUnit.View.Transform.position) > 0.2f)
            {
                Vector3 direction = (DestinationPosition - botStat.LastPosition).normalized;
                _tutorialClient.MovePlayer(botStat.Id, direction, 2.5f, deltaSyncTime);
            }
        }
    }
}
