/*
 * Models a drawing's list of views as returned in JSON. Views wraps an items array of DrawingView,
 * each describing one view's source references, geometry arrays and display options. There are no
 * JsonProperty attributes, so default Newtonsoft settings match members to JSON keys by their
 * exact lower camel names. Absent values stay null, 0 or false.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Serilog;
using System.Collections.Concurrent;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Web;
using OnshapeApi;
using System.ComponentModel.DataAnnotations;

namespace OnshapeApi
{
    public class Views
    {
        public DrawingView[] items { get; set; }
    }

    public class DrawingView
    {
        public string viewId { get; set; }
        public bool includeHiddenInstances { get; set; }
        public string explodedViewId { get; set; }
        public string displayStateId { get; set; }
        public string modelReferenceId { get; set; }
        /// <summary>
        /// Numeric arrays are taken as the JSON gives them, and nothing here checks their length.
        /// </summary>
        public double[] viewMatrix { get; set; }
        public double[] viewDirection { get; set; }
        public double[] cutPoint { get; set; }
        public double[] offsetSectionPoints { get; set; }
        public string bomReferenceId { get; set; }
        public int viewVersion { get; set; }
        public int qualityOption { get; set; }
        public int simplificationOption { get; set; }
        public bool showTangentLines { get; set; }
        public bool computeIntersection { get; set; }
        public float simplificationThreshold { get; set; }
        public bool isBrokenOutSection { get; set; }
        public bool isCropView { get; set; }
        public bool showCutGeomOnly { get; set; }
        public bool renderSketches { get; set; }
        /// <summary>
        /// Typed object so this value, and the broken-out ones below, can hold any JSON shape
        /// without a fixed model.
        /// </summary>
        public object occurrenceOrQueryToGeometryProperties { get; set; }
        public string projectionAngle { get; set; }
        public string associativityChangeId { get; set; }
        public bool includeSurfaces { get; set; }
        public bool includeWires { get; set; }
        public string hiddenLines { get; set; }
        public string modificationId { get; set; }
        public bool perspective { get; set; }
        public bool showThreads { get; set; }
        public string parentViewId { get; set; }
        public bool isPartialSection { get; set; }
        public double[] brokenOutPointNumbers { get; set; }
        public object brokenOutEndConditions { get; set; }
        public object brokenOutBBoxes { get; set; }
        public bool isSurface { get; set; }
        public bool isSectionOfSectionOnBase { get; set; }
        public int errorCode { get; set; }
    }
}
