/*
 * Four UI transition animation kinds, with Move as the default value.
 */
namespace NORLAVEX.Core.ZenjectUi.Transitions
{
    public enum AnimationType
    {
        Move,
        Scale,
        Fade,
        FadeText
    }
}
