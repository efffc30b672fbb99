/*
 * Names a respawn point and the client id it is for; Clear resets both to -1, so a recycled
 * instance carries neither.
 */
namespace NORLAVEX.Battle.Messages.Domain
{
    public class SpawnMessage : Message
    {
        public int RespawnPoint { get; set; }

        public long RespawnClientId { get; set; }

        public override void Clear()
        {
            base.Clear();
            RespawnPoint = -1;
            RespawnClientId = -1;
        }
    }
}
