/*
 * Carries a design snapshot and two messaging endpoints as public fields, and its Dispose has an
 * empty body that leaves all three untouched.
 */
using System;
using NORLAVEX.Battle.Messages;
using NORLAVEX.DesignModel;

namespace NORLAVEX.Battle.Developer
{
    public class PrepareBattleSimulation : IDisposable
    {        
        public IDesignSnapshot _designSnapshot;
        public IMessageSubscriber _messageSubscriber;
        public IMessageSyncNotifier _messageSyncNotifier;
        
        public void Dispose()
        {
        }
    }
}
