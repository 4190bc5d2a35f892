/*
 * Wraps an array of metadata properties under the "properties" key.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeMetadata
    {
        // Properties

        [JsonProperty("properties")]
        public OnshapeMetadataProperty[] Properties { get; set; }
    }
}
