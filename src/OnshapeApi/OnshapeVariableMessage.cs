/*
 * Body of a variable feature, on top of the base feature message: feature type and id, template
 * name, suppression fields, subfeatures, node id and the parameter list.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeVariableMessage: OnshapeFeatureMessage{
	
		// Properties

    	[JsonProperty("featureType")]
    	public string FeatureType { get; set; }

    	[JsonProperty("featureId")]
    	public string FeatureId { get; set; }


    	[JsonProperty("name")]
    	public string Name { get; set; }

    	[JsonProperty("suppressed")]
    	public bool Suppressed { get; set; }

   		/// <summary>
   		/// SubFeatures is an untyped array; the variable constructor always sets it to an empty
   		/// array rather than null.
   		/// </summary>
   		[JsonProperty("subFeatures")]
    	public object[] SubFeatures { get; set; }

    	[JsonProperty("returnAfterSubfeatures")]
    	public bool ReturnAfterSubfeatures { get; set; }
     
    	/// <summary>
    	/// SuppressionState is typed object and kept apart from the Suppressed bool, so its JSON
    	/// shape is whatever the payload holds.
    	/// </summary>
    	[JsonProperty("suppressionState")]
    	public object SuppressionState { get; set; }

    	[JsonProperty("hasUserCode")]
    	public bool HasUserCode { get; set; }

    	[JsonProperty("nodeId")]
    	public string NodeId { get; set; }
    
    	[JsonProperty("parameters")]
    	public OnshapeVariableParameter[] Parameters { get; set; }
	}
}
