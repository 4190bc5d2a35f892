/*
 * Root assembly of a document: its document, microversion and element ids, the component
 * instances, and the occurrences.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeRootAssembly
    {
        // Properties

        [JsonProperty("documentId")]
        public string DocumentId { get; set; }

        [JsonProperty("documentMicroversion")]
        public string DocumentMicroversion { get; set; }

        [JsonProperty("elementId")]
        public string ElementId { get; set; }

        [JsonProperty("instances")]
        public OnshapeAssemblyInstance[] Instances { get; set; }

        /// <summary>
        /// Occurrences appear only on the root shape; the sub-assembly shape has none.
        /// </summary>
        [JsonProperty("occurrences")]
        public OnshapeAssemblyOccurence[] Occurrences { get; set; }
    }
}
