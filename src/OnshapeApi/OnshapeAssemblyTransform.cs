/*
 * Pairs a transform array with the occurrence paths it targets and an isRelative flag, all under
 * their JSON names.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace OnshapeApi
{
    public class OnshapeAssemblyTransform
    {
        [JsonProperty("isRelative")] public Boolean IsRelative { get; set; }
        [JsonProperty("occurrences")] public OnshapeAssemblyTransformOccurrence[] Occurrences { get; set; }
        [JsonProperty("transform")] public double[] Transform { get; set; }
    }
}
