/*
 * Adds a "Kill player" action to the LunarConsole debug console and binds the K key to the same
 * action. Both paths get a SuicideNotify from the injected notifier and send it. Zenject calls
 * Initialize to register, Tick every frame, and Dispose to unregister.
 */
using System;
using NORLAVEX.Battle.Messages;
using NORLAVEX.Battle.Messages.Domain.Notify;
using UnityEngine;
using Zenject;

namespace NORLAVEX.Console
{
    public sealed class BattleConsoleInitializer : IInitializable, IDisposable, ITickable
    {
        [Inject] private IMessageNotifier _messageNotifier;

        public void Initialize()
        {
            LunarConsolePlugin.LunarConsole.RegisterAction("Kill player", OnKillPlayer);
        }

        public void Dispose()
        {
            // Unregistering with the same method group removes the action registered in
            // Initialize.
            LunarConsolePlugin.LunarConsole.UnregisterAction(OnKillPlayer);
        }

        private void OnKillPlayer()
        {
            var notify = _messageNotifier.GetMessage<SuicideNotify>();
            _messageNotifier.Send(notify);
        }

        public void Tick()
        {
            // GetKeyUp fires once, on the frame the key is released, so holding K sends a single
            // notify.
            if (Input.GetKeyUp(KeyCode.K))
            {
                OnKillPlayer();
            }
        }
    }
}
