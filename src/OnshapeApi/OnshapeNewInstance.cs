/*
 * Describes an assembly instance by pointing at a source document and element. It can also name a
 * part, feature, part number, revision, version, microversion or configuration.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeNewInstance
    {
        // Properties

        [JsonProperty("configuration")]
        public string ConfigurationName { get; set; }

        [JsonProperty("documentId")]
        public string DocumentId { get; set; }

        [JsonProperty("elementId")]
        public string ElementId { get; set; }

        [JsonProperty("featureId")]
        public string FeatureId { get; set; }

        /// <summary>
        /// The C# name IncludedPartTypes differs from the JSON key includePartTypes, and
        /// ConfigurationName above maps to "configuration". Match payloads by key, not by property
        /// name.
        /// </summary>
        [JsonProperty("includePartTypes")]
        public string[] IncludedPartTypes { get; set; }

        /// <summary>
        /// These four flags are plain bools, so each is always written and is false when left
        /// unset.
        /// </summary>
        [JsonProperty("isAssembly")]
        public bool IsAssembly { get; set; }

        [JsonProperty("isHidden")]
        public bool IsHidden { get; set; }

        [JsonProperty("isSuppressed")]
        public bool IsSuppressed { get; set; }

        [JsonProperty("isWholePartStudio")]
        public bool IsWholePartStudio { get; set; }

        [JsonProperty("microversionId")]
        public string MicroversionId { get; set; }

        [JsonProperty("partId")]
        public string PartId { get; set; }

        [JsonProperty("partNumber")]
        public string PartNumber { get; set; }

        [JsonProperty("revision")]
        public string Revision { get; set; }

        [JsonProperty("versionId")]
        public string VersionId { get; set; }
    }
}
