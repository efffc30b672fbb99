/*
 * Teammate readiness states; None is the default value.
 */
namespace NORLAVEX.Lobby.Rest.Api.Model
{
    public enum TeammateStatus
    {
        None, Ready, Battle
    }
}
