/*
 * Maps a mass properties response as bodies keyed by string, each holding a mass array and a
 * hasMass flag, plus a microversion id.
 */
using System.Collections.Generic;

namespace OnshapeApi
{
    // Represents the massProeprties object returned by the API
    public class OnshapeMassProperties
    {
        public Dictionary<string, OnshapeBody> bodies { get; set; }
        public string microversionId { get; set; }
    }
    // Contains a body's mass is a vector in x, y and z
    public class OnshapeBody
    {
        public double[] mass { get; set; }
        public bool hasMass { get; set; }
    }
}
