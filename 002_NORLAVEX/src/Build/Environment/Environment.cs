/*
 * Builds the server API address for a named environment by putting the name into a fixed URL
 * template, and exposes both values read-only.
 */
using System;
using Design.Model.Enums;
using Newtonsoft.Json;

namespace NORLAVEX.Build.Environment
{
    public class Environment : IEnvironment
    {
        private const string FormatedUrl = "https://battle-{0}.game-server.example/api/";
        
        public Environment(string environmentName)
        {
            EnvironmentName = environmentName;
            // The name replaces {0}, so a name "x" yields a URL whose host starts with "battle-x".
            Url = String.Format(FormatedUrl, environmentName);
        }

        public string Url { get; }
        public string EnvironmentName { get; }
    }
}
