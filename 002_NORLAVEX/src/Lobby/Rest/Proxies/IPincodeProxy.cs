/*
 * Declares pin code calls: Use redeems a code and yields three strings, and Initiate yields a
 * string and a TimeSpan.
 */
using System;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface IPincodeProxy
    {
        void Use(string code, Action<string, string, string> success, Action<IErrorInfo> fail);
        void Initiate(Action<string, TimeSpan> success, Action<IErrorInfo> fail);
    }
}
