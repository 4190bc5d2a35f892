/*
 * One sketch constraint: integer type code, type name and its message.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeSketchConstraint{
		public int type { get; set; }

    	public string typeName { get; set; }

    	public OnshapeSketchConstraintMessage message { get; set; }
	}
}
