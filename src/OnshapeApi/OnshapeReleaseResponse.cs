/*
 * Release reply holding the release's id, link, name and properties, plus the released items. Each
 * item names a part by document, element, workspace, version and configuration, and carries its
 * own metadata properties.
 */
using System;
using Newtonsoft.Json;

namespace OnshapeApi;

public class OnshapeReleaseResponse
{
    [JsonProperty("items")]
    public OnshapeReleaseItem[] Items { get; set; }

    [JsonProperty("id")]
    public string Id { get; set; }
    [JsonProperty("href")]
    public string Href { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("properties")]
    public OnshapeReleaseProperty[] Properties { get; set; }
}

/// <summary>
/// No JsonProperty attributes are used here, so the lower-case property names serve directly as
/// JSON keys.
/// </summary>
public class OnshapeReleaseProperty
{
    public string propertyId { get; set; }
    /// <summary>
    /// value is typed object, so what it holds at runtime depends on the JSON: a string, a number
    /// or a nested token.
    /// </summary>
    public object value { get; set; }
    public string name { get; set; }
}

public class OnshapeReleaseItem
{
    [JsonProperty("href")]
    public string Href { get; set; }

    [JsonProperty("configurationParams")]
    public string ConfigurationParams { get; set; }

    [JsonProperty("versionId")]
    public string VersionId { get; set; }

    [JsonProperty("partId")]
    public string PartId { get; set; }

    [JsonProperty("partNumber")]
    public string PartNumber { get; set; }

    [JsonProperty("documentId")]
    public string DocumentId { get; set; }

    [JsonProperty("elementId")]
    public string ElementId { get; set; }

    [JsonProperty("workspaceId")]
    public string WorkspaceId { get; set; }

    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("properties")]
    public OnshapeMetadataProperty[] Properties { get; set; }

    /// <summary>
    /// Starting with an empty array lets callers loop over Properties without a null check when the
    /// payload omits the key. An explicit null in the JSON still replaces it with null.
    /// </summary>
    public OnshapeReleaseItem()
    {
        Properties = Array.Empty<OnshapeMetadataProperty>();
    }
}
