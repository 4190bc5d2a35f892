/*
 * Body for creating a document, also holding id, default workspace and default element id fields.
 * IsPublic is a plain bool, so it is always written and is false unless set.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeNewDocumentRequest
    {
        // Properties

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("parentId")]
        public string ParentId { get; set; }

        [JsonProperty("isPublic")]
        public bool IsPublic { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("defaultWorkspace")]
        public OnshapeDefaultWorkspaceResponse DefaultWorkspace { get; set; }

        [JsonProperty("defaultElementId")]
        public string DefaultElementId { get; set; }
    }
}
