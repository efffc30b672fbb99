/*
 * Quest kinds by order: Accumulative is 0, DuringBattle is 1.
 */
namespace Design.Model.Enums
{
    public enum StandardQuestType
    {
        Accumulative,
        
        DuringBattle
    }
}
