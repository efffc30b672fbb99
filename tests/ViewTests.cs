/*
 * Checks how the lobby's view facade places windows on the popup layer, and how network error
 * signals turn into popups. One test opens two popups so that the second waits in the layer's
 * line, then closes the current one to bring the queued one forward. It then swaps in a
 * maintenance popup and clears the layer, checking each time that the screen layer still holds the
 * lobby. The other test fires one error signal per case on a cleared layer and reads back which
 * popup, and which model, the layer shows.
 */
using System;
using System.Linq;
using System.Net;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Host;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Popups.Domain;
using NORLAVEX.Lobby.Popups.Universal;
using NORLAVEX.Lobby.Rest;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Screens;
using NORLAVEX.Lobby.Signals;
using Xunit;
using Zenject;
using Object = UnityEngine.Object;

namespace NORLAVEX.Tests
{
    /// <summary>
    /// The view manager of the lobby scene: windows opened, queued and closed by layer, and the
    /// network errors routed to their popups.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void ViewsOpenQueueAndCloseByLayer()
        {
            using (var session = new GameSession())
            {
                var facade = StartLobby(session, out var popups);

                facade.OpenPopup<SessionExpiredPresenter>();
                // Opened with false, this popup does not replace the current one but waits in
                // line, as the count of one shows.
                facade.OpenPopup<NoInternetPresenter>(new NoInternetModel {HeaderKey = "NoInternetPopup.Disconnect.Header"}, false);
                Game.Wait(0.5);
                Assert.IsType<SessionExpiredPresenter>(popups.CurrentWindow);
                Assert.Equal(1, popups.CountViewsInLine);

                facade.CloseView(ViewLayers.PopupLayer);
                Assert.True(Game.RunUntil(() => popups.CurrentWindow is NoInternetPresenter, 5));
                // Exactly one window object of the popup layer is still found, so the closed popup
                // no longer remains as an active object.
                Assert.Single(Object.FindObjectsOfType<WindowPresenter>(), w => w.Layer == popups);

                facade.OpenPopup<UniversalPopup>(new UniversalPopupModel {UniversalPopupType = UniversalPopupType.Maintenance});
                Assert.True(Game.RunUntil(() => popups.CurrentWindow is UniversalPopup, 5));
                Assert.IsType<LobbyPresenter>(session.ViewManager().GetLayerById(ViewLayers.ScreenLayer).CurrentWindow);

                facade.CloseAllViews(ViewLayers.PopupLayer);
                Assert.True(Game.RunUntil(() => popups.CurrentWindow == null && popups.CountViewsInLine == 0, 5));
                Assert.IsType<LobbyPresenter>(session.ViewManager().GetLayerById(ViewLayers.ScreenLayer).CurrentWindow);
            }
        }

        [Fact]
        public void EachNetworkErrorOpensItsPopup()
        {
            using (var session = new GameSession())
            {
                var facade = StartLobby(session, out var popups);
                var signalBus = session.Project.Resolve<SignalBus>();
                // Each case first clears the layer and waits for it to empty, so the window read
                // back 0.3 seconds after the signal comes from that signal alone; null means no
                // popup opened.
                Func<HttpStatusCode, int, string, WindowPresenter> error = (status, serverCode, message) =>
                {
                    facade.CloseAllViews(ViewLayers.PopupLayer);
                    Game.RunUntil(() => popups.CurrentWindow == null, 5);
                    signalBus.Fire(new NetworkErrorSignal {ErrorInfo = new ErrorInfo(status, serverCode, message)});
                    Game.Wait(0.3);
                    return popups.CurrentWindow;
                };

                Assert.IsType<SessionExpiredPresenter>(error(HttpStatusCode.Unauthorized, 0, ""));
                Assert.Equal(UniversalPopupType.Maintenance, Universal(error(HttpStatusCode.ServiceUnavailable, 0, "")));
                Assert.Equal(UniversalPopupType.BlockByCountry, Universal(error((HttpStatusCode) 451, 0, "")));
                Assert.Equal(UniversalPopupType.NewVersion, Universal(error(HttpStatusCode.UpgradeRequired, 0, "")));
                Assert.Equal("NoInternetPopup.Disconnect.Header", NoInternet(error(HttpStatusCode.BadRequest, 0, "")).HeaderKey);
                // A bad request that carries a server code and message opens no popup, while the
                // same status with code 0 opens the disconnect popup.
                Assert.Null(error(HttpStatusCode.BadRequest, 1001, "invalid token"));
                // Status 0 with a timeout message selects the timeout header instead of the
                // disconnect one.
                Assert.Equal("NoInternetPopup.Timeout.Header", NoInternet(error(0, 0, "Request Timeout")).HeaderKey);
                Assert.Equal("NoInternetPopup.Disconnect.Header", NoInternet(error(HttpStatusCode.InternalServerError, 0, "")).HeaderKey);
            }
        }

        private static ViewFacade StartLobby(GameSession session, out ViewLayer popups)
        {
            session.Start();
            session.WaitFor<LobbyPresenter>();
            Game.Wait(1);
            popups = session.ViewManager().GetLayerById(ViewLayers.PopupLayer);
            return session.Scene.Resolve<ViewFacade>();
        }

        /// <summary>
        /// Assert.IsType fails the test on any other window type, and the options cast throws if
        /// the popup holds another model.
        /// </summary>
        private static UniversalPopupType Universal(WindowPresenter popup)
        {
            return ((UniversalPopupModel) Assert.IsType<UniversalPopup>(popup).Options).UniversalPopupType;
        }

        private static NoInternetModel NoInternet(WindowPresenter popup)
        {
            return (NoInternetModel) Assert.IsType<NoInternetPresenter>(popup).Options;
        }
    }
}
