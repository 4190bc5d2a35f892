/*
 * A single metadata category with its name, id and integer object type codes.
 */
namespace OnshapeApi
{
    public class OnshapeMetadataCategory
    {
        public string name { get; set; }

        public string id { get; set; }

        public int[] objectTypes { get; set; }
    }
}
