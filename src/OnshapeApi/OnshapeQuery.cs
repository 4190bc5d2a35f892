/*
 * One query entry: an integer type code, its type name, and the message with the query details.
 */
using System;
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeQuery
    {
        // Properties

        [JsonProperty("type")]
        public int Type { get; set; }

        [JsonProperty("typeName")]
        public string TypeName { get; set; }

        [JsonProperty("message")]
        public OnshapeQueryMessage Message { get; set; }
    }
}
