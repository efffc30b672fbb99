using JetBrains.Annotations;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using NORLAVEX.Battle.Messages.Domain.Sync;
using NORLAVEX.Battle.Minimap;
using NORLAVEX.Battle.Squad.UI.Minimap;
using NORLAVEX.Core.Extensions;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Factory;
using NORLAVEX.Lobby.Room;
using NORLAVEX.Pool;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Battle.Screens
{
    /// <summary>
    /// The squad's guide, placed by the UI factory under the squad panel: a tap on its map of the
    /// battle (the map the room screen shows) asks the server to guide the team to that point, and
    /// the point the team is guided to shows on the minimap as a flag, with a pointer on the
    /// minimap's edge telling its distance from the local player.
    /// </summary>
    public class TeamGuidePresenter : MonoBehaviour
    {
        [Inject, UsedImplicitly] private readonly IMessageNotifier _messageNotifier;
        [Inject, UsedImplicitly] private readonly IMessageSubscriber _messageSubscriber;
        [Inject, UsedImplicitly] private readonly IBattleManager _battleManager;
        [Inject, UsedImplicitly] private readonly IRoomModel _roomModel;
        [Inject, UsedImplicitly] private readonly MapsFactory _mapsFactory;
        [Inject, UsedImplicitly] private readonly ViewManager _viewManager;
        [Inject, UsedImplicitly] private readonly IMinimapController _minimapController;
        [Inject, UsedImplicitly] private readonly GuideTeamMinimapPointersPool _pointersPool;
        [Inject, UsedImplicitly] private readonly GuideTeamFlagMinimapPointersPool _flagsPool;

        private GuideTeamMinimapPointer _pointer;
        private GuideTeamFlagMinimapPointer _flag;

        private MapView _map;
        private Texture2D _maskTexture;
        private Vector2? _guidePoint;

        private void Start()
        {
            _map = _mapsFactory.CreateMap(_roomModel.Map.Value.AssetName);
            _map.transform.SetParent(transform, false);
            _maskTexture = _map.Mask.sprite.texture;
            _messageSubscriber.Subscribe<GuideTeamSync>(OnGuideTeam);
        }

        private void OnDestroy()
        {
            _messageSubscriber.Unsubscribe<GuideTeamSync>(OnGuideTeam);
        }

        private void Update()
        {
            Vector2 point;
            if (Input.GetMouseButtonDown(0)
                && MapPositionConverter.ConvertScreenPointToMapPoint(_map, _maskTexture, _viewManager.GuiCamera, Input.mousePosition, out point))
            {
                var message = _messageNotifier.GetMessage<GuideTeamNotify>();
                message.Position = point;
                _messageNotifier.Send(message);
            }

            var player = _battleManager.PlayerUnitController;
            if (_guidePoint == null || player == null)
            {
                return;
            }

            // The pointer turns from the player toward the point, counter-clockwise from world +x.
            var toPoint = _guidePoint.Value - player.View.Transform.position.VectorXZ();
            _pointer.Show(toPoint.magnitude, new Vector3(0f, 0f, Mathf.Atan2(toPoint.y, toPoint.x) * Mathf.Rad2Deg));
        }

        /// <summary>
        /// The flag lies on the minimap's map, whose units are world metres, at the point; it keeps
        /// its size on screen as the map's markers do.
        /// </summary>
        private void OnGuideTeam(GuideTeamSync message)
        {
            _guidePoint = message.Position;
            var minimap = _minimapController.MinimapView;
            if (_flag == null)
            {
                _flag = _flagsPool.Spawn();
                _flag.transform.SetParent(minimap.MapTransform, false);
                _flag.transform.localScale = Vector3.one / minimap.Scale;
                _pointer = _pointersPool.Spawn();
                _pointer.transform.SetParent(minimap.transform, false);
            }

            _flag.transform.localPosition = message.Position;
            _flag.Show(Vector3.zero);
        }
    }
}
