/*
 * Checks two model behaviours that need no API call: how a geometry body formats itself as text,
 * and how a metadata property clones. The geometry test switches the thread culture to German,
 * whose decimal separator is a comma, so the expected dots prove the text ignores culture. The
 * finally block restores the culture, since otherwise the setting would carry into later tests on
 * the thread.
 */
using System.Globalization;
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // Rules of the library's own shapes that need no server.
    public class OnshapeModelTests
    {
        [Fact]
        public void GeometryBodyPrintsInvariantNumbersAndToleratesMissingData()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var body = new OnshapeJsonGeometryBody
                {
                    type = "LINE",
                    deterministicId = "JHD",
                    data = new OnshapeJsonGeometryBodyData { start = [1.5, 0, 2], end = [3, 4.25, 0] }
                };
                // The text holds type and id, then two more space-separated fields that are empty
                // here, then the start and end points.
                Assert.Equal("LINE JHD   start:[ 1.5, 0, 2] end:[3, 4.25, 0]", body.ToString());
                // With no data, only the header part is printed.
                Assert.Equal("SPHERE x   ", new OnshapeJsonGeometryBody { type = "SPHERE", deterministicId = "x" }.ToString());
                // A missing end point prints failed in place of its coordinates.
                Assert.Equal("start:[ 1, 2, 3] end:[failed", new OnshapeJsonGeometryBodyData { start = [1, 2, 3] }.ToString());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void MetadataPropertyCloneCopiesEveryField()
        {
            var property = new OnshapeMetadataProperty { Name = "Part number", PropertyDisplayName = "Part No.", PropertyId = "p1", PropertySource = 2, Value = "A-1" };
            // Clone returns object, so the result is cast back before all five fields are
            // compared.
            var clone = (OnshapeMetadataProperty)property.Clone();

            Assert.NotSame(property, clone);
            Assert.Equal((property.Name, property.PropertyDisplayName, property.PropertyId, property.PropertySource, property.Value),
                (clone.Name, clone.PropertyDisplayName, clone.PropertyId, clone.PropertySource, clone.Value));
        }
    }
}
