/*
 * Represents one component placed in an assembly: the referenced file path, a placement transform,
 * the configuration used, a uniqueness key, a version and suppressed/ignore flags, stored under
 * the Json.NET keys shown.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi;
using OnshapeApi.Enums;
using Serilog;
using System;

namespace Monarch.Models
{
    public class AssemblyChild
    {
        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("")]
        public double[] Transform { get; set; }

        [JsonProperty("configuration")]
        public string ConfigurationName { get; set; }

        [JsonProperty("uniquenessValue")]
        public string UniquenessValue { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("suppressed")]
        public bool Suppressed { get; set; }

        [JsonProperty("ignore")]
        public bool Ignore { get; set; }

        public AssemblyChild() { }

        public AssemblyChild(string path, double[] transform, string configurationName, bool isSuppressed)
        {
            Path = path;
            // The uniqueness key starts as the path, so two children built from the same file
            // match until UniquenessValue is set to something else.
            UniquenessValue = path;
            Transform = transform;
            ConfigurationName = configurationName;
            Suppressed = isSuppressed;
        }
    }
}
