/*
 * One feature parameter: integer type code, optional type name, and the message holding its value.
 */
using System;
using Newtonsoft.Json;

namespace OnshapeApi{

    public class OnshapeVariableParameter{
		
		[JsonProperty("type")]
    	public int Type { get; set; }

        [JsonProperty("typeName")]
    	public string TypeName { get; set; }
    
    	[JsonProperty("message")]
    	public OnshapeVariableParameterMessage Message { get; set; }
	}
}
