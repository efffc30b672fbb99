/*
 * Wraps Facebook initialization, login, logout and override, and fetches friends as
 * FacebookService.FacebookFriend entries.
 */
using System;
using System.Collections.Generic;

namespace NORLAVEX.Lobby.Services
{
    public interface IFacebookService
    {
        void Initialize();
        void Login();
        void Logout();
        void Override();
        void GetFriends(Action<List<FacebookService.FacebookFriend>> success, Action fail);
    }
}
