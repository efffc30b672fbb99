/*
 * Disposable behaviour that Zenject initialises and that restores an ActiveKit protocol DTO.
 */
using Torderia.Messaging.Protocol.Dto;
using System;
using Zenject;

namespace NORLAVEX.Battle.Unit.Kits
{
    public interface IKitApplyBehaviour : IInitializable, IDisposable
    {
        void RestoreActiveKit(ActiveKit activeKit);
    }
}
