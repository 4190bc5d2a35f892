/*
 * Wraps an array of transform groups under the transformGroups key.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeAssemblyInstanceTransform
    {
        [JsonProperty("transformGroups")] public OnshapeAssemblyTransformGroup[] TransformGroups { get; set; }
    }
}
