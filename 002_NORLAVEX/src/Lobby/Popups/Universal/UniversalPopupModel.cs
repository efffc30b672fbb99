/*
 * Holds which universal popup variant to show and the version-check outcome for it.
 */
using NORLAVEX.Lobby.Rest.Api.Model;

namespace NORLAVEX.Lobby.Popups.Universal
{
    public class UniversalPopupModel
    {
        public UniversalPopupType UniversalPopupType { get; set; }
        public VersionCheckResult VersionCheckResult { get; set; }
    }
}
