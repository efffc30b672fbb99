/*
 * Success callback for IRestClient that receives the body text, the raw bytes and the headers.
 */
using System.Collections.Generic;

namespace NORLAVEX.Lobby.Rest
{
    public delegate void SuccessEventHandler(string text, byte[] bytes, Dictionary<string, string> headers);
}
