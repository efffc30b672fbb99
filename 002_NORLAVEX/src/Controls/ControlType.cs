/*
 * Control schemes numbered explicitly from 1, so no member has the default value 0.
 */
namespace NORLAVEX.Controls
{
    public enum ControlType
    {
        Keyboard = 1,
        Tilt = 2,
        Joystick1 = 3,
        Joystick2 = 4,
        Joystick3 = 5,
        Combine = 6,
        Bot = 7,
        Network = 8,
        Touchpad = 9,
        AutoJoystick = 10
    }
}
