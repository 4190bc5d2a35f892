/*
 * Content of a constraint parameter: an untyped value or an expression with units, queries for
 * referenced geometry, and ids. The property names are the JSON keys.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
    public class OnshapeSketchConstraintMessageParameterMessage{
        public object value{ get; set; }

        public string parameterId{ get; set; }

        public bool hasUserCode{ get; set; }

        public string nodeId{ get; set; }

        public OnshapeQuery[] queries{ get; set; }

        public string expression{ get; set; }

        public bool isInteger{ get; set; }

        public string units{ get; set; }         
    }
}
