/*
 * Maps a listing of tree entries, each giving a name, id, parent id and resource type, together
 * with a Next string returned alongside the items.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Builds the OnshapeGlobalTreeNode reference object, and points to the next level in the heirarchy.
    public class OnshapeGlobalTreeNode
    {
        [JsonProperty("next")]
        public string Next { get; set; }
        [JsonProperty("items")]
        public OnshapeGlobalTreeNodeItem[] Items { get; set; }
    }

    // Returns the items in the folders and their metadata
    public class OnshapeGlobalTreeNodeItem
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("parentId")]
        public string ParentId { get; set; }
        /// <summary>
        /// ResourceType is a plain string, so callers compare it as text to tell entry kinds apart.
        /// </summary>
        [JsonProperty("resourceType")]
        public string ResourceType { get; set; }
    }
}
