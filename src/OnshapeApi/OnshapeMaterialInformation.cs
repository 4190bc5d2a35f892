/*
 * Describes a material to apply: its library, display name, id and property list. LibraryName
 * defaults to "Onshape Material Library" when nothing else is set. LibraryReference reuses the
 * library response type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace OnshapeApi
{
    // Used to set the material on an element
    public class OnshapeMaterialInformation
    {
        [JsonProperty("libraryReference")]
        public OnshapeMaterialLibraryResponse LibraryReference { get; set; }
        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("libraryName")]
        public string LibraryName { get; set; } = "Onshape Material Library";
        [JsonProperty("properties")]
        public List<OnshapeMaterialPropertyRequest> Properties { get; set; }
    }
}
