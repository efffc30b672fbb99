// Stand-in for the game's server: matchmaking (the lobby's Torderia calls). Entering puts the player in a
// room of the battle stand-in (Battles); the status is the room the player plays in, none when its battle is
// over for the player; a squad all ready enters its squad room when a member asks (RoutesSocial.SquadRoom).
using System;
using Design.Model.Enums;

namespace GameServer
{
    public static class RoutesBattle
    {
        [Route("POST", "torderia/enter/{mode}")]
        private static object Enter(Request request)
        {
            GameMode mode;
            if (!Enum.TryParse(request.Path["mode"], true, out mode))
            {
                throw new HttpError(400, 0, "No game mode " + request.Path["mode"]);
            }

            var battles = request.Server.Battles;
            return new {Room = Room(battles, battles.Enter(request.RequireAccount(), mode))};
        }

        [Route("GET", "torderia/status")]
        private static object Status(Request request)
        {
            var battles = request.Server.Battles;
            var account = request.RequireAccount();
            var room = battles.RoomOf(account) ?? RoutesSocial.SquadRoom(request.Server, account);
            return new {Room = room == null ? null : Room(battles, room)};
        }

        private static object Room(Battles battles, BattleRoom room)
        {
            return new
            {
                Id = room.Id,
                Status = room.Status,
                InstanceHost = battles.Host,
                InstancePort = battles.Port,
                MapId = room.MapId,
                PlayersNumber = room.Players.Count,
                TimeLeft = room.TimeLeft(DateTime.UtcNow),
                Mode = room.Mode
            };
        }
    }
}
