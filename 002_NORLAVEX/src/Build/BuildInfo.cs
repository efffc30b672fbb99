/*
 * Loads the build's metadata at runtime from a JSON text asset in Resources and deserializes it
 * into this class with Json.NET. Load either returns the result or logs an error and throws, when
 * the asset is missing or the JSON fails to parse.
 */
using System;
using System.IO;
using Design.Model.Enums;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

namespace NORLAVEX.Build
{
    public class BuildInfo
    {
        private const string BuildInfoFileName = "BuildInfo.json";

        public DateTime BuildDateTime { get; set; }

        public string ProductName { get; set; }

        public string CompanyName { get; set; }

        public string BundleIdentifier { get; set; }

        public string BundleVersionName { get; set; }

        public int BundleVersionCode { get; set; }

        public string AssetBundleVersion { get; set; }

        public string Commit { get; set; }
        
        public string Environment { get; set; }

        public Platform? Platform { get; set; }
        
        public static BuildInfo Load()
        {
            // Resources.Load takes a path without extension, so the constant is stripped to
            // "BuildInfo" before the lookup.
            var asset = Resources.Load<TextAsset>(Path.GetFileNameWithoutExtension(BuildInfoFileName));

            if (asset == null)
            {
                Debug.LogError("Error loading build info file.");
                throw new FileNotFoundException("Unable to load build info asset");
            }

            // The text is read before the asset is released on the next line, so unloading cannot
            // affect what gets parsed.
            var text = asset.text;
            
            Resources.UnloadAsset(asset);
            
            BuildInfo result;
            
            try
            {
                result = JsonConvert.DeserializeObject<BuildInfo>(text);
            }
            catch (Exception e)
            {
                Debug.LogError("BuildInfo deserialization error: " + e.Message);
                // A bare throw keeps the original exception and stack trace after the message has
                // been logged.
                throw;
            }

            return result;
        }
    }
}
