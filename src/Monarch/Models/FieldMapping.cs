/*
 * Describes how one SolidWorks property maps to an Onshape property, and groups these mappings
 * into part, assembly and drawing lists. Several flags are computed rather than stored. IsComplex,
 * IncludeInOnshape and IsTableMapping are recalculated on every read, so cloning or deserializing
 * a mapping only needs to carry the underlying fields. A mapping either holds a single Value or a
 * lookup table, depending on which constructor is used.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi.Enums;
using System;
using System.Collections.Generic;

namespace Monarch.Models
{
    public class FieldMapping
    {
        /// <summary>
        /// Reading this requires SolidworksPropertyName to be set, because calling Contains on a
        /// null string throws. For example, "{Part} {Rev}" is complex and "Material" is not.
        /// </summary>
        [JsonProperty("isComplex")]
        public bool IsComplex { get { return SolidworksPropertyName.Contains("{"); } }

        [JsonProperty("onshapePropertyId")]
        public string OnshapePropertyId { get; set; }
        
        [JsonProperty("onshapePropertyName")]
        public string OnshapePropertyName { get; set; }
        
        [JsonProperty("solidworksPropertyName")]
        public string SolidworksPropertyName { get; set; }
        
        [JsonProperty("solidworksPropertyCategory")]
        public SolidworksPropertyCategories_e SolidworksPropertyCategory { get; set; }
        
        [JsonProperty("value")]
        public string Value { get; set; }
        
        [JsonProperty("valueType")]
        public string ValueTypeString { get; set; }

        /// <summary>
        /// Only the string form is serialized. Enum.Parse accepts either a member name or a number,
        /// and the setter always writes the number, so a member whose value is 3 is stored as "3".
        /// Reading this before ValueTypeString holds a valid name or number throws.
        /// </summary>
        [JsonIgnore]
        public OnshapeCustomPropertyValueTypes_e ValueType
        {
            get { return (OnshapeApi.Enums.OnshapeCustomPropertyValueTypes_e)Enum.Parse(typeof(OnshapeCustomPropertyValueTypes_e), ValueTypeString); }
            set { ValueTypeString = ((int)value).ToString(); }
        } 

        [JsonProperty("isDocumentName")]
        public bool IsDocumentName { get; set; }

        [JsonProperty("isUniqueness")]
        public bool IsUniqueness { get; set; }

        [JsonProperty("isIgnoreProperty")]
        public bool IsIgnoreProperty { get; set; }

        [JsonProperty("isRevision")]
        public bool IsRevision { get; set; }

        /// <summary>
        /// This is true only when none of the four role flags is set. For example, IsRevision =
        /// true makes it false, even if the other flags are false.
        /// </summary>
        [JsonProperty("includeInOnshape")]
        public bool IncludeInOnshape { get { return !IsDocumentName && !IsIgnoreProperty && !IsUniqueness && !IsRevision; } }

        [JsonProperty("ignoreMode")]
        public string IgnoreMode { get; set; }

        /// <summary>
        /// This becomes true as soon as the table has one entry. The value comes from the
        /// dictionary each time, so adding or removing keys changes it.
        /// </summary>
        [JsonProperty("isTableMapping")]
        public bool IsTableMapping { get { return MappingTable.Keys.Count > 0; } }
        
        /// <summary>
        /// A mapping created by the parameterless constructor or by deserialization defaults to
        /// true unless the JSON says otherwise.
        /// </summary>
        [JsonProperty("defaultToCustom")]
        public bool DefaultToCustom { get; set; } = true;

        [JsonProperty("mappingTable")]
        public Dictionary<string, string> MappingTable { get; set; } = new Dictionary<string, string>();

        public FieldMapping(string onshapePropertyId, string onshapePropertyName, string solidworksPropertyName, SolidworksPropertyCategories_e solidworkspropertycategory, bool defaultToCustom, string value = "", string valueType = "")
        {
            OnshapePropertyId = onshapePropertyId;
            OnshapePropertyName = onshapePropertyName;
            SolidworksPropertyName = solidworksPropertyName;
            SolidworksPropertyCategory = solidworkspropertycategory;
            ValueTypeString = valueType;
            Value = value;
            DefaultToCustom = defaultToCustom;
            // A mapping built with a single value always starts with an empty table, so
            // IsTableMapping is false.
            MappingTable = new();
        }

        public FieldMapping(string onshapePropertyId, string onshapePropertyName, string solidworksPropertyName, SolidworksPropertyCategories_e solidworkspropertycategory, bool defaultToCustom,  Dictionary<string, string> table, string valueType = "")
        {
            OnshapePropertyId = onshapePropertyId;
            OnshapePropertyName = onshapePropertyName;
            SolidworksPropertyName = solidworksPropertyName;
            SolidworksPropertyCategory = solidworkspropertycategory;
            ValueTypeString = valueType;
            DefaultToCustom = defaultToCustom;
            // The caller's dictionary is kept by reference, so later edits the caller makes to it
            // also change this mapping. Value is left unset in this form.
            MappingTable = table;
        }

        public FieldMapping Clone()
        {
            // This copies every settable property, and the computed flags re-derive from the
            // copies. MappingTable is assigned as the same dictionary, so the clone and the
            // original share one table.
            return new()
            {
                DefaultToCustom = DefaultToCustom,
                IgnoreMode = IgnoreMode,
                IsDocumentName = IsDocumentName,
                IsIgnoreProperty = IsIgnoreProperty,
                IsRevision = IsRevision,
                IsUniqueness = IsUniqueness,
                MappingTable = MappingTable,
                OnshapePropertyId = OnshapePropertyId,
                OnshapePropertyName = OnshapePropertyName,
                SolidworksPropertyCategory = SolidworksPropertyCategory,
                SolidworksPropertyName = SolidworksPropertyName,
                Value = Value,
                ValueTypeString = ValueTypeString
            };
        }

        public FieldMapping() { }
    }

    /// <summary>
    /// Holds one mapping list per document kind. Each list starts empty.
    /// </summary>
    public class FieldMappings
    {
        [JsonProperty("partMappings")]
        public List<FieldMapping> PartMappings { get; set; } = new List<FieldMapping>();

        [JsonProperty("assemblyMappings")]
        public List<FieldMapping> AssemblyMappings { get; set; } = new List<FieldMapping>();

        [JsonProperty("drawingMappings")]
        public List<FieldMapping> DrawingMappings { get; set; } = new List<FieldMapping>();

        /// <summary>
        /// A null list is treated as empty and gives a zero-length array. Otherwise the result
        /// holds one clone per mapping in the original order: three mappings give a three-element
        /// array. The clones still share their mapping tables with the originals.
        /// </summary>
        public static FieldMapping[] CloneMappings(List<FieldMapping> mappings)
        {
            List<FieldMapping> clonedMappings = new();
            foreach (FieldMapping fm in mappings ?? new List<FieldMapping>())
            {
                clonedMappings.Add(fm.Clone());
            }
            // The clones are copied into an array sized to the clone count, so every slot is
            // filled.
            int i = 0;
            FieldMapping[] output = new FieldMapping[clonedMappings.Count];
            foreach(FieldMapping fm in clonedMappings)
            {
                output[i] = fm;
                i++;
            }
            return output;
        }

        public FieldMappings() { }
    }

}
