/*
 * Plays one notify animation per bet placed on a given player, queuing extras so they play one
 * after another. Bet count events for other targets are ignored, and the difference between the
 * new and previous count is added to the queue. Start hashes the state and trigger names and
 * subscribes, OnDestroy unsubscribes, and Init must set the player id.
 */
using JetBrains.Annotations;
using NORLAVEX.Battle.Betting;
using Zenject;
using UnityEngine;

namespace NORLAVEX.UI.Game
{
    public class PlayerBetNotification : MonoBehaviour
    {
        private const string IdleStateFullPath = "Base Layer.Idle";
        private const string NotifyTriggerName = "Notify";

        [Inject]
        private readonly IBettingManager _bettingManager;

        [SerializeField]
        private Animator _animator;

        private bool _notifying;
        private int _idleStateHash;
        private int _notifyTriggerHash;
        private int _playerId = -1;
        private int _queuedNotifications;

        public void Init(int playerId)
        {
            _playerId = playerId;
        }

        private void Start()
        {
            _idleStateHash = Animator.StringToHash(IdleStateFullPath);
            _notifyTriggerHash = Animator.StringToHash(NotifyTriggerName);

            _bettingManager.BetCountUpdated += OnBetCountUpdated;
        }

        private void OnDestroy()
        {
            _bettingManager.BetCountUpdated -= OnBetCountUpdated;
        }

        private void Update()
        {
            if (!_notifying)
            {
                return;
            }

            var currentStateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            // The next animation waits until the trigger has been consumed, the base layer is back
            // in Idle and no transition is running. Otherwise a new trigger could fire before the
            // previous notify has finished.
            if (_animator.GetBool(_notifyTriggerHash) ||
                currentStateInfo.fullPathHash != _idleStateHash ||
                _animator.IsInTransition(0))
            {
                return;
            }

            _notifying = false;
            ShowNextNotification();
        }

        private void OnBetCountUpdated(int targetId, int betCount, int prevBetCount)
        {
            if (targetId != _playerId)
            {
                return;
            }

            EnqueueNotifications(betCount - prevBetCount);
        }

        private void EnqueueNotifications(int count)
        {
            _queuedNotifications += count;
            ShowNextNotification();
        }

        private void ShowNextNotification()
        {
            if (_notifying)
            {
                return;
            }

            if (_queuedNotifications <= 0)
            {
                return;
            }

            // For example, a count going from 2 to 5 queues 3: one plays now and two wait for
            // Update.
            _queuedNotifications--;
            
            _notifying = true;
            _animator.SetTrigger(_notifyTriggerHash);
        }
    }
}
