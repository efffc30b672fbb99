/*
 * Base of every pooled message: a timestamp and a reset hook that runs on recycling.
 */
namespace NORLAVEX.Battle.Messages.Domain
{
    public abstract class Message : IMessage
    {
        public float Time { get; set; }

        public virtual void Clear()
        {
        }
    }
}
