/*
 * Watches client ping during a battle and shows, swaps or closes a BadInternetPopup as connection
 * quality changes. Each sample from the client's Ping observable is classified against two limits
 * read from debug settings in Initialize and added to a running sum and count. A sample under the
 * acceptable limit recomputes quality from the running average at once and resets the
 * accumulators. While the latest sample is Bad or Uncomfortable, the per-frame update hooked on
 * battle start counts down and then recomputes from the average. SwitchState acts only on a
 * change, showing Bad on the top layer and Uncomfortable on the debug layer.
 */
using System;
using JetBrains.Annotations;
using Design.Model.Entity.Settings;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Sync.Prewarm;
using NORLAVEX.Battle.Network.Proxy;
using NORLAVEX.Core;
using NORLAVEX.Core.ZenjectUi;
using NORLAVEX.Core.ZenjectUi.Layers;
using NORLAVEX.Core.ZenjectUi.Signals;
using NORLAVEX.Lobby.Popups;
using UniRx;
using Zenject;

namespace NORLAVEX.Network.ErrorManager
{
   public class BadInternetHandler : IInitializable, IDisposable
   {
      /// <summary>
      /// Default thresholds; Initialize replaces ShowCheckTime, BadPingLimit and
      /// UncomfortablePingLimit with debug-setting values.
      /// </summary>
      private float ShowCheckTime = 2f;
      private float VeryBadInternetPopUp = 1.5f;

      private int BadPingLimit = 300;
      private int UncomfortablePingLimit = 120;
      private readonly CompositeDisposable _disposables = new CompositeDisposable();
      private readonly BadInternetModel _popupModel = new BadInternetModel();

      /// <summary>
      /// Quality last passed to SwitchState, so repeated equal results do nothing.
      /// </summary>
      private ConnectionQuality _currentQuality;

      [Inject]
      [UsedImplicitly]
      private readonly IClient _client;
      [Inject]
      [UsedImplicitly]
      private readonly IUpdateSubscriber _updateSubscriber;
      [Inject]
      [UsedImplicitly]
      private readonly IMessageSubscriber _messageSubscriber;
      [Inject]
      [UsedImplicitly]
      private readonly ViewFacade _viewFacade;

      /// <summary>
      /// Seconds left before the per-frame check recomputes quality; once it reaches zero it stays
      /// there, so every later frame recomputes until a ping resets it.
      /// </summary>
      private float _nextUpdate;

      /// <summary>
      /// Class of the most recent single ping sample, not the averaged quality.
      /// </summary>
      private ConnectionQuality _badInternet;
      /// <summary>
      /// Running total and sample count used for the average; cleared only when a good sample
      /// arrives.
      /// </summary>
      private int _pingSum;
      private int _counter;

      private bool _isPopupOpen;

      public void Initialize()
      {
         _messageSubscriber.Subscribe<BattleFinishedSync>(OnBattleFinish);
         _messageSubscriber.Subscribe<BattleStartedSync>(OnBattleStarted);

         _client.Ping.AsObservable().Subscribe(OnPingChange).AddTo(_disposables);

         // Float settings are cast to int, so fractional parts are dropped.
         var debugSetting = NORLAVEX.Battle.Network.DebugSettings.Instance.Settings;
         BadPingLimit = (int)debugSetting.WarningPing;
         UncomfortablePingLimit = (int)debugSetting.AcceptablePing;
         ShowCheckTime = debugSetting.PingMeasuredInterval;
      }

      public void Dispose()
      {
         _messageSubscriber.Unsubscribe<BattleFinishedSync>(OnBattleFinish);
         _messageSubscriber.Unsubscribe<BattleStartedSync>(OnBattleStarted);
         // Removing a handler that was never added is a no-op, so this is fine outside a battle.
         _updateSubscriber.UpdateEvent -= OnUpdateEvent;
         _disposables.Dispose();
      }

      private void OnBattleStarted(BattleStartedSync battleStartedSync)
      {
         // Restarts the countdown so the first recompute waits a full interval into the battle.
         _nextUpdate = ShowCheckTime;
         _updateSubscriber.UpdateEvent += OnUpdateEvent;
      }

