/*
 * One occurrence in an assembly: a hidden flag, the path of strings leading to it and its
 * transform numbers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace OnshapeApi
{
    public class OnshapeAssemblyOccurence
    {
        [JsonProperty("hidden")] public Boolean Hidden { get; set; }
        [JsonProperty("path")] public string[] Path { get; set; }
        [JsonProperty("transform")] public double[] Transform { get; set; }
    }
}
