/*
 * The only constructor takes the path, so Newtonsoft builds instances by matching the JSON "path"
 * key to that parameter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace OnshapeApi
{
    public class OnshapeAssemblyTransformOccurrence
    {
        [JsonProperty("path")] public string[] Path { get; set; }

        public OnshapeAssemblyTransformOccurrence(string[] path)
        {
            Path = path;
        }
    }
}
