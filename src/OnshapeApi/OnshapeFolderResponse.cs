/*
 * Maps a folder returned by the service: its name, id and parent folder id, plus the owner id and
 * owner type, all as strings.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeFolderResponse
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("ownerId")]
        public string OwnerId { get; set; }
        [JsonProperty("ownerType")]
        public string OwnerType { get; set; }
        [JsonProperty("parentId")]
        public string ParentId { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
