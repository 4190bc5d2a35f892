/*
 * Describes one instance in an assembly as read from JSON through the JsonProperty names: the
 * document, version or microversion and element it comes from, its configuration, part identity,
 * name, revision and type. Both Boolean flags read false when the JSON omits them, and string
 * members stay null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace OnshapeApi
{
    public class OnshapeAssemblyInstance
    {
        [JsonProperty("configuration")] public string Configuration { get; set; }
        [JsonProperty("documentId")] public string DocumentId { get; set; }
        [JsonProperty("documentMicroversion")] public string DocumentMicroversion { get; set; }
        [JsonProperty("documentVersion")] public string DocumentVersion { get; set; }
        [JsonProperty("elementId")] public string ElementId { get; set; }
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("isStandardContent")] public Boolean IsStandardContent { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("partId")] public string PartId { get; set; }
        [JsonProperty("partNumber")] public string PartNumber { get; set; }
        [JsonProperty("revision")] public string Revision { get; set; }
        [JsonProperty("suppressed")] public Boolean Suppressed { get; set; }
        [JsonProperty("type")] public string Type { get; set; }
    }
}
