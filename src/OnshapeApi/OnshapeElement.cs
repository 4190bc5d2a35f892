/*
 * Maps one element's metadata from the service's JSON: its type, id, name, file name,
 * microversion, and the length, angle and mass units it uses. Every field is a string, so a value
 * the service sends as a JSON object or array makes deserialization throw.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Builds the partstudio reference object
    public class OnshapeElement
    {
        [JsonProperty("lengthUnits")]
        public string LengthUnits { get; set; }
        [JsonProperty("angleUnits")]
        public string AngleUnits { get; set; }
        [JsonProperty("massUnits")]
        public string MassUnits { get; set; }
        [JsonProperty("type")]
        public string Type { get; set; }
        [JsonProperty("elementType")]
        public string ElementType { get; set; }
        [JsonProperty("filename")]
        public string Filename { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("dataType")]
        public string DataType { get; set; }
        [JsonProperty("thumbnails")]
        public string Thumbnails { get; set; }
        /// <summary>
        /// The element's microversion at the time of the response, kept as an opaque string.
        /// </summary>
        [JsonProperty("microversionId")]
        public string MicroversionId { get; set; }
        [JsonProperty("thumbnailInfo")]
        public string ThumbnailInfo { get; set; }
        [JsonProperty("foreignDataId")]
        public string ForeignDataId { get; set; }
        [JsonProperty("unupdatable")]
        public string Unupdatable { get; set; }
        [JsonProperty("specifiedUnit")]
        public string SpecifiedUnit { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
