/*
 * Describes one material property as a flat set of text fields. Every field is a string, Value
 * included, so a number travels as text. Unset fields serialize as null under default settings.
 */
using Newtonsoft.Json;

namespace OnshapeApi;

public class OnshapeMaterialPropertyRequest
{
    // Properties

    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("value")]
    public string Value { get; set; }

    [JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("displayName")]
    public string DisplayName { get; set; }

    [JsonProperty("units")]
    public string Units { get; set; }

    [JsonProperty("description")]
    public string Description { get; set; }

    [JsonProperty("category")]
    public string Category { get; set; }
}
