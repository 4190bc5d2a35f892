/*
 * Models the message parts of feature parameters. OnshapeFeatureParameterMessage is one flat class
 * for several parameter message kinds, grouped by region, so members of a kind the JSON does not
 * carry keep their defaults. OnshapeArrayItem wraps an array entry's type number, type name and
 * message, and that message's Parameters array holds the nested parameters.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace OnshapeApi
{
    public class OnshapeFeatureParameterMessage
    {
        [JsonProperty("hasUserCode")] public Boolean HasUserCode { get; set; }
        [JsonProperty("parameterId")] public string ParameterId { get; set; }
        [JsonProperty("items")] public List<OnshapeArrayItem> Items { get; set; }
        [JsonProperty("queries")] public List<OnshapeQuery> Queries { get; set; }
        [JsonProperty("nodeId")] public string NodeId { get; set; }

        #region BTType-147
        /// <summary>
        /// Typed object so the value keeps its JSON form, whether a number, string, bool or nested
        /// token.
        /// </summary>
        [JsonProperty("value")] public Object Value { get; set; }
        [JsonProperty("enumName")] public string EnumName {  get; set; }
        #endregion

        #region BTType-149
        [JsonProperty("units")] public string Units { get; set; }
        [JsonProperty("expression")] public string Expression { get; set; }
        [JsonProperty("isInteger")] public Boolean IsInteger { get; set; }
        [JsonProperty("isNull")] public Boolean IsNull { get; set; }
        [JsonProperty("nullValue")] public string NullValue {  get; set; }
        #endregion

        #region BTType-2127
        [JsonProperty("configurationParameterIdToValue")] public Object ConfigurationParameterIdToValue { get; set; }
        #endregion

        #region BTType-1849
        /// <summary>
        /// Nested as a full OnshapeFeatureParameter rather than a string, so its JSON must match
        /// that class.
        /// </summary>
        [JsonProperty("microversion")] public OnshapeFeatureParameter Microversion { get; set; }
        #endregion

        #region BTType-1358
        [JsonProperty("theId")] public string TheId { get; set; }
        [JsonProperty("namespace")] public string Namespace { get; set; }
        #endregion
    }

    public class OnshapeArrayItem
    {
        [JsonProperty("type")] public int Type { get; set; }
        [JsonProperty("typeName")] public string TypeName { get; set; }
        [JsonProperty("message")] public OnshapeArrayItemMessage Message { get; set; }
    }

    public class OnshapeArrayItemMessage
    {
        [JsonProperty("hasUserCode")] public Boolean HasUserCode { get; set; }
        [JsonProperty("nodeId")] public string NodeId { get; set; }
        [JsonProperty("parameters")] public OnshapeFeatureParameter[] Parameters { get; set; }
    }
}
