/*
 * On startup it loads device info and keeps the screen from dimming. After a three-second delay it
 * loads the "Loading" scene, and disposing before then cancels the switch.
 */
using System;
using Loging;
using NORLAVEX.Info;
using UniRx;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Preloader
{
	public sealed class PreloaderInitializer : IInitializable, IDisposable
	{
		[Inject] private ZenjectSceneLoader _sceneLoader;
		
		private IDisposable _timerDisposable;
		
		public void Initialize()
		{
			DeviceInfo.LoadDeviceInfo();
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			_timerDisposable = Observable
				.Timer(TimeSpan.FromSeconds(3))
				.Subscribe(c => { _sceneLoader.LoadScene("Loading"); });
		}

		public void Dispose()
		{
			// Uses the null-conditional call because Dispose can run before Initialize has created
			// the timer.
			_timerDisposable?.Dispose();
		}
	}
}
