/*
 * Geometry of a sketch entity: type code, type name and geometry message.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeSketchEntityGeometry{
		public int type { get; set; }

    	public string typeName { get; set; }

    	public OnshapeSketchEntityGeometryMessage message { get; set; }
	}
}
