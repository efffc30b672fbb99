/*
 * Writes the Text of a ValidationErrorSync to the Unity console with a fixed prefix. It has no
 * base class and forwards nothing.
 */
using LiteNetLib;
using Torderia.Messaging.Protocol;
using UnityEngine;

namespace NORLAVEX.Battle.Network.LiteNet.Sync
{
    public class ValidationErrorSyncHandler
    { 
        public void Handle(NetPeer netPeer, ValidationErrorSync networkMessage)
        {
            Debug.Log("Validation Error: " + networkMessage.Text);
        }
    }
}
