/*
 * Constraint body: constraint type, parameters, node and entity ids, and optional pierce and
 * offset values.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeSketchConstraintMessage{
		public string constraintType{ get; set; }
        
        public OnshapeSketchConstraintMessageParameter[] parameters{ get; set; }
        
        public string nodeId{ get; set; }
        
        public bool hasUserCode{ get; set; }
        
        public string entityId{ get; set; }
        
        public double pierceParameter{ get; set; }
        
        /// <summary>
        /// hasPierceParameter and the hasOffsetData flags sit beside the values they go with. All
        /// of these are value types, so values left out of a payload read as 0 or false.
        /// </summary>
        public bool hasPierceParameter{ get; set; }

        public double offsetDistance2{ get; set; }

        public bool offsetOrientation2{ get; set; }
        public bool hasOffsetData2{ get; set; }
        public double offsetDistance1{ get; set; }

        public bool offsetOrientation1{ get; set; }
        
        public bool hasOffsetData1{ get; set; }

        public object[] helpParameters { get; set; }
	}
}
