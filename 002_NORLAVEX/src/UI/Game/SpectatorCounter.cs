/*
 * Shows how many spectators are watching one player and fades the counter in or out as that number
 * changes. Init is expected before Start. Start builds a reusable fade tween, snaps it to
 * transparent, and subscribes to spectate and battle-finished messages, which OnDestroy removes
 * again. Each spectate update looks up this player's entry, and the count drives both the label
 * and the direction of the fade.
 */
using DG.Tweening;
using Loging;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using TMPro;
using UnityEngine;
using Zenject;

namespace NORLAVEX.UI.Game
{
    public class SpectatorCounter : MonoBehaviour, ISpectatorCounter
    {
        #region Fields

        /// <summary>
        /// -1 means Init has not run yet, and Start checks for any negative id.
        /// </summary>
        private int _playerId = -1;

        [Inject] private readonly IMessageSubscriber _messageSubscriber;

        [SerializeField] private GameObject _content;

        [SerializeField] private TMP_Text _countText;
        [SerializeField] private CanvasGroup _canvasGroup;

        private bool _isPlayer;
        private int _count;
        private Tweener _tweener;

        #endregion

        #region ISpectatorCounter members

        public Transform Transform => transform;

        /// <summary>
        /// Content is visible only for the local player until OnBattleFinished shows it regardless
        /// of this flag.
        /// </summary>
        public void Init(int playerId, bool isPlayer)
        {
            _playerId = playerId;
            _isPlayer = isPlayer;
            _content.SetActive(_isPlayer);
        }

        #endregion

        #region MonoBehaviour members

        private void Start()
        {
            if (_playerId < 0)
            {
                LogService.Warning(this, "spectator counter not initialized");
                _content.SetActive(false);
            }

            // SetAutoKill(false) keeps the tween alive so it can be replayed in either direction.
            // Complete snaps the alpha to 0, so the counter starts hidden.
            _tweener = _canvasGroup.DOFade(0, .5f).SetAutoKill(false);
            _tweener.Complete();

            _messageSubscriber.Subscribe<SpectateUpdateSync>(OnSpectateUpdateSync);
            _messageSubscriber.Subscribe<BattleFinishedSync>(OnBattleFinished);
        }


        private void OnDestroy()
        {
            _tweener.Kill(false);

            _messageSubscriber.Unsubscribe<SpectateUpdateSync>(OnSpectateUpdateSync);
            _messageSubscriber.Unsubscribe<BattleFinishedSync>(OnBattleFinished);
        }

        #endregion

        #region Message handlers

        private void OnSpectateUpdateSync(SpectateUpdateSync spectateUpdateSync)
        {
            // A player id missing from the map leaves count at 0, which fades the counter out.
            spectateUpdateSync.Spectators.TryGetValue(_playerId, out var count);
            UpdateCount(count);
        }

        private void UpdateCount(int count)
        {
            // Repeated values are skipped so the tween is not restarted. Because _count starts at
            // 0, a first update of 0 does nothing.
            if (_count == count) return;

            _count = count;
            _countText.text = count.ToString();

            // Playing the fade-to-0 tween backwards returns the alpha to its value when Start
            // created the tween. For example, a count of 3 fades the counter in and a count of 0
            // fades it out.
            if (_count > 0)
                _tweener.PlayBackwards();
            else
                _tweener.PlayForward();
        }

        private void OnBattleFinished(BattleFinishedSync battleFinishedSync)
        {
            _content.SetActive(true);
        }

        #endregion
    }
}
