/*
 * Request body with the same fields and JSON keys as the folder response. Unset properties are
 * written as JSON nulls under default serializer settings.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeFolderRequest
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
