/*
 * Keeps one waiting view on the debug layer for any number of overlapping begin and end requests,
 * using a counter. The begin and end waiting signals drive Show and Hide.
 */
using System;
using JetBrains.Annotations;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups;
using NORLAVEX.Lobby.Signals;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Lobby.Waiting
{
	public sealed class WaitingHandler : IInitializable, IDisposable, IWaitingHandler
	{
		[Inject, UsedImplicitly] private ViewFacade _viewFacade;
		[Inject, UsedImplicitly] private ViewManager _viewManager;
		[Inject, UsedImplicitly] private SignalBus _signalBus;

		private WaitingPresenter _waitingPresenter;

		/// <summary>
		/// Open requests not yet ended. For example, two Shows then one Hide leave 1, so the view
		/// stays; the second Hide closes it.
		/// </summary>
		private int _showCount;

		public void Initialize()
		{
			_showCount = 0;
			_signalBus.Subscribe<BeginWaitingSignal>(Show);
			_signalBus.Subscribe<EndWaitingSignal>(Hide);
		}

		public void Dispose()
		{
			_signalBus.TryUnsubscribe<BeginWaitingSignal>(Show);
			_signalBus.TryUnsubscribe<EndWaitingSignal>(Hide);
		}

		public void Show()
		{
			_showCount++;

			if (_waitingPresenter != null)
			{
				return;
			}

			_viewFacade.OpenView<WaitingPresenter>(ViewLayers.DebugLayer);
			// The opened view is looked up on the layer so later Shows skip reopening and Hide can
			// close it.
			_waitingPresenter = _viewManager.GetLayerById(ViewLayers.DebugLayer).CurrentWindow as WaitingPresenter;
		}

		public void Hide()
		{
			_showCount--;

			if (_showCount > 0)
			{
				return;
			}

			_waitingPresenter?.Close();
			_waitingPresenter = null;
		}
	}
}
