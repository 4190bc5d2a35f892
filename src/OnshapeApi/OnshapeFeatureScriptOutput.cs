using Newtonsoft.Json;

namespace OnshapeApi
{
    // Represents the data sent back from a query
    public class OnshapeFeatureScriptOutput
    {
        // Console output
        public string console { get; set; }
        // Notices 
        public OnshapeFeatureScriptNotice[] notices { get; set; }
        // Result object itself
        public object result { get; set; }
        // Serialiation version of the feature returned
        public string serializationVersion { get; set; }
        // Source microversion of the feature
        public string sourceMicroversion { get; set; }
    }
}
