/*
 * Query details that name geometry through ids, a second geometry id, a path, a node or feature
 * id, query data or a query string. Entity and body type are given as text.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeQueryMessage
    {
        // Properties

        [JsonProperty("secondGeometryId")]
        public string SecondGeometryId { get; set; }

        [JsonProperty("inferenceType")]
        public string InferenceType { get; set; }

        /// <summary>
        /// GeometryIds and Path are arrays that stay null when the payload leaves them out.
        /// </summary>
        [JsonProperty("geometryIds")]
        public string[] GeometryIds { get; set; }

        [JsonProperty("path")]
        public string[] Path { get; set; }

        /// <summary>
        /// HasUserCode is a plain bool and is always written, false by default.
        /// </summary>
        [JsonProperty("hasUserCode")]
        public bool HasUserCode { get; set; }

        [JsonProperty("nodeId")]
        public string NodeId { get; set; }

        [JsonProperty("featureId")]
        public string FeatureId { get; set; }

        [JsonProperty("queryData")]
        public string QueryData { get; set; }

        [JsonProperty("entityType")]
        public string EntityType { get; set; }

        [JsonProperty("bodyType")]
        public string BodyType { get; set; }

        [JsonProperty("queryString")]
        public string QueryString { get; set; }
    }
}
