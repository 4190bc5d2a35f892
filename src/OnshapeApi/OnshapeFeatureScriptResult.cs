using System.Collections.Generic;
using Newtonsoft.Json;

namespace OnshapeApi
{
    // partial of the output that says the type of return object and its format
    public class OnshapeFeatureScript
    {
        // The query that came in
        public string script { get; set; }
        // Queries that where returned from onshape that represent the object in the query
        public Dictionary<string, string[]>[] queries { get; set; }
        // Serialization version of the feature script
        public string serializationVersion { get; set; }
        // Source microversion of the feature script
        public string sourceMicroversion { get; set; }
        // What was used a console to output the data
        public string console { get; set; }
        // Notiecs returned by onshape
        public OnshapeFeatureScriptNotice[] notices { get; set; }
        // Result returned by onshape
        public OnshapeFeatureScriptResult result { get; set; }
    }
    // holds the message and type paramters from a query
    public class OnshapeFeatureScriptResult
    {
        // Value of the object returned from query
        public object message { get; set; }
        // The typ of the object returned by the query
        public object type { get; set; }
        // The typeName of the object returned by the query
        public object typeName { get; set; }
    }
}
