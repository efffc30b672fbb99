/*
 * Gives the room lifecycle status. None is -1, so it sits outside the 0-based range that runs from
 * Waiting to Failed.
 */
namespace NORLAVEX.Lobby.Room
{
    public enum RoomStatus
    {
        None = -1,
        Waiting = 0,
        Started = 1,
        Closed = 2,
        Failed = 3
    }
}
