/*
 * Fans statistic events out to a set of analytics adapters built in the constructor. Zenject calls
 * Initialize, which starts each adapter in list order. Send then stamps each event with a
 * millisecond timestamp, the app version and the session token, passes it to every adapter and
 * returns it to the event pool. ApplyUserDto forwards the tracker user only to adapters that also
 * implement ITrackerHandler.
 */
using System;
using System.Collections.Generic;
using Braredex.Tracker.Client.Dto;
using NORLAVEX.Core;
using JetBrains.Annotations;
using Loging;
using NORLAVEX.Statistics.Adapters;
using NORLAVEX.Statistics.Adapters.Bi;
using NORLAVEX.Statistics.Events;
using NORLAVEX.Statistics.Handlers.Tracker;
using Zenject;
using Application = UnityEngine.Application;

namespace NORLAVEX.Statistics
{
	public sealed class StatisticsService : IInitializable, IDisposable, IStatisticsNotifier, IStatisticsMessageContainer<IStatisticEvent>, ITrackerHandler
	{
		private readonly IList<IStatisticAdapter> _adapters;
		private readonly EventPool<IStatisticEvent> _eventPool;
		/// <summary>
		/// The Unix epoch in UTC; Send measures timestamps from this point.
		/// </summary>
		private readonly DateTime _startTime;

		[Inject, UsedImplicitly]
		private Lobby.Profile.IToken _token;

		public StatisticsService()
		{
			_adapters = new List<IStatisticAdapter>();
			_eventPool = new EventPool<IStatisticEvent>();
			_startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// AdjustAdapter is added only when the build environment name contains "prod". The
			// same flag is passed to the DevToDev and Unity adapters.
			var isProd = Build.BuildInfo.Load().Environment.Contains("prod");
			
			if (isProd)
				_adapters.Add(new AdjustAdapter());
			
			_adapters.Add(new BiAdapter());
			_adapters.Add(new BraredexTrackerAdapter());
			_adapters.Add(new DevToDevAdapter(isProd));
			_adapters.Add(new UnityAdapter(isProd));
		}

		public void Initialize()
		{
			LogService.Log(this, LogType.Statistics, "Statistics service initialize: {0}", _adapters.Count);

			for (var i = 0; i < _adapters.Count; i++)
				_adapters[i].Initialize();
		}

		public void Dispose()
		{
			
		}

		/// <summary>
		/// Hands the tracked user to the adapters that report per user.
		/// </summary>
		public void ApplyUserDto(TrackerUserDto trackerUserDto)
		{
			// An adapter that does not implement ITrackerHandler yields null from the cast and is
			// skipped.
			for (var i = 0; i < _adapters.Count; i++)
				(_adapters[i] as ITrackerHandler)?.ApplyUserDto(trackerUserDto);
		}
		
		public TEvent GetEvent<TEvent>() where TEvent : IStatisticEvent
		{
			return _eventPool.GetEvent<TEvent>();
		}

		public void Send<TEvent>() where TEvent : IStatisticEvent
		{
			Send(GetEvent<TEvent>());
		}

		public void Send<TEvent>(TEvent statisticEvent) where TEvent : IStatisticEvent
		{
			var time = TimerManager.CurrentTime;
			var timeStamp = time.Subtract(_startTime);
			
			// Example: a current time two seconds after the epoch gives a Timestamp of 2000.
			statisticEvent.Timestamp = (long)timeStamp.TotalMilliseconds;
			statisticEvent.Version = Application.version;
			// This reads the injected token, so Send relies on Zenject having filled _token first.
			statisticEvent.SessionId = _token.AccessToken.Value;
			
			for (var i = 0; i < _adapters.Count; i++)
				_adapters[i].Send(statisticEvent);
			
			// The event goes back to the pool only after every adapter has received it. A caller
			// should not keep using it after Send.
			_eventPool.Recycle(statisticEvent);
		}
	}
}
