/*
 * Popup for a squad battle invitation. It shows the inviting character's name and lets the player
 * accept or reject through the team service. It closes itself when the service reports success or
 * when the invitation's deadline passes. Update checks the deadline every frame against the timer
 * manager's current time. Both buttons are disabled while a request is pending.
 */
#region Using Directives

using JetBrains.Annotations;
using SmartLocalization.Scripts.uGUI;
using NORLAVEX.Core.ZenjectUi.Presenters;
using NORLAVEX.Lobby.Rest.Api.Model;
using NORLAVEX.Lobby.Services;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;
using static NORLAVEX.Core.TimerManager;

#endregion

namespace NORLAVEX.Lobby.Popups.Squad
{
    public class SquadBattleInvitation : WindowPresenter<TeamInvite>
    {
        #region Fields
        
        /// <summary>
        /// Team service injected by Zenject; each call receives the invite data and OnSuccess as
        /// its callback.
        /// </summary>
        [Inject][UsedImplicitly] private ITeamService _teamService;
        
        private LocalizedTextMeshPro _invitationText;
        private Button _rejectButton;
        private Button _acceptButton;
        
        #endregion

        #region Bindings

        public override void BindComponents()
        {
            BindComponent("Description", out _invitationText);
            BindComponent("Reject", out _rejectButton);
            BindComponent("Accept", out _acceptButton);
        }

        #endregion
        
        protected override void Update()
        {
            base.Update();
            
            // The null check skips frames before Data is assigned; a deadline equal to the current
            // time already counts as expired.
            if (Data!=null && Data.Deadline <= CurrentTime)
            {
                Close();
            }
        }
        
        protected override void OnInit()
        {
            // Passes the inviting character's name as the argument of the localized description
            // text.
            _invitationText.UpdateArgs(Data.Character.Name);
        }

        protected override void OnStart()
        {
            _rejectButton.onClick.AddListener(OnRejectClick);
            _acceptButton.onClick.AddListener(OnAcceptClick);
            // Makes both buttons clickable each time the popup starts.
            SetActiveButtons(true);
        }

        protected override void OnDestroy()
        {
            _rejectButton.onClick.RemoveListener(OnRejectClick);
            _acceptButton.onClick.RemoveListener(OnAcceptClick);
            base.OnDestroy();
        }

        private void OnRejectClick()
        {
            SetActiveButtons(false);
            _teamService.RejectInvite(Data, OnSuccess);
        }
        

        private void OnAcceptClick()
        {
            SetActiveButtons(false);
            _teamService.AcceptInvite(Data, OnSuccess);
        }

        /// <summary>
        /// Called with false before each service request, so a second click cannot send another
        /// answer.
        /// </summary>
        private void SetActiveButtons(bool status)
        {
            _rejectButton.interactable = status;
            _acceptButton.interactable = status;
        }
        
        /// <summary>
        /// Passed to both service calls, so the popup closes only when the service invokes it.
        /// </summary>
        private void OnSuccess()
        {
            Close();
        }
    }
}
