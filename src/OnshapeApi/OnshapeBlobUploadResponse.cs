/*
 * Result of a blob upload: the new id and its translation id.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeBlobUploadResponse
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("translationId")] public string TranslationId { get; set; }
    }
}
