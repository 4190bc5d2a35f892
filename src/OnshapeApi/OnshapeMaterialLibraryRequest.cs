/*
 * Has the same shape as OnshapeMaterialInformation, but the library reference is an
 * OnshapeLibraryReference that also carries the element microversion id. The LibraryName
 * initializer applies unless the JSON or the caller sets another value.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace OnshapeApi
{
    public class OnshapeMaterialLibraryRequest
    {
        [JsonProperty("libraryReference")]
        public OnshapeLibraryReference LibraryReference { get; set; }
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
