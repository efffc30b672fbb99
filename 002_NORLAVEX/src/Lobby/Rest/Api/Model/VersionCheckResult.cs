/*
 * Outcomes of a client version check: Ok, update recommended, or update required.
 */
namespace NORLAVEX.Lobby.Rest.Api.Model
{
    public enum VersionCheckResult
    {
        Ok, UpdateRecommended, UpdateRequired
    }
}
