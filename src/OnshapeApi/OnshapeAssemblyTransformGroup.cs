/*
 * Groups instances with the single transform array they share, under their JSON names.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeAssemblyTransformGroup
    {
        [JsonProperty("instances")] public OnshapeNewInstance[] Instances { get; set; }
        [JsonProperty("transform")] public double[] Transform { get; set; }
    }
}
