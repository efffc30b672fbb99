/*
 * Initialize must run before Send: it picks the tracker address, builds one client shared by all
 * handlers and registers each handler under its event type. Send looks the event's runtime type up
 * in that table and runs the combined route, so events of a type with no handler are dropped.
 * ApplyUserDto goes through the separate handler list instead, reaching every handler whatever its
 * event type.
 */
using System;
using System.Collections.Generic;
using Braredex.Tracker.Client;
using Braredex.Tracker.Client.Dto;
using NORLAVEX.Installers;
using NORLAVEX.Statistics.Events;
using NORLAVEX.Statistics.Handlers.Tracker;

namespace NORLAVEX.Statistics.Adapters
{
    /// <summary>
    /// Routes each event to the tracker handlers of its type, which report through the tracker
    /// client. The tracker service address comes from env NORLAVEX_TRACKER_URL (ending in '/'),
    /// else it is "tracker/" beside the game server named by env NORLAVEX_REST_HOST; without either
    /// the reports go nowhere.
    /// </summary>
    public sealed class BraredexTrackerAdapter : IStatisticAdapter, ITrackerHandler
    {
        public const string UrlVariable = "NORLAVEX_TRACKER_URL";

        private readonly List<ITrackerHandler> _handlers = new List<ITrackerHandler>();
        private readonly Dictionary<Type, Action<IStatisticEvent>> _routes = new Dictionary<Type, Action<IStatisticEvent>>();

        public void Initialize()
        {
            var url = System.Environment.GetEnvironmentVariable(UrlVariable);
            if (string.IsNullOrEmpty(url))
            {
                var restHost = System.Environment.GetEnvironmentVariable(ProjectInstaller.RestHostVariable);
                // Trailing slashes are trimmed first, so a host "x/" gives "x/tracker/" rather
                // than "x//tracker/".
                url = string.IsNullOrEmpty(restHost) ? null : restHost.TrimEnd('/') + "/tracker/";
            }

            ITrackerClient trackerClient = new TrackerClient(string.IsNullOrEmpty(url) ? null : new Uri(url));

            Add(new BattleFinishedHandler(trackerClient));
            Add(new ActiveBattleFinishedHandler(trackerClient));
            Add(new DailyPacksClaimedHandler(trackerClient));
            Add(new AllDailyPacksClaimedHandler(trackerClient));
            Add(new AllSlotsFilledHandler(trackerClient));
            Add(new CompleteBattleTutorialHandler(trackerClient));
            Add(new CompleteCraftTutorialHandler(trackerClient));
            Add(new LevelupHandler(trackerClient));
            Add(new FiveMinutesHandler(trackerClient));
            Add(new DepositHandler(trackerClient));
        }

        public void Send(IStatisticEvent statisticEvent)
        {
            Action<IStatisticEvent> route;
            // The lookup is by exact runtime type, so an event of a type derived from a handled
            // one finds no route.
            if (_routes.TryGetValue(statisticEvent.GetType(), out route))
                route(statisticEvent);
        }

        /// <summary>
        /// Gives every handler the tracker user.
        /// </summary>
        public void ApplyUserDto(TrackerUserDto trackerUserDto)
        {
            for (var i = 0; i < _handlers.Count; i++)
                _handlers[i].ApplyUserDto(trackerUserDto);
        }

        private void Add<TEvent>(TrackerHandler<TEvent> handler) where TEvent : IStatisticEvent
        {
            _handlers.Add(handler);

            Action<IStatisticEvent> route;
            _routes.TryGetValue(typeof(TEvent), out route);
            // A type seen for the first time leaves route null, and null plus the lambda is just
            // the lambda; a later handler for the same type is appended, so both run in Add order.
            // The cast matches because Send only calls this route for events whose runtime type is
            // exactly TEvent.
            _routes[typeof(TEvent)] = route + (statisticEvent => handler.Handle((TEvent)statisticEvent));
        }
    }
}
