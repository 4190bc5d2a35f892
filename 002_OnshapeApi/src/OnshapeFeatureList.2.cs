/*
 * Maps a part studio's feature list: the features, their states, and serialization and
 * microversion details. Each OnshapeFeature wraps an OnshapeFeatureMessage. That message nests
 * further OnshapeFeature arrays for mate connectors, sub-features and explode steps, so the
 * structure is recursive and must be walked level by level to reach every feature. Parameters is
 * the only member with logic: its setter replaces a null with an empty list, so a message whose
 * parameters were assigned never yields a null list.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace OnshapeApi
{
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
