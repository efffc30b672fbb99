/*
 * Wraps the character endpoints of the lobby REST API. Each method builds a request body or passes
 * none, hands a sub-path such as "name" or "profile" to an inherited request helper, and turns the
 * typed response into calls on the caller's callbacks. Writes go through PostWaitableRequest and
 * reads through GetRequest. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Rest.Proxies
{
    public class CharacterProxy : Proxy, ICharacterProxy
    {
        protected override string RootPath => "character";

        public void ChangeName(string name, Action<string> success, Action<IErrorInfo> fail)
        {
            var request = new ChangeNameRequest { Name = name };
            // On success the name that was sent is echoed back to the caller; nothing is read from
            // the ChangeNameResponse.
            PostWaitableRequest<ChangeNameResponse>("name", request.ToJson(), response =>
            {
                success?.Invoke(name);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        public void ChangeSkin(int skinId, Action<int> success, Action<IErrorInfo> fail)
        {
            var request = new ChangeSkinRequest{ SkinId = skinId };
            // As with ChangeName, success receives the requested skinId rather than a value from
            // the response.
            PostWaitableRequest<ChangeSkinResponse>("skin", request.ToJson(), response =>
            {
                success?.Invoke(skinId);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        public void GetProfile(Action<CharacterProfileResponse> success, Action<IErrorInfo> fail)
        {
            GetRequest<CharacterProfileResponse>("profile", string.Empty, response =>
            {
                success?.Invoke(response);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        public void GetPerks(Action<List<CharacterPerk>> success, Action<IErrorInfo> fail)
        {
            // Only the Perks list is unwrapped from the response. Both callbacks are null-checked,
            // so either may be omitted.
            GetRequest<CharacterPerksResponce>("perks", string.Empty, response =>
            {
                success?.Invoke(response.Perks);
            }, errorCode =>
            {
                fail?.Invoke(errorCode);
            });
        }

        protected override void OnDispose()
        {
        }
    }
}
