/*
 * Maps feature specs and the notices returned from FeatureScript calls, along with serialization
 * and source microversion details.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeFeatureSpec
    {
        // Feature specs returned by Onshape
        public object[] featureSpecs { get; set; }
        // Serialization version of the featurespec
        public string serializationVersion { get; set; }
        // Source microversion of the the feature
        public string sourceMicroversion { get; set; }
    }

    /// <summary>
    /// Only level and type are strings. message, stackTrace and tryNode are untyped, so they arrive
    /// as raw JSON tokens for callers to inspect.
    /// </summary>
    public class OnshapeFeatureScriptNotice
    {
        public string level { get; set; }
        public object message { get; set; }
        public object[] stackTrace { get; set; }
        public object tryNode { get; set; }
        public string type { get; set; }
    }
}
