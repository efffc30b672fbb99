// Stand-in for the game's server: the program. Serves the lobby REST API under /api/ and the CDN files
// under /cdn/ on http://127.0.0.1:PORT/. Options: --port (env NORLAVEX_PORT, default 5080), --min-version
// (env NORLAVEX_MIN_VERSION, default 1.0.0), --resources (default: 002_NORLAVEX/Resources found upwards),
// --maintenance (env NORLAVEX_MAINTENANCE=1: every REST call answers 503), --blocked-addresses A,B (env
// NORLAVEX_BLOCKED_ADDRESSES: calls from those client addresses answer 451), --delay SECONDS (env NORLAVEX_DELAY:
// each REST reply waits that long, as a slow server does). Battles (UDP on 127.0.0.1): --battle-port (env
// NORLAVEX_BATTLE_PORT, default a free one), --join-time, --wait-time, --battle-time SECONDS (the design data's
// CommonSoloSettings by default), --bots N (default 1).
using System;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = int.Parse(Option(args, "--port", "NORLAVEX_PORT", "5080"));
            var server = new Server(port, Option(args, "--min-version", "NORLAVEX_MIN_VERSION", "1.0.0"),
                Option(args, "--resources", null, null));
            server.Maintenance = args.Contains("--maintenance") || Environment.GetEnvironmentVariable("NORLAVEX_MAINTENANCE") == "1";
            server.BlockedAddresses.UnionWith(Option(args, "--blocked-addresses", "NORLAVEX_BLOCKED_ADDRESSES", string.Empty)
                .Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries));
            server.Delay = TimeSpan.FromSeconds(double.Parse(Option(args, "--delay", "NORLAVEX_DELAY", "0"), CultureInfo.InvariantCulture));
            server.Battles.ListenPort = int.Parse(Option(args, "--battle-port", "NORLAVEX_BATTLE_PORT", "0"));
            server.Battles.JoinTime = Seconds(args, "--join-time", server.Battles.JoinTime);
            server.Battles.WaitTime = Seconds(args, "--wait-time", server.Battles.WaitTime);
            server.Battles.BattleTime = Seconds(args, "--battle-time", server.Battles.BattleTime);
            server.Battles.Bots = int.Parse(Option(args, "--bots", null, server.Battles.Bots.ToString()));
            server.Start();
            Console.WriteLine("Game server stand-in on " + server.BaseUrl + " (REST " + server.RestBaseUrl + ", CDN "
                + server.CdnBaseUrl + "), min version " + server.MinVersion + ", battles on udp " + server.Battles.Host + ":"
                + server.Battles.Port);
            server.Run();
        }

        private static TimeSpan Seconds(string[] args, string name, TimeSpan fallback)
        {
            var value = Option(args, name, null, null);
            return value == null ? fallback : TimeSpan.FromSeconds(double.Parse(value, CultureInfo.InvariantCulture));
        }

        private static string Option(string[] args, string name, string variable, string fallback)
        {
            var index = Array.IndexOf(args, name);
            if (index >= 0 && index + 1 < args.Length)
            {
                return args[index + 1];
            }

            var value = variable == null ? null : Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
