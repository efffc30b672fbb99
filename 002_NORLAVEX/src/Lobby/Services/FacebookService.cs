/*
 * Ties the Facebook SDK login to the player's account: after SDK initialisation or a login
 * attempt, Connect sends the current user id and token string to the server, either as a plain
 * link or as an override, and on a connected answer stores the Facebook id in the profile and
 * fires the login signals. Logout ends the SDK session and clears the stored id. GetFriends
 * queries the Graph API through the SDK and parses the friend entries from its result dictionary.
 * Initialize is the place where the SDK is initialised when it is not yet.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Lobby.Profile;
using NORLAVEX.Lobby.Rest.Api;
using NORLAVEX.Lobby.Rest.Proxies;
using NORLAVEX.Lobby.Signals;
using Zenject;

namespace NORLAVEX.Lobby.Services
{
    /// <summary>
    /// The player's Facebook login: links it to the account (FacebookFirstConnectSignal the first
    /// time, then FacebookLoginSignal), unlinks on logout (FacebookLogoutSignal) and lists the
    /// player's Facebook friends.
    /// </summary>
    public sealed class FacebookService : IFacebookService
    {
        /// <summary>
        /// The user_friends permission is the one the me/friends query in GetFriends relies on.
        /// </summary>
        private static readonly string[] Permissions = {"public_profile", "user_friends"};

        [Inject, UsedImplicitly] private readonly IFacebookProxy _facebookProxy;
        [Inject, UsedImplicitly] private readonly ILobbyProfileModel _lobbyProfile;
        [Inject, UsedImplicitly] private readonly SignalBus _signalBus;

        /// <summary>
        /// A Facebook friend as the Graph API names them.
        /// </summary>
        public sealed class FacebookFriend
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// A player already logged in to Facebook is linked at once.
        /// </summary>
        public void Initialize()
        {
            // With the SDK already initialised, linking is tried at once; otherwise it waits for
            // FB.Init to complete. Connect returns quietly when nobody is logged in.
            if (FB.IsInitialized)
            {
                Connect(false);
            }
            else
            {
                FB.Init(() => Connect(false));
            }
        }

        public void Login()
        {
            // The login result is not inspected; Connect checks FB.IsLoggedIn and the token
            // itself, so a cancelled login ends there.
            FB.LogInWithReadPermissions(Permissions, result => Connect(false));
        }

        public void Logout()
        {
            FB.LogOut();
            // An empty FacebookId is what Connect reads as never linked, so the next link after
            // logout fires FacebookFirstConnectSignal again.
            _lobbyProfile.FacebookId.Value = string.Empty;
            _signalBus.Fire<FacebookLogoutSignal>();
        }

        /// <summary>
        /// Keeps this account and moves the Facebook login, linked to another account, onto it.
        /// </summary>
        public void Override()
        {
            Connect(true);
        }

        public void GetFriends(Action<List<FacebookFriend>> success, Action fail)
        {
            if (!FB.IsLoggedIn)
            {
                // Without a Facebook login, fail is called at once and no request is made.
                fail?.Invoke();
                return;
            }

            FB.API("me/friends?fields=id,name", HttpMethod.GET, result =>
            {
                object data;
                var friends = new List<FacebookFriend>();
                // Only a data value that is a sequence is read, and within it only dictionary
                // entries; a response without a data list reaches success as an empty list.
                if (result.ResultDictionary != null && result.ResultDictionary.TryGetValue("data", out data) && data is IEnumerable<object>)
                {
                    foreach (var entry in (IEnumerable<object>) data)
                    {
                        var friend = entry as IDictionary<string, object>;
                        if (friend != null)
                        {
                            friends.Add(new FacebookFriend {Id = friend["id"] as string, Name = friend["name"] as string});
                        }
                    }
                }

                success?.Invoke(friends);
            });
        }

        private void Connect(bool overrideLink)
        {
            var token = AccessToken.CurrentAccessToken;
            // Both a live login and a current token are required, since the token's user id and
            // string are what is sent to the server.
            if (!FB.IsLoggedIn || token == null)
            {
                return;
            }

            Action<FacebookConnectResponse> onConnected = response =>
            {
                // AlreadyConnected counts as success too, so each repeated login stores the id
                // again and fires FacebookLoginSignal.
                if (response.Status == SocialAuthenticationStatus.Connected || response.Status == SocialAuthenticationStatus.AlreadyConnected)
                {
                    // Read before the id is overwritten; only a profile with no stored id counts
                    // as a first connect.
                    var firstConnect = string.IsNullOrEmpty(_lobbyProfile.FacebookId.Value);
                    _lobbyProfile.FacebookId.Value = token.UserId;
                    if (firstConnect)
                    {
                        _signalBus.Fire<FacebookFirstConnectSignal>();
                    }

                    _signalBus.Fire<FacebookLoginSignal>();
                }
                else
                {
                    // Any other status is only logged and fires no signal; Override is the call
                    // that sends the link with overrideLink set.
                    LogService.Warning(this, LogType.Social, "Facebook link: {0}", response.Status);
                }
            };
            if (overrideLink)
            {
                // Both proxy calls take the same arguments and share the onConnected handler;
                // their errors are dropped.
                _facebookProxy.Override(token.UserId, token.TokenString, onConnected, error => { });
            }
            else
            {
                _facebookProxy.Connect(token.UserId, token.TokenString, onConnected, error => { });
            }
        }
    }
}
