/*
 * Flattens the nested result of a FeatureScript evaluation into a list of attribute maps.
 * ParseFeatureScriptOutput walks three levels of wrappers, each keeping its payload in a "message"
 * object whose "value" array holds the next level. Each innermost map becomes one dictionary from
 * attribute name to value. Array values go through ConvertToCorrectType, which with ConvertToArray
 * and ConvertToDictionary recursively turns JSON tokens into object arrays, dictionaries and plain
 * values. The helpers share no state, and the parse fills only the attributes member of
 * InstanceAttributes.
 */
using Newtonsoft.Json.Linq;
using Serilog;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net.Sockets;
using Newtonsoft.Json;
using System.Text.Json;
using OnshapeApi.Enums;

namespace OnshapeApi
{
    public class InstanceAttributes
    {
        public OnshapeAssemblyInstance instance { get; set; }
        public OnshapeDoc onshapeDoc { get; set; }
        public Dictionary<Object, Object>[] attributes { get; set; }
    }

    public static class FeatureScriptOutput
    {
        public static InstanceAttributes ParseFeatureScriptOutput(OnshapeFeatureScript fs)
        {
            InstanceAttributes outputAttributes = new InstanceAttributes();
            // Any exception inside, such as a missing key, a failed cast, or two attributes with
            // the same name in one map (Dictionary.Add throws), reaches the empty catch. In that
            // case attributes stays null and nothing partial is kept.
            try
            {
                JObject messageValue = (JObject)fs.result.message;
                JArray parameterWrapper = messageValue.Value<JArray>("value");
                var output = new List<Dictionary<Object, Object>>();
                // At the outer level, each entry's message.value array lists features, and the
                // dictionaries from all entries go into the one output list, so the boundaries
                // between entries are not kept.
                foreach (JObject valueResult in parameterWrapper)
                {
                    var parsedIntermediateValue = new List<Dictionary<Object, Object>>();
                    Dictionary<Object, Object> element = valueResult.ToObject<Dictionary<Object, object>>();
                    Object parameterMessage = element["message"];
                    JArray featureWrapper = (JArray) ((JObject)parameterMessage).ToObject<Dictionary<Object, object>>()["value"];

                    foreach (JObject feature in featureWrapper)
                    {
                        Dictionary<Object, Object> onshapeAttributeContainer = new Dictionary<Object, Object>();
                        JObject parsedFeature = (JObject)feature.ToObject<Dictionary<Object, Object>>()["message"];
                        JArray mapItemValues = (JArray)parsedFeature.ToObject<Dictionary<Object, Object>>()["value"];

                        foreach (JObject mapItem in mapItemValues) 
                        {
                            JObject mapItemValue = (JObject)mapItem.ToObject<Dictionary<Object, Object>>()["message"];
                            // The attribute name is the string at key.message.value and its value
                            // sits at value.message.value; a name that is not a string fails the
                            // cast.
                            string onshapeAttributeName = (string)((JObject)((JObject)mapItemValue.ToObject<Dictionary<Object, Object>>()["key"]).ToObject<Dictionary<Object, Object>>()["message"]).ToObject<Dictionary<Object, Object>>()["value"];
                            object onshapeAttributeValue = ((JObject)((JObject)mapItemValue.ToObject<Dictionary<Object, Object>>()["value"]).ToObject<Dictionary<Object, Object>>()["message"]).ToObject<Dictionary<Object, Object>>()["value"];

                            // Only arrays are converted here; other values are stored as ToObject
                            // produced them, and a null value passes the check unchanged.
                            if(onshapeAttributeValue?.GetType() == typeof(JArray))
                                onshapeAttributeValue = ConvertToCorrectType(onshapeAttributeValue);

                            onshapeAttributeContainer.Add(onshapeAttributeName, onshapeAttributeValue);
                        }

                        output.Add(onshapeAttributeContainer);
                    }
                }

                outputAttributes.attributes = output.ToArray();
            }
            catch (System.Exception)
            {
            }

            return outputAttributes;
        }

        /// <summary>
        /// Converts element by element, so nested arrays and objects are converted recursively; an
        /// empty array gives an empty object[].
        /// </summary>
        private static object[] ConvertToArray(object input)
        {
            JArray inputArray = (JArray)input;
            object[] output = new object[inputArray.Count];

            for (int i = 0; i < output.Length; i++)
            {
                output[i] = ConvertToCorrectType(inputArray[i]);
            }

            return output;
        }

        private static Dictionary<object, object> ConvertToDictionary(object input)
        {
            Dictionary<Object, Object> output = ((JObject)input).ToObject<Dictionary<Object, object>>();

            Dictionary<Object, Object> outputDictionary;
            // Handles three shapes. A typed wrapper with message, typeName and type keys is
            // unwrapped to its message and its entries are converted, e.g. {type, typeName,
            // message:{value:5}} becomes {value:5}. An object with exactly the keys key and value
            // becomes a one-entry dictionary, e.g. {key:"a", value:1} gives {"a":1}. Any other
            // object has each value converted under its own key.
            if(output.ContainsKey("message") && output.ContainsKey("typeName") && output.ContainsKey("type"))
            {
                outputDictionary = ((JObject)output["message"]).ToObject<Dictionary<Object, Object>>();
            }
            else if (output.ContainsKey("key") && output.ContainsKey("value") && output.Count == 2)
            {
                Dictionary<Object, Object> keyValueResult = new Dictionary<Object, Object>();
                keyValueResult[ConvertToCorrectType(output["key"])] = ConvertToCorrectType(output["value"]);
                return keyValueResult;
            }
            else
            {
                outputDictionary = output;
            }

            var resultDictionary = new Dictionary<Object, Object>();
            foreach (Object key in outputDictionary.Keys)
            {
                resultDictionary[key] = ConvertToCorrectType(outputDictionary[key]);               
            }

            return resultDictionary; 
        }

        private static object ConvertToCorrectType(object input)
        {
            // Dispatches on the exact token type. JValue is unwrapped to its underlying value,
            // while null and values that are already plain objects fall through unchanged.
            if(input?.GetType() == typeof(JArray))
            {
                return ConvertToArray(input);
            }
            else if (input?.GetType() == typeof(JObject))
            {
                return ConvertToDictionary(input);
            }
            else if (input?.GetType() == typeof(JValue))
            {
                return ((JValue)input).Value;
            }
            else
                return input;
        }
    }
}
