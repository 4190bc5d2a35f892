/*
 * Holds an element's name, id, type and units; Newtonsoft matches these lowercase names to the
 * JSON keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace OnshapeApi
{
    public class OnshapeAssemblyDoc
    {
        public string name { get; set; }
        public string angleUnits { get; set; }
        public string elementType { get; set; }
        public string id { get; set; }
        public string lengthUnits { get; set; }
    }
}
