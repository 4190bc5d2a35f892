/*
 * Identifies a material library by its document, version, element and element microversion ids,
 * serialized under the camelCase keys set by JsonProperty.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Needed to call createMaterialLibrary
    public class OnshapeLibraryReference
    {
        [JsonProperty("versionId")]
        public string VersionId { get; set; }
        [JsonProperty("elementId")]
        public string ElementId { get; set; }
        [JsonProperty("documentId")]
        public string DocumentId { get; set; }
        [JsonProperty("elementMicroversionId")]
        public string ElementMicroversionId { get; set; }
    }
}
