// Stand-in for LunarConsolePlugin (Lunar Mobile Console): there is no on-device console, so
// registered actions are simply not shown.
using System;

namespace LunarConsolePlugin
{
    public static class LunarConsole
    {
        public static void RegisterAction(string name, Action action)
        {
        }

        public static void UnregisterAction(Action action)
        {
        }
    }
}
