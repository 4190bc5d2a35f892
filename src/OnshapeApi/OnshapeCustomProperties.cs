using Newtonsoft.Json;
using System.Collections.Generic;
using OnshapeApi.Enums;

namespace OnshapeApi
{
    // Represents a list of all requested custom properties and their metadata
    public class OnshapeCustomProperties
    {
        // Used for pagination, points to the previous page
        public string previous { get; set; }
        // Used for pagination, points to the next page
        public string next { get; set; }
        // Used for pagination, points to this page itself
        public string href { get; set; }
        // OnshapeCustomProperty collection. 
        public OnshapeCustomProperty[] items { get; set; }
    }

    // Represents a given custom property and its metadata
    public class OnshapeCustomProperty
    {
        // Denotes whether this custom property holds an array or a singular value
        [JsonProperty("array")]
        public bool Array { get; set; }
        // Describes the property for the UI
        [JsonProperty("description")]
        public object Description { get; set; }
        // Gives the MGMT type of the Owner of the custom property (company, workspace, etc.)
        [JsonProperty("ownerType")]
        public int OwnerType { get; set; }
        // Describes the datatype of the property value (number, text, bool, etc.)
        [JsonProperty("valueType")]
        public OnshapeCustomPropertyValueTypes_e ValueType { get; set; }
        // The entity id of the property's owner. This field is usually null.
        [JsonProperty("ownerId")]
        public string OwnerId { get; set; }
        // Denotes whether the property is editable in the UI
        [JsonProperty("assignable")]
        public bool Assignable { get; set; }
        // Denotes whether the property is editable in a version
        [JsonProperty("editableInVersion")]
        public bool EditableInVersion { get; set; }
        // Denotes whether the property is editable in a microversion
        [JsonProperty("editableInMicroversion")]
        public bool EditableInMicroversion { get; set; }
        // Denotes whether the property is driven by a microversion in the UI, and cannot be modified directly in UI
        [JsonProperty("uiReadonlyInMicroversion")]
        public bool UiReadonlyInMicroversion { get; set; }
        // Denotes whether the property is driven by a version in the UI, and cannot be modified directly in UI
        [JsonProperty("uiReadonlyInVersion")]
        public bool UiReadonlyInVersion { get; set; }
        // Gives the custom property's MGMT type name
        [JsonProperty("objectDefName")]
        public string ObjectDefName { get; set; }
        // If present, gives the mimeType of an attached blob
        [JsonProperty("blobMimeType")]
        public object BlobMimeType { get; set; }
        // Contains configuration info for the category property in the UI, as well as any default values
        [JsonProperty("categoryPropertyConfigInfo")]
        public OnshapeCategoryPropertyConfigInfo CategoryPropertyConfigInfo { get; set; }
        // Contains a breakdown of the different categories present for this property
        [JsonProperty("categorySummaryInfoList")]
        public List<OnshapeCategorySummaryInfo> CategorySummaryInfoList { get; set; }
        // Friendly name of the property for the UI
        [JsonProperty("name")]
        public string Name { get; set; }
        // The unique ID of the property
        [JsonProperty("id")]
        public string Id { get; set; }
        // This may be deprecated, but marks the address of the property on MGMT
        [JsonProperty("href")]
        public object Href { get; set; }
    }
}
