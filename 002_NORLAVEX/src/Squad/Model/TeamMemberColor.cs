/*
 * Three team member colors: Blue is 0, Magenta is 1 and Red is 2.
 */
namespace NORLAVEX.Squad.Model
{
    public enum TeamMemberColor
    {
        Blue, Magenta, Red
    }
}
