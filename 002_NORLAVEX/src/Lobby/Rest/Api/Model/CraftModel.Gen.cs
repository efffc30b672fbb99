/*
 * Declares an empty model type with no members or JSON mapping.
 */
namespace NORLAVEX.Lobby.Rest.Api.Model
{
    
    
    public class CraftModel
    {
    }
}
