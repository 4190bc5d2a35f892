/*
 * Geometry data: interpolation points as one flat number array, a periodic flag, and start and end
 * derivatives and handles given as separate X and Y doubles.
 */
using Newtonsoft.Json;

namespace OnshapeApi{
	public class OnshapeSketchEntityGeometryMessage{

		public double[] interpolationPoints{ get; set; }

        public bool isPeriodic{ get; set; }

        public double startDerivativeX{ get; set; }

        public double startDerivativeY{ get; set; }
		public double endDerivativeX{ get; set; }
        public double endDerivativeY{ get; set; }

        public double startHandleX{ get; set; }
        public double startHandleY{ get; set; }
        public double endHandleX{ get; set; }
        public double endHandleY{ get; set; }
	}
}
