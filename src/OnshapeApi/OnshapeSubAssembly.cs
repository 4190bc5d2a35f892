/*
 * A sub-assembly's document, microversion, version and element ids with its instances. Unlike the
 * root shape, it carries a document version but no occurrences.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeSubAssembly
    {
        // Properties

        [JsonProperty("documentId")]
        public string DocumentId { get; set; }

        [JsonProperty("documentMicroversion")]
        public string DocumentMicroversion { get; set; }

        [JsonProperty("documentVersion")]
        public string DocumentVersion { get; set; }

        [JsonProperty("elementId")]
        public string ElementId { get; set; }

        [JsonProperty("instances")]
        public OnshapeAssemblyInstance[] Instances { get; set; }
    }
}
