/*
 * Identifies one feature in a part studio by document, microversion or version, element and
 * feature id, along with its feature type string.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapePartStudioFeature
    {
        // Properties

        [JsonProperty("documentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// DocumentMicroversion and DocumentVersion are independent strings; nothing here requires
        /// either one or ties them together.
        /// </summary>
        [JsonProperty("documentMicroversion")]
        public string DocumentMicroversion { get; set; }

        [JsonProperty("documentVersion")]
        public string DocumentVersion { get; set; }
    
        [JsonProperty("elementId")]
        public string ElementId { get; set; }

        [JsonProperty("featureId")]
        public string FeatureId { get; set; }

        [JsonProperty("featureType")]
        public string FeatureType { get; set; }
    }
}
