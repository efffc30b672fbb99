/*
 * Request to leave a team; it declares no fields of its own.
 */
namespace NORLAVEX.Lobby.Rest.Api.Team
{
	
	public class TeamLeaveRequest : Convertable<TeamLeaveRequest>
	{
	}
}
