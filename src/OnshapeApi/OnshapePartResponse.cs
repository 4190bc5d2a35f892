/*
 * Describes one part: its body type, its document, element and part ids, its configuration, its
 * microversion and version strings, and its name, number and revision.
 */
using Newtonsoft.Json;

namespace OnshapeApi;

public class OnshapePartResponse
{
    [JsonProperty("bodyType")]
    public string BodyType { get; set; }

    [JsonProperty("configuration")]
    public string Configuration { get; set; }

    [JsonProperty("documentId")]
    public string DocumentId { get; set; }

    [JsonProperty("microversionId")]
    public string MicroversionId { get; set; }

    [JsonProperty("documentMicroversion")]
    public string DocumentMicroversion { get; set; }

    [JsonProperty("documentVersion")]
    public string DocumentVersion { get; set; }

    [JsonProperty("elementId")]
    public string ElementId { get; set; }

    /// <summary>
    /// IsStandardContent and IsHidden are plain bools, so a reply that leaves them out reads as
    /// false, and both are always written when serialized.
    /// </summary>
    [JsonProperty("isStandardContent")]
    public bool IsStandardContent { get; set; }

    [JsonProperty("isHidden")]
    public bool IsHidden { get; set; }
        
    [JsonProperty("partId")]
    public string PartId { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("partNumber")]
    public string PartNumber { get; set; }

    [JsonProperty("revision")]
    public string Revision { get; set; }
}
