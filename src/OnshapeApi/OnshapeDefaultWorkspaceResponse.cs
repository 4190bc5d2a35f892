/*
 * Maps a workspace reference (its href, id and name) from the service's JSON.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeDefaultWorkspaceResponse
    {
        [JsonProperty("href")]
        public string Href { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
