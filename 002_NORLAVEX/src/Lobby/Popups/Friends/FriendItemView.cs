/*
 * Gives a friends-list row its name, level and status labels, plus six buttons that FriendsPopup
 * wires directly. ApplyModel fills the labels and makes visible exactly the buttons it is handed.
 */
using NORLAVEX.Core.ZenjectUi.Presenters;
using TMPro;
using UnityEngine.UI;

namespace NORLAVEX.Lobby.Popups.Friends
{
    /// <summary>
    /// One row of the friends popup: a character's name, level and state, and the buttons the popup
    /// shows for it (all hidden until it wires one).
    /// </summary>
    public sealed class FriendItemView : ViewPresenter
    {
        private TextMeshProUGUI _name;
        private TextMeshProUGUI _level;
        private TextMeshProUGUI _status;

        public Button AcceptButton { get; private set; }
        public Button RejectButton { get; private set; }
        public Button CancelButton { get; private set; }
        public Button RemoveButton { get; private set; }
        public Button InviteButton { get; private set; }
        public Button SquadButton { get; private set; }

        public override void BindComponents()
        {
            BindComponent("Name", out _name);
            BindComponent("Level", out _level);
            BindComponent("Status", out _status);
            // The buttons are found rather than bound into private fields because the owner
            // attaches their listeners through these properties.
            AcceptButton = FindComponent<Button>("AcceptButton");
            RejectButton = FindComponent<Button>("RejectButton");
            CancelButton = FindComponent<Button>("CancelButton");
            RemoveButton = FindComponent<Button>("RemoveButton");
            InviteButton = FindComponent<Button>("InviteButton");
            SquadButton = FindComponent<Button>("SquadButton");
        }

        /// <summary>
        /// The buttons array may contain null; FriendsPopup passes null for a squad button it won't
        /// offer, and a null entry matches no button.
        /// </summary>
        public void ApplyModel(string characterName, int level, string status, params Button[] buttons)
        {
            _name.text = characterName;
            _level.text = level.ToString();
            _status.text = status;
            // Each of the six buttons is active only if it appears in the array. Example: passing
            // RemoveButton and null shows Remove alone. Listeners are not touched here.
            foreach (var button in new[] {AcceptButton, RejectButton, CancelButton, RemoveButton, InviteButton, SquadButton})
            {
                button.gameObject.SetActive(System.Array.IndexOf(buttons, button) >= 0);
            }
        }
    }
}
