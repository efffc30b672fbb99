/*
 * Every public overload funnels into Format and then into the Unity console call of matching
 * level; the short overloads tag the line with LogType.Debug and pass no arguments.
 */
using UnityEngine;

namespace Loging
{
    /// <summary>
    /// Writes tagged lines to the Unity console: "[Type] Sender: message". The message is a format
    /// string when arguments are given.
    /// </summary>
    public static class LogService
    {
        public static void Log(object sender, string message)
        {
            Log(sender, LogType.Debug, message);
        }

        public static void Log(object sender, LogType type, string format, params object[] args)
        {
            Debug.Log(Format(sender, type, format, args));
        }

        public static void Warning(object sender, string message)
        {
            Warning(sender, LogType.Debug, message);
        }

        public static void Warning(object sender, LogType type, string format, params object[] args)
        {
            Debug.LogWarning(Format(sender, type, format, args));
        }

        public static void Error(object sender, string message)
        {
            Error(sender, LogType.Debug, message);
        }

        public static void Error(object sender, LogType type, string format, params object[] args)
        {
            Debug.LogError(Format(sender, type, format, args));
        }

        private static string Format(object sender, LogType type, string format, object[] args)
        {
            // With no arguments the text is used as is, so braces in a plain message never reach
            // string.Format and cannot throw a FormatException.
            var message = args == null || args.Length == 0 ? format : string.Format(format, args);
            // The sender's runtime class name is printed, not its ToString; a null sender shows as
            // "null", e.g. Log(null, "hi") gives "[Debug] null: hi".
            return "[" + type + "] " + (sender?.GetType().Name ?? "null") + ": " + message;
        }
    }
}
