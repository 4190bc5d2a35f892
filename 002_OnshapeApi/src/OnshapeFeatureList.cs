/*
 * Models a part studio's configuration as the service returns it: parameter definitions, the
 * values currently applied, and encoding details. OnshapeConfiguration holds arrays of
 * OnshapeConfigurationParameter, whose message carries range and naming data. It also holds
 * OnshapeCurrentConfiguration entries, whose message carries each applied value with its units and
 * expression. OnshapeConfigurationParameter can also be built by hand from an id and a value for a
 * request. No JsonProperty attributes are used, so the lowercase property names themselves are
 * matched to the JSON keys.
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
        public string typenName { get; set; }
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
}
