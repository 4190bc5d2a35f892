/*
 * Models category and custom property metadata exchanged as JSON.
 * OnshapeCategoryPropertyConfigInfo describes one property's settings.
 * OnshapeCategoryPropertyResponse carries only a property id. OnshapeCategorySummaryInfo describes
 * a category with its owner, publish state and object types. Most optional settings are typed
 * object, so any JSON shape, including null, deserializes without a type mismatch.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using OnshapeApi.Enums;

namespace OnshapeApi
{
    public class OnshapeCategoryPropertyConfigInfo
    {
        /// <summary>
        /// Object-typed members keep whatever Newtonsoft produces for the token: a number or string
        /// as a primitive, nested JSON as a token object, and null when the key is absent.
        /// </summary>
        [JsonProperty("defaultValue")] public object DefaultValue { get; set; }
        [JsonProperty("displayName")] public object DisplayName { get; set; }
        [JsonProperty("computedPropertyFunctionNamespace")] public object ComputedPropertyFunctionNamespace { get; set; }
        [JsonProperty("computedPropertyFunctionName")] public object ComputedPropertyFunctionName { get; set; }
        [JsonProperty("computedPropertyFunctionURL")] public object ComputedPropertyFunctionURL { get; set; }
        [JsonProperty("computedAssemblyPropertyAggregatedPropertyId")] public object ComputedAssemblyPropertyAggregatedPropertyId { get; set; }
        [JsonProperty("computedAssemblyPropertyFilterPropertyId")] public object ComputedAssemblyPropertyFilterPropertyId { get; set; }
        [JsonProperty("computedAssemblyPropertySecondaryPropertyId")] public object ComputedAssemblyPropertySecondaryPropertyId { get; set; }
        [JsonProperty("computedAssemblyPropertyFilterInverted")] public Boolean ComputedAssemblyPropertyFilterInverted { get; set; }
        [JsonProperty("computedAssemblyPropertyAggregationOperator")] public int ComputedAssemblyPropertyAggregationOperator { get; set; }
        [JsonProperty("computedAssemblyPropertyMissingValuePolicy")] public int ComputedAssemblyPropertyMissingValuePolicy { get; set; }
        [JsonProperty("computedAssemblyPropertyErrorValuePolicy")] public int ComputedAssemblyPropertyErrorValuePolicy { get; set; }
        [JsonProperty("minLength")] public object MinLength { get; set; }
        [JsonProperty("maxLength")] public object MaxLength { get; set; }
        [JsonProperty("pattern")] public object Pattern { get; set; }
        /// <summary>
        /// These initializers equal the CLR defaults, so a missing key and an explicit false or 0
        /// read the same for Required, QuantityType, Multivalued and Multiline.
        /// </summary>
        [JsonProperty("required")] public Boolean Required { get; set; } = false;
        /// <summary>
        /// With default Newtonsoft settings this enum is written as its number, and it can be read
        /// from either a number or a member name.
        /// </summary>
        [JsonProperty("publishState")] public OnshapeCustomPropertyPublishStates_e PublishState { get; set; }
        [JsonProperty("computedPartPropertyConfig")] public object ComputedPartPropertyConfig { get; set; }
        [JsonProperty("quantityType")] public int QuantityType { get; set; } = 0;
        [JsonProperty("enumValues")] public object EnumValues { get; set; }
        [JsonProperty("computedAssemblyPropertyConfig")] public object ComputedAssemblyPropertyConfig { get; set; }
        [JsonProperty("maxValue")] public object MaxValue { get; set; }
        [JsonProperty("minValue")] public object MinValue { get; set; }
        [JsonProperty("multivalued")] public Boolean Multivalued { get; set; } = false;
        [JsonProperty("maxCount")] public object MaxCount { get; set; }
        [JsonProperty("minCount")] public object MinCount { get; set; }
        [JsonProperty("minDate")] public object MinDate { get; set; }
        [JsonProperty("maxDate")] public object MaxDate { get; set; }
        [JsonProperty("multiline")] public Boolean Multiline { get; set; } = false;
    }

    public class OnshapeCategoryPropertyResponse
    {
        /// <summary>
        /// Newtonsoft picks a public parameterless constructor when one exists, so deserialization
        /// comes through here and then sets Id from the JSON.
        /// </summary>
        public OnshapeCategoryPropertyResponse()
        {
        }

        /// <summary>
        /// Lets callers build an instance that holds just an id.
        /// </summary>
        public OnshapeCategoryPropertyResponse(string id)
        {
            Id = id;
        }

        [JsonProperty("id")] public string Id { get; set; }
    }

    public class OnshapeCategorySummaryInfo
    {
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("ownerType")] public int OwnerType { get; set; }
        [JsonProperty("ownerId")] public string OwnerId { get; set; }
        /// <summary>
        /// PublishState is a plain int here, unlike the enum in the config info, and reads 0 when
        /// absent.
        /// </summary>
        [JsonProperty("publishState")] public int PublishState { get; set; } = 0;
        [JsonProperty("objectTypes")] public List<int> ObjectTypes { get; set; }
        [JsonProperty("defaultObjectType")] public int DefaultObjectType { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("href")] public object Href { get; set; }
    }
}
