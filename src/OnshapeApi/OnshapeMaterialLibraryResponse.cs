/*
 * Maps the material libraries enabled in a document. Each library gives its own name, its owner's
 * name, and the document, version and element that hold it.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Represents all material libraries enabled in the document, typically 3
    public class OnshapeMaterialLibraries
    {
        [JsonProperty("libraries")]
        public OnshapeMaterialLibraryResponse[] Libraries { get; set; }
    }

    // Represents a material library that is enabled in a given document
    public class OnshapeMaterialLibraryResponse
    {
        [JsonProperty("libraryName")]
        public string LibraryName { get; set; }
        [JsonProperty("ownerName")]
        public string OwnerName { get; set; }
        /// <summary>
        /// Together, the version, document and element ids locate the library. They match the
        /// fields of OnshapeLibraryReference.
        /// </summary>
        [JsonProperty("versionId")]
        public string VersionId { get; set; }
        [JsonProperty("documentId")]
        public string DocumentId { get; set; }
        [JsonProperty("elementId")]
        public string ElementId { get; set; }
        [JsonProperty("documentName")]
        public string DocumentName { get; set; }
    }
}
