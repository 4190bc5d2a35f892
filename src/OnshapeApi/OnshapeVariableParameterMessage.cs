/*
 * Content of a variable parameter: value, expression, units, enum and namespace names, and ids.
 * Value is typed object; the variable constructor stores either a string or a boxed double in it.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeVariableParameterMessage	{
		
		[JsonProperty("enumName")]
        public string EnumName { get; set; }

		[JsonProperty("value")]
        public object Value { get; set; }

        [JsonProperty("namespace")]
        public string Namespace { get; set; }

        [JsonProperty("parameterId")]
        public string ParameterId { get; set; }

        [JsonProperty("hasUserCode")]
        public bool HasUserCode { get; set; }

        [JsonProperty("nodeId")]
        public string NodeId { get; set; }

		[JsonProperty("expression")]
    	public string Expression { get; set; }
    
    	/// <summary>
    	/// Units and IsInteger have internal setters, so code outside this assembly cannot set
    	/// them. Newtonsoft still fills them during reading because they carry JsonProperty.
    	/// </summary>
    	[JsonProperty("units")]
    	public string Units { get; internal set; }
    
    	[JsonProperty("isInteger")]
    	public bool IsInteger { get; internal set; }
	}
}
