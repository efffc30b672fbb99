/*
 * Room states in order Waiting, Started and Closed, with values 0 to 2.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORLAVEX.Lobby.Rest.Api.Model
{
    public enum TorderiaRoomStatus
    {
        Waiting, Started, Closed
    }
}
