/*
 * One sketch entity: integer type code, type name and message.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeSketchEntity{
		public int type { get; set; }

    	public string typeName { get; set; }

    	public OnshapeSketchEntityMessage message { get; set; }
	}
}
