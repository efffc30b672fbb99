/*
 * Progress effect type with no fields of its own, only the inherited Time.
 */
namespace NORLAVEX.Battle.Effects.Domain
{
    public class ProgressEffect : Effect
    {
    }
}
