/*
 * Quest cadence, either Daily or Weekly; Daily is the default value.
 */
namespace NORLAVEX.Lobby.Profile
{
    public enum QuestType
    {
        Daily,
        Weekly
    }
}
