/*
 * Maps one feature parameter as a numeric type, its type name and a message object.
 * OnshapeFeatureMessage.Parameters holds a list of these.
 */
using System;
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Base parameter class
    public class OnshapeFeatureParameter
    {
        [JsonProperty("type")]
        public int Type { get; set; }
        [JsonProperty("typeName")]
        public string TypeName { get; set; }
        [JsonProperty("message")]
        public OnshapeFeatureParameterMessage Message { get; set; }
    }
}
