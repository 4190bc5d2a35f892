/*
 * Models a part studio's configuration as the service returns it: parameter definitions, the
 * values currently applied, and encoding details. OnshapeConfiguration holds arrays of
 * OnshapeConfigurationParameter, whose message carries range and naming data. It also holds
 * OnshapeCurrentConfiguration entries, whose message carries each applied value with its units and
 * expression. OnshapeConfigurationParameter can also be built by hand from an id and a value for a
 * request. No JsonProperty attributes are used, so the lowercase property names themselves are
 * matched to the JSON keys.
 *
 * Maps a part studio's feature list: the features, their states, and serialization and
 * microversion details. Each OnshapeFeature wraps an OnshapeFeatureMessage. That message nests
 * further OnshapeFeature arrays for mate connectors, sub-features and explode steps, so the
 * structure is recursive and must be walked level by level to reach every feature. Parameters is
 * the only member with logic: its setter replaces a null with an empty list, so a message whose
 * parameters were assigned never yields a null list.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Security.Cryptography;
using Microsoft.VisualBasic.FileIO;
using System.Web;
using System.Net.Http.Json;
using System.Linq.Expressions;
using System.Collections.Generic;
using OnshapeApi.Enums;

namespace OnshapeApi
{
    /// <summary>
    /// The arrays stay null when their keys are absent from the response, so readers should
    /// null-check them before iterating.
    /// </summary>
    public class OnshapeConfiguration
    {
        // Arrary of configuration parameters that are applied to a part studio.
        public OnshapeConfigurationParameter[] configurationParameters { get; set; }
        // Current configuration applied to a part studio as a string from the configurationEncodign call.
        public OnshapeCurrentConfiguration[] currentConfiguration { get; set; }
        // Array of configuration parameters that are available to be changed on the part studio.
        public OnshapeConfigurationParameter[] parameters { get; set; }
        // Serialization version of the returned configuration.
        public string serializationVersion { get; set; }
        // Source microversion of the feature list.
        public string sourceMicroversion { get; set; }
        // Tells whether to reject (do not allow) microversion skew to be applied to the feature list.
        public bool rejectMicroversionSkew { get; set; }
        // Tells whether microversion skew is allowed.
        public bool microversionSkew { get; set; }
        // Library version of the feauture list.
        public int libraryVersion { get; set; }
        // The query parameter for the current configuration.
        public string queryParam { get; set; }
        // The encodeID for a given configuration.
        public string encodedId { get; set; }
    }
    /// <summary>
    /// Each entry wraps one applied parameter in its message; type and its name describe what kind
    /// of value that message holds.
    /// </summary>
    public class OnshapeCurrentConfiguration
    {
        // The parameter type of the Current Configuration variable.
        public int type { get; set; }
        // The parameter types as a string of the Current Configuration variable.
        public string typeName { get; set; }
        // Contains the Dictionary of Message parameter variables for the OnshapeCurrentConfiguration.
        public OnshapeCurrentConfigurationMessage message { get; set; }
    }
    /// <summary>
    /// value is typed object, so Newtonsoft keeps it as a raw primitive or JToken. Callers must
    /// cast or convert it themselves, reading units and expression alongside it.
    /// </summary>
    public class OnshapeCurrentConfigurationMessage
    {
        // Contains the units for a given configuration parameter.
        public string units { get; set; }
        // The value of the configuration parameter.
        public object value { get; set; }
        // Contains the expression for a given configuration parameter.
        public string expression { get; set; }
        // Bool that tells whether the configuration paramater is an integer value.
        public bool isInteger { get; set; }
        // The Configuration parameter ID.
        public string parameterId { get; set; }
        // The nodeID for a specific configuration parameter.
        public string nodeId { get; set; }
        // Bool to tell whether the configuration contains usercode.
        public bool hasUserCode { get; set; }
    }

    
    // Contains parameter information for a given feature script query
    public class OnshapeConfigurationParameter
    {
        /// <summary>
        /// Builds a parameter for a request. Only parameterId and parameterValue are set; type,
        /// typeName, message and encodedId stay at 0 or null.
        /// </summary>
        public OnshapeConfigurationParameter(string parameterId, string parameterValue)
        {
            this.parameterId = parameterId;
            this.parameterValue = parameterValue;
        }

        /// <summary>
        /// With this constructor, deserialization creates an empty object and then sets each
        /// property. With only the two-argument constructor, Newtonsoft would call that one
        /// instead.
        /// </summary>
        public OnshapeConfigurationParameter()
        {
        }

        // The type of the configuration parameter.
        public int type { get; set; }
        // The type name of this configuration parameter.
        public string typeName { get; set; }
        // Contain the RangeAndDefault, quantityType, ParameterID, and parameterName from the given configuration parameter.
        public OnshapeConfigurationMessage message { get; set; }
        /// <summary>
        /// This id and parameterValue are the pair the two-argument constructor fills; for example,
        /// ("Length", "25 mm") sets just these two.
        /// </summary>
        public string parameterId { get; set; }
        public string parameterValue { get; set; }
        /// <summary>
        /// This is a per-parameter encoded id, kept apart from OnshapeConfiguration.encodedId.
        /// </summary>
        public string encodedId { get; set; }
    }
    /// <summary>
    /// rangeAndDefault is untyped, so its nested range and default values arrive as raw JSON
    /// tokens.
    /// </summary>
    public class OnshapeConfigurationMessage
    {
        // The default value for a configuration parameter and the range of values for configuration parameter.
        public object rangeAndDefault { get; set; }
        // Tells what type of quantity is controlled by the configuration parameter.
        public string quantityType { get; set; }
        // The parameterID
        public string parameterId { get; set; }
        // The name of the parameter.
        public string parameterName { get; set; }
        // Bool that indicates wether usercode is contained in the configuration parameter.
        public bool hasUserCode { get; set; }
        // This is the node id of the configuration parameter.
        public string nodeId { get; set; }

    }

    /// <summary>
    /// IsComplete is a plain bool, so a response without that key reads as false. The arrays stay
    /// null when their keys are absent.
    /// </summary>
    public class OnshapeFeatureList
    {
        // Array of features.
        [JsonProperty("features")]
        public OnshapeFeature[] Features { get; set; }
        //Serialization version of the returned feature list
        [JsonProperty("serializationVersion")]
        public string SerializationVersion { get; set; }
        // Source microversion of the feature list
        [JsonProperty("sourceMicroversion")]
        public string SourceMicroversion { get; set; }
        // Array of feature states.
        [JsonProperty("featureStates")]
        public object[] FeatureStates { get; set; }
        // Boolean that states whether a feature list is complete.
        [JsonProperty("isComplete")]
        public bool IsComplete { get; set; }
    }

    // Individual feature in a partstudio
    public class OnshapeFeature
    {
        // Integer that states the feature type.
        [JsonProperty("type")]
        public int Type { get; set; }
        // String that states the feature type.
        [JsonProperty("typeName")]
        public string TypeName { get; set; }
        // Contains feature data.
        [JsonProperty("message")]
        public OnshapeFeatureMessage Message { get; set; }
    }

    // Informtions about the feature
    public class OnshapeFeatureMessage
    {
        // Version of the feature
        [JsonProperty("version")]
        public int Version { get; set; }
        // Feature type
        [JsonProperty("featureType")]
        public string FeatureType { get; set; }
        // The featureId.
        [JsonProperty("featureId")]
        public string FeatureId { get; set; }
        // The name of the feature
        [JsonProperty("name")]
        public string Name { get; set; }
        // Contants related to the sketch constriants
        [JsonProperty("constraints")]
        public OnshapeSketchConstraint[] Constraints { get; set; }
        // Contains entities
        [JsonProperty("entities")]
        public object[] Entities { get; set; }
        // The parameters associated with the feature
        [JsonProperty("parameters")]
        public List<OnshapeFeatureParameter> Parameters
        {
            // Returns the backing list, which is null until the setter has run. A message built in
            // code without setting Parameters, or JSON lacking the "parameters" key, still yields
            // null.
            get { return _featureParameters; }
            set
            {
                // Turning null into an empty list means that JSON "parameters": null, or a null
                // assigned in code, leaves callers a list they can iterate or add to without a
                // null check.
                _featureParameters = value ?? new List<OnshapeFeatureParameter>();
               
            }
        }
        
        /// <summary>
        /// Backing field shared by the Parameters getter and setter. Newtonsoft does not serialize
        /// it, because it is private and has no JsonProperty.
        /// </summary>
        private List<OnshapeFeatureParameter> _featureParameters;
        // Array of mateConnectors
        [JsonProperty("mateConnectors")]
        public OnshapeFeature[] MateConnectors { get; set; }
        // Boolean to denote whether the feature is suppressed
        [JsonProperty("suppressed")]
        public bool Suppressed { get; set; }
        // Suppresion state of the feature
        [JsonProperty("suppressionState")]
        public object SuppressionState { get; set; }
        // The feature's nodeID.
        [JsonProperty("nodeId")]
        public string NodeId { get; set; }
        // Boolean to denote whether the feature has usercode
        [JsonProperty("hasUserCode")]
        public bool HasUserCode { get; set; }
        // An array of subfeatures contained in the root feature.
        [JsonProperty("subFeatures")]
        public OnshapeFeature[] SubFeatures { get; set; }
        // Denotes whether the feature returns after subfeatures
        [JsonProperty("returnAfterSubfeatures")]
        public bool ReturnAfterSubfeatures { get; set; }
        // Denotes whether the feature is hidden.
        [JsonProperty("isHidden")]
        public bool IsHidden { get; set; }
        // New and Undocumented feature for implicit value
        [JsonProperty("implicit")]
        public bool Implicit { get; set; }
        // New and Undocumented feature for namespace value
        [JsonProperty("namespace")]
        public string Namespace { get; set; }
        // Array of explode steps for advanced assemblies demonstration.
        [JsonProperty("explodeSteps")]
        public OnshapeFeature[] ExplodeSteps { get; set; }
        //Feature parameter class
        [JsonProperty("startingPositionId")]
        public OnshapeFeatureParameter StartingPositionId { get; set; }
        
    }
}
