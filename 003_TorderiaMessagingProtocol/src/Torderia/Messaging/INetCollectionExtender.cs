/*
 * Declares one method that returns a T for an index, where T must have a parameterless
 * constructor.
 */
using Torderia.Messaging.Protocol.Dto.Base;

namespace Torderia.Messaging
{
    public interface INetCollectionExtender<out T> where T : NetObject, new()
    {
        T GetOrCreate(int index);
    }
}
