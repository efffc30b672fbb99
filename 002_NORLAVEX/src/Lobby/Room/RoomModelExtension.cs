/*
 * Copies a server room record and the matching design map into the room model. Status is
 * force-notified so subscribers react even when the value is unchanged.
 */
using System.Linq;
using NORLAVEX.DesignModel;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Room
{
    public static class RoomModelExtension
    {
        public static void InitializeRoomModel(this IRoomModel roomModel, TorderiaRoom room, DesignSnapshot designSnapshot)
        {
            roomModel.Id.Value = room.RoomId;
            roomModel.InstanceHost.Value = room.InstanceHost;
            roomModel.InstancePort.Value = room.InstancePort;
            roomModel.Status.SetValueAndForceNotify((RoomStatus) room.RoomStatus);
            // Null when no design map has the room's MapId. MapId itself is not set here.
            roomModel.Map.Value = designSnapshot.Maps.FirstOrDefault(map => map.Id == room.MapId);
            roomModel.PlayerCount.Value = room.PlayersNumber;
            // The remaining time is stored as a float number of seconds.
            roomModel.WaitTime.Value = (float) room.TimeLeft.TotalSeconds;
            roomModel.GameMode = room.Mode;
        }
    }
}
