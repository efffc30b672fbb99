/*
 * A quest list item view that is filled from one IQuestInfo.
 */
using NORLAVEX.Lobby.Profile;

namespace NORLAVEX.Lobby.Screens.Quests
{
    public interface IQuestItemView
    {
        void ApplyQuest(IQuestInfo questInfo);
    }
}
