/*
 * Declares disposable character server calls for the profile, perks, name change and skin change.
 * The success callbacks return a response object, a perk list, a string for the name call, and an
 * int for the skin call.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public interface ICharacterProxy : IProxy, IDisposable
    {
        void GetProfile(Action<CharacterProfileResponse> success,
            Action<IErrorInfo> fail);

        void GetPerks(Action<List<CharacterPerk>> success, Action<IErrorInfo> fail);

        void ChangeName(string name, Action<string> success, Action<IErrorInfo> fail);

        void ChangeSkin(int skinId, Action<int> success, Action<IErrorInfo> fail);
    }
}
