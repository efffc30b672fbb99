/*
 * Carries a chosen weapon slot index; Clear sets it to -1 before pooled reuse.
 */
namespace NORLAVEX.Battle.Messages.Domain
{
    public class SelectWeaponSlot : Message
    {
        public int Slot { get; set; }

        public override void Clear()
        {
            base.Clear();
            Slot = -1;
        }
    }
}
