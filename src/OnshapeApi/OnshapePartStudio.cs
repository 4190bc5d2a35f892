/*
 * A part studio element's name, id, type, and angle and length units, with keys matching the
 * lower-case property names.
 */
namespace OnshapeApi
{
    public class OnshapePartStudio
    {
        public string name { get; set; }
    
        public string angleUnits { get; set; }

        public string elementType { get; set; }

        public string id { get; set; }

        public string lengthUnits { get; set; }    
    }
}