      private void OnBattleFinish(BattleFinishedSync battleFinishedSync)
      {
         _updateSubscriber.UpdateEvent -= OnUpdateEvent;
      }

      private void OnUpdateEvent(float deltaTime)
      {
         if (_client == null)
         {
            return;
         }
         // Perfect samples already recompute in OnPingChange, so the timer runs only while the
         // last sample was poor.
         if (_badInternet == ConnectionQuality.Bad || _badInternet == ConnectionQuality.Uncomfortable)
         {
            _nextUpdate -= deltaTime;
            if (_nextUpdate > 0f)
            {
               return;
            }

            var quality = GetConnectionQuality();
            SwitchState(quality);
         }
      }

      private void OnPingChange(int ping)
      {
         _pingSum += ping;
         _counter++;

         // With limits 300 and 120: ping 350 is Bad, 200 is Uncomfortable, exactly 120 is Perfect.
         if (ping >= BadPingLimit)
         {
            // The countdown restarts only when quality worsens; staying Bad keeps the running
            // timer.
            if (_badInternet == ConnectionQuality.Perfect || _badInternet == ConnectionQuality.Uncomfortable)
            {
               _nextUpdate = ShowCheckTime;
            }
            _badInternet = ConnectionQuality.Bad;
         }
         else if (ping > UncomfortablePingLimit)
         {
            if (_badInternet == ConnectionQuality.Perfect)
            {
               _nextUpdate = ShowCheckTime;
            }
            _badInternet = ConnectionQuality.Uncomfortable;
         }
         else
         {
            // The average still includes this good sample before reset: samples 400 then 100 give
            // 500/2 = 250, which is Uncomfortable.
            _badInternet = ConnectionQuality.Perfect;
            var quality = GetConnectionQuality();
            SwitchState(quality);
            _counter = 0;
            _pingSum = 0;
         }
      }

      private void SwitchState(ConnectionQuality quality)
      {
         if (quality == _currentQuality)
         {
            return;
         }

         // An open popup is closed for Perfect, or closed and reopened so its model and layer
         // match the new quality.
         if (_isPopupOpen)
         {
            switch (quality)
            {
               case ConnectionQuality.Perfect:
                  Hide();
                  break;
               case ConnectionQuality.Bad:
               case ConnectionQuality.Uncomfortable:
                  Hide();
                  Show(quality);
                  break;
            }
         }
         else
         {
            // With no popup open, Perfect needs nothing shown, but the new state is still recorded
            // below.
            if (quality != ConnectionQuality.Perfect)
            {
               Show(quality);
            }
         }
         _currentQuality = quality;
      }

      private void Show(ConnectionQuality quality)
      {
         _isPopupOpen = true;
         _popupModel.ConnectionQuality = quality;
         // Uncomfortable goes on the debug layer; only Bad is raised to the top layer.
         var viewLayers = ViewLayers.DebugLayer; 
         if (quality == ConnectionQuality.Bad)
         {
            viewLayers = ViewLayers.TopLayer;
         }
         _viewFacade.SetView<BadInternetPopup>(viewLayers, _popupModel);
      }

      private void Hide()
      {
         _isPopupOpen = false;

         _viewFacade.CloseView(typeof(BadInternetPopup));
      }

      private void ShowReconnect()
      {
         _viewFacade.SetView<ReconnectPopup>(ViewLayers.DebugLayer, null);
      }

      private ConnectionQuality GetConnectionQuality()
      {
         // A zero sum also covers a zero count, so the division below never divides by zero.
         if (_pingSum == 0)
         {
            return ConnectionQuality.Perfect;
         }
         float averagePing = (float)_pingSum / (float)_counter;

         // The average uses a strict comparison, unlike the per-sample >= check: an average of
         // exactly 300 gives Uncomfortable.
         if (averagePing > BadPingLimit)
         {
            return ConnectionQuality.Bad;
         }
         else if (averagePing > UncomfortablePingLimit)
         {
            return ConnectionQuality.Uncomfortable;
         }
         else
         {
            return ConnectionQuality.Perfect;
         }
      }
   }
}
