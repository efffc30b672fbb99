/*
 * Exposes the selected game mode and the collection of existing modes as reactive values, so views
 * can react when either changes.
 */
using System.Linq.Expressions;
using Design.Model.Enums;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Rest.Proxies;
using UniRx;

namespace NORLAVEX.Lobby.Screens.Domain
{
    public interface ILobbyModel
    {
        ReactiveProperty<GameMode> SelectedGameMode { get; }
        ReactiveCollection<GameMode> ExistModes { get; }
    }
}
