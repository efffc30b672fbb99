/*
 * Holds room state as UniRx reactive properties, so observers are notified when the id, status,
 * instance host and port, map, spawn point, player count, wait time or reconnect flag changes.
 */
using Design.Model.Entity;
using Design.Model.Enums;
using UniRx;
using UnityEngine;

namespace NORLAVEX.Lobby.Room
{
    public interface IRoomModel
    {
        ReactiveProperty<string> Id { get; }
        ReactiveProperty<RoomStatus> Status { get; }
        ReactiveProperty<string> InstanceHost { get; }
        ReactiveProperty<int> InstancePort { get; }
        ReactiveProperty<Map> Map { get; }
        ReactiveProperty<Vector3> SpawnPoint { get; }
        ReactiveProperty<int> PlayerCount { get; }
        ReactiveProperty<float> WaitTime { get; }
        ReactiveProperty<bool> Reconnect { get; }
        /// <summary>
        /// GameMode is a plain property, so changing it notifies no observers.
        /// </summary>
        GameMode GameMode { get; set; }
        void Clear();
    }
}
