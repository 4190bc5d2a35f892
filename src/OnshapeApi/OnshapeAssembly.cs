/*
 * Root of an assembly definition response: JsonProperty attributes map the parts, part studio
 * features, root assembly, subassemblies and occurrences arrays onto typed members, and any of
 * them missing from the JSON stays null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace OnshapeApi
{
    public class OnshapeAssembly
    {
        [JsonProperty("parts")] public OnshapePartResponse[] Parts { get; set; }
        [JsonProperty("partStudioFeatures")] public OnshapePartStudioFeature[] PartStudioFeatures { get; set; }
        [JsonProperty("rootAssembly")] public OnshapeRootAssembly RootAssembly { get; set; }
        [JsonProperty("subAssemblies")] public OnshapeSubAssembly[] SubAssemblies { get; set; }
        [JsonProperty("occurrences")] public OnshapeAssemblyOccurence[] Occurrences { get; set; }
    }
}
