/*
 * A document version: the body that creates one from a workspace, and an entry of the document's
 * version list.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeVersion
    {
        [JsonProperty("documentId")]
        public string DocumentId { get; set; }
        [JsonProperty("workspaceId")]
        public string WorkspaceId { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
