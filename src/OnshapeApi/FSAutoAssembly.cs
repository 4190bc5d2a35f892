/*
 * Holds the settings for one automatic assembly step as plain settable properties: a mate
 * connector feature and its queries, mate and rotation types, flags with string-valued offsets and
 * limits, an optional sub-feature and a label. There are no JsonProperty attributes, so default
 * Newtonsoft settings read and write these under their exact C# names.
 */
namespace OnshapeApi
{
    public class FSAutoAssembly
    {
        public OnshapeFeature mateConnector {  get; set; }
        public string RotationType { get; set; }
        public string name { get; set; }
        public string mateType { get; set; }
        public string order { get; set; }
        public bool isZeroOrder { get; set; }
        public bool hasAssemblyOffset { get; set; }
        public string xOffset { get; set; }
        public string yOffset { get; set; }
        public string zOffset { get; set; }
        public string offsetRotation { get; set; }
        public bool hasAssemblyLimits { get; set; }
        public string axialZMin { get; set; }
        public string axialZMax { get; set; }
        public string distanceXMin { get; set; }
        public string distanceXMax { get; set; }
        public string distanceyMin { get; set; }
        public string distanceYMin { get; set; }
        public string distanceYMax { get; set; }
        public string distanceZMin { get; set; }
        public string distanceZMax { get; set; }
        public OnshapeQuery[] mateConnectorQuery { get; set; }
        public OnshapeNewFeature subFeature {  get; set; }
        public string label { get; set; }
    }
}
