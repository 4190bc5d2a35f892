/*
 * Sketch entity body: start, end and center point ids, a parameter range, geometry, a construction
 * flag, parameters, and entity and node ids.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeSketchEntityMessage{
		
		public string startPointId{ get; set; }
		
		public string endPointId{ get; set; }
		
		public double startParam{ get; set; }
		
		public double endParam{ get; set; }
		
		public OnshapeSketchEntityGeometry geometry{ get; set; }
		
		public string centerId{ get; set; }
		
		public string[] internalIds{ get; set; }
        
        public bool isConstruction{ get; set; }
		
		public OnshapeFeatureParameter[] parameters{ get; set; }
		
		public bool isFromSplineHandle{ get; set; }
		
		public string entityId{ get; set; }
		
		/// <summary>
		/// The @ only escapes the C# keyword; the member is named namespace and is written under
		/// that JSON key.
		/// </summary>
		public string @namespace{ get; set; }
		
		public bool hasUserCode{ get; set; }
		
		public string nodeId{ get; set; }
	}
}
