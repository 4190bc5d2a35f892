/*
 * Wraps one constraint parameter with its integer type code, type name and message.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
    public class OnshapeSketchConstraintMessageParameter{
		public int type { get; set; }

    	public string typeName { get; set; }

    	public OnshapeSketchConstraintMessageParameterMessage message { get; set; }
	}
}
