/*
 * Reactive state for the current room, shared between the lobby code that fills it and the code
 * that reacts to it. InitializeRoomModel copies server room data in, MapSpawnPointSelector writes
 * SpawnPoint, and RoomStatusChecker watches Status and reads host, port, id, map and WaitTime.
 * Clear resets the room for reuse.
 */
using Design.Model.Entity;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Lobby.Room
{
    public sealed class RoomModel : IRoomModel
    {
        public ReactiveProperty<string> Id { get; }
        public ReactiveProperty<RoomStatus> Status { get; }
        public ReactiveProperty<string> InstanceHost { get; }
        public ReactiveProperty<int> InstancePort { get; }
        public ReactiveProperty<int> MapId { get; }
        public Design.Model.Enums.GameMode GameMode { get; set; }
        public ReactiveProperty<Map> Map { get; }
        public ReactiveProperty<Vector3> SpawnPoint { get; }
        public ReactiveCollection<IRoomCharacterModel> Profiles { get; }
        public ReactiveProperty<int> PlayerCount { get; }
        public ReactiveProperty<float> WaitTime { get; }
        public ReactiveProperty<bool> Reconnect { get; }

        /// <summary>
        /// Starts with Status None, SpawnPoint at the origin and PlayerCount 0; the other values
        /// use their type defaults.
        /// </summary>
        public RoomModel()
        {
            Id = new ReactiveProperty<string>();
            Status = new ReactiveProperty<RoomStatus>(RoomStatus.None);
            InstanceHost = new ReactiveProperty<string>();
            InstancePort = new ReactiveProperty<int>();
            MapId = new ReactiveProperty<int>();
            Map = new ReactiveProperty<Map>();
            SpawnPoint = new ReactiveProperty<Vector3>(Vector3.zero);
            Profiles = new ReactiveCollection<IRoomCharacterModel>();
            PlayerCount = new ReactiveProperty<int>(0);
            WaitTime = new ReactiveProperty<float>();
            Reconnect = new ReactiveProperty<bool>();
        }

        /// <summary>
        /// Status is force-notified so subscribers see None even if it was already None.
        /// InstancePort becomes -1 here but starts at 0 in the constructor. GameMode is not reset.
        /// </summary>
        public void Clear()
        {
            Id.Value = string.Empty;
            Status.SetValueAndForceNotify(RoomStatus.None);
            InstanceHost.Value = string.Empty;
            InstancePort.Value = -1;
            PlayerCount.Value = 0;
            Profiles.Clear();
            MapId.Value = 0;
            Map.Value = null;
            SpawnPoint.Value = Vector3.zero;
            Reconnect.Value = false;
            WaitTime.Value = 0;
        }
    }
}
