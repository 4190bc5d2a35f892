/*
 * Holds body geometry read from the service's JSON: a list of bodies, each with a type, face ids
 * and a data block of points, axis and radius. The string constructor deserializes the text into a
 * temporary OnshapeJsonGeometry. It copies over only bodyData and sectionMicroversionId, so
 * sectionFaces and viewid stay null. ToString on a body joins its ids with the start and end
 * points of its data, so it can be printed in one line.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;
using Serilog;

namespace OnshapeApi
{
    /// <summary>
    /// Class to represent loaded geometry from a request to get geometries onshape
    /// </summary>
    public class OnshapeJsonGeometry
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="geometryText">A copy of the onshape geometry request</param>
        public OnshapeJsonGeometry(string geometryText)
        {
            // Deserializing into this same type runs the parameterless constructor, not this one,
            // so there is no recursion. Invalid JSON throws here. Text that deserializes to null,
            // such as "null", makes the next line throw a NullReferenceException.
            var jsonData =JsonConvert.DeserializeObject<OnshapeJsonGeometry>(geometryText); 
            bodyData=jsonData.bodyData;
            sectionMicroversionId = jsonData.sectionMicroversionId;
        }

        /// <summary>
        /// Used by JsonConvert, including the call inside the string constructor.
        /// </summary>
        public OnshapeJsonGeometry()
        {
        }

        /// <summary>
        /// Geometry from onshape. This includes rods, spheres, and surfaces, but at the time of writing, only tube data was collected
        /// </summary>
        public OnshapeJsonGeometryBody[] bodyData { get; set; }

        /// <summary>
        /// Each surface in a part studio is represented by a plane. Do not use this, it is not fully implemented.
        /// </summary>
        public object[] sectionFaces { get; set; }
        /// <summary>
        /// This is not working, do not use.
        /// </summary>
        public string sectionMicroversionId { get; set; }
        /// <summary>
        /// A public field rather than a property. Newtonsoft still maps it to a "viewid" key, but
        /// the string constructor does not copy it.
        /// </summary>
        public string viewid;
    }

    /// <summary>
    /// Represents a single tube, rod, or sphere in a part studio in Onshape.
    /// </summary>
    public class OnshapeJsonGeometryBody
    {
        /// <summary>
        /// The type of geometry, such as "TORUS", "SPHERE", etc.
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// Indicates whether the geometry is visible.
        /// </summary>
        public bool visible { get; set; }
        /// <summary>
        /// A unique identifier for pattern instances in Onshape.
        /// </summary>
        public string deterministicId { get; set; }
        /// <summary>
        /// The identifier for the right face of the geometry.
        /// </summary>
        public string rightFaceId { get; set; }
        /// <summary>
        /// The identifier for the left face of the geometry.
        /// </summary>
        public string leftFaceId { get; set; }
        /// <summary>
        /// A unique identifier for the geometry body, format varies (single/double/triple hyphen).
        /// </summary>
        public string uniqueId { get; set; }
        /// <summary>
        /// The class of the geometry, such as "GEOMETRY".
        /// </summary>
        public string geometryClass { get; set; }
        /// <summary>
        /// Contains detailed data about the geometry's dimensions and orientation.
        /// </summary>
        public OnshapeJsonGeometryBodyData data { get; set; }
        /// <summary>
        /// Untyped, so any debug payload stays as raw JSON tokens.
        /// </summary>
        public object debug { get; set; }

        public override string ToString()
        {
            string ret = "";
            // Null ids, and null data, simply concatenate as empty text.
            ret += type + " " + deterministicId + " " + rightFaceId + " " + leftFaceId + " " + data?.ToString();
            return ret;
        }
    }
    /// <summary>
    /// Stores geometric data specific to the tube, including lines, planes, cylinders, and spheres.
    ///  this can include tori, zero-sized spheres, and offsets
    ///  the lines represent the locations of these shapes, not necessarily the actual param to the method in the partstudio
    ///  i.e. For the line y = 5, x = 1, z = 0, it will return at least 2 spheres (one at [1, 5, 0], and one at [-1, 5, 0])
    /// </summary>
    public class OnshapeJsonGeometryBodyData
    {
        /// <summary>
        /// The starting coordinates of a line or path, if applicable. Null if not applicable.
        /// </summary>
        public double[] start { get; set; }
        /// <summary>
        /// The ending coordinates of a line or path, if applicable. Null if not applicable.
        /// </summary>
        public double[] end { get; set; }
        /// <summary>
        /// The center of a circle or sphere, if applicable. Null if not applicable.
        /// </summary>
        public double[] center { get; set; }
        /// <summary>
        /// The axis direction for a cylinder, if applicable. Null if not applicable.
        /// </summary>
        public double[] axisDir { get; set; }
        /// <summary>
        /// The radius of a circle, cylinder, or sphere, if applicable. Null if not applicable.
        /// </summary>
        public double radius { get; set; }
        public override string ToString()
        {
            string ret = "";
           // Only start and end are printed; center, axisDir and radius are left out. Numbers use
           // the invariant culture, so 1.5 prints as "1.5" and never blurs with the ',' separators.
           try{
            ret += "start:[";
            ret += " " + start[0].ToString(CultureInfo.InvariantCulture) + ",";
            ret += " " + start[1].ToString(CultureInfo.InvariantCulture) + ",";
            ret += " " + start[2].ToString(CultureInfo.InvariantCulture) + "] end:[";
            ret += end[0].ToString(CultureInfo.InvariantCulture) + ",";
            ret += " " + end[1].ToString(CultureInfo.InvariantCulture) + ",";
            ret += " " + end[2].ToString(CultureInfo.InvariantCulture) + "]";
           }catch(Exception) {
            // A null array, or one shorter than three, is caught here, and "failed" is appended to
            // the text built so far. For example, start {1,2,3} with end null gives "start:[ 1, 2,
            // 3] end:[failed".
            ret+="failed";
           }
            return ret;
        }
    }
}
