/*
 * Wraps material information under a single "material" key for a request body.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    // Used to set material on an element
    public class SetMaterial
    {
        public OnshapeMaterialInformation material { get; set; }
    }
}
