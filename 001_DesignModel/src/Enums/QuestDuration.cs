/*
 * Quest periods by order: Daily is 0, the default, and Weekly 1.
 */
namespace Design.Model.Enums
{
    public enum QuestDuration
    {
        Daily,
        
        Weekly
    }
}
