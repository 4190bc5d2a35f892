/*
 * Models the JSON body for posting drawing annotations. AnnotationPostBody carries a format
 * version and a map of Annotation objects keyed by string. Each annotation pairs a type string
 * with a properties object that points at geometry through ReferencePoint and ReferenceEdge and
 * can carry Dimension formatting. ReferencePoint, ReferenceEdge and Dimension each pair a
 * Properties object with a public Type field initialized to a fixed string. Newtonsoft serializes
 * public fields as well as properties, so that string is written without callers setting it.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace OnshapeApi
{
    public class AnnotationPostBody
    {
        public string FormatVersion { get; set; }
        public Dictionary<string, Annotation> Annotations { get; set; }
    }

    public class Annotation 
    {
        public string Type { get; set; }
        public AnnotationProperties Properties { get; set; }

        /// <summary>
        /// One shared shape for every annotation kind, so the fields a given kind leaves unset stay
        /// null.
        /// </summary>
        public class AnnotationProperties
        {
            public ReferencePoint Point1 { get; set; }
            public ReferencePoint Point2 { get; set; }
            public ReferenceEdge Edge1 { get; set; }
            public ReferenceEdge Edge2 { get; set; }
            public ReferencePoint TextPosition { get; set; }
            public string UniqueId { get; set; }
            public string DeterministicId { get; set; }
            public string ReferenceView { get; set; }
            public string TextOverride { get; set; }
            public string Sheet { get; set; }
            public Dimension Formatting { get; set; }
            public ReferencePoint Point { get; set; }
            public ReferenceEdge Edge { get; set; }
        }
    }

    public class ReferencePoint
    {
        public ReferencePointProperties Properties { get; set; }
        public string Type = "Onshape::Reference::Point";
    }

    public class ReferencePointProperties
    {
        public double[] Coordinate { get; set; }
        public string ReferenceView { get; set; }
        public string UniqueId { get; set; }
    }

    public class ReferenceEdge
    {
        public ReferenceEdgeProperties Properties { get; set; }
        public string Type = "Onshape::Reference::Edge";
    }

    public class ReferenceEdgeProperties
    {
        public string UniqueId { get; set; }
        public string ReferenceView { get; set; }
    }

    public class Dimension
    {
        public DimensionProperties Properties { get; set; }
        public string Type = "Onshape::Formatting::Dimension";
    }

    public class DimensionProperties
    {
        public int Dimdec { get; set; }
        public string Dimpost { get; set; }
        public bool Dimtol { get; set; }
        public bool Dimlim { get; set; }
        public float Dimtm { get; set; }
        public float Dimtp { get; set; }

        public DimensionProperties() 
        {
            // Starting Dimpost as an empty string makes a freshly built object serialize it as ""
            // rather than null, while the other properties start at 0 or false.
            Dimpost = "";
        }
    }
}
