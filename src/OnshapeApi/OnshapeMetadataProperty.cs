/*
 * Holds one metadata property. Only value and propertyId take part in JSON. The three ignored
 * fields are never read from a payload and are set and read by code alone. Clone returns a
 * separate object with the fields it lists.
 */
using System;
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeMetadataProperty : ICloneable
    {
        [JsonIgnore]
        public int? PropertySource { get; set; }

        [JsonIgnore]
        public string Name { get; set; }

        [JsonIgnore]
        public string PropertyDisplayName { get; set; }

        [JsonProperty("value")]
        public object Value { get; set; }

        [JsonProperty("propertyId")]
        public string PropertyId { get; set; }

        public object Clone()
        {
            // The copy is shallow: when Value holds a reference type, the original and the clone
            // share the same object.
            return new OnshapeMetadataProperty
            {
                Value = Value,
                PropertySource = PropertySource,
                Name = Name,
                PropertyDisplayName = PropertyDisplayName,
                PropertyId = PropertyId
            };
        }
    }
}
