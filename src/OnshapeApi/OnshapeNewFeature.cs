/*
 * Envelope for adding a feature: the feature itself plus the serialization version and source
 * microversion strings sent with it.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeNewFeature
    {
        // Properties

        [JsonProperty("feature")]
        public OnshapeFeature Feature { get; set; }
        [JsonProperty("serializationVersion")]
        public string SerializationVersion { get; set; }
        [JsonProperty("sourceMicroversion")]
        public string SourceMicroversion { get; set; }
    }
}
