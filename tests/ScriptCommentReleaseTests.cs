/*
 * Covers FeatureScript evaluation, comment paging, release packages and drawing geometry.
 * FeatureScriptOutput.ParseFeatureScriptOutput turns an evaluation result into plain .NET values,
 * and the test checks which types it picks. The comment test follows the next link returned with
 * the first page. The release test reuses one package object through create, update and release,
 * so each step sees the changes made by the one before.
 */
using Newtonsoft.Json.Linq;
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // FeatureScript, comments, releases, drawings and the parasolid export.
    public class ScriptCommentReleaseTests
    {
        [Fact]
        public async Task FeatureScriptAttributesAndVolume()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = StandIn.Sample();

            OnshapeFeatureScript attributes = await api.EvaulateFeatureScriptAsync(new OnshapeFeatureScript { script = api.GetFeatureScript("myAttribName") }, doc);
            InstanceAttributes parsed = FeatureScriptOutput.ParseFeatureScriptOutput(attributes);
            // Attributes come back as dictionaries keyed by attribute name, one per instance.
            Assert.Equal(["Acme", "Bolt Co"], parsed.attributes.Select(a => a["Supplier"]));
            // Whole numbers come back as long, so the expected value is 2L.
            Assert.Equal(2L, parsed.attributes[1]["Thickness"]);
            Assert.Null(parsed.attributes[1]["Coating"]);
            // Arrays become object[] and their map entries Dictionary<object, object>, with null
            // values kept as null.
            Assert.Null(((Dictionary<object, object>)((object[])parsed.attributes[1]["Plies"])[0])["value"]);
            Assert.Equal(2, ((object[])parsed.attributes[0]["Holes"]).Length);

            OnshapeFeatureScript volume = await api.EvaulateFeatureScriptAsync(new OnshapeFeatureScript { script = api.GetFeatureScriptVolume() }, doc, "any");
            // The volume script returns a map whose value is compared to 12 decimal places.
            Assert.Equal(0.00012, (double)((JObject)volume.result.message)["value"], 12);
            // A result that is not an attribute list parses to null attributes.
            Assert.Null(FeatureScriptOutput.ParseFeatureScriptOutput(volume).attributes);
        }

        [Fact]
        public async Task CommentsArePagedThroughNext()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = await StandIn.NewDocumentAsync(api, "Comments");
            foreach (string text in new[] { "one", "two", "three" })
                await api.CreateCommentAsync(doc, new NewOnshapeComment { documentId = doc.DocumentId, elementId = doc.ElementId, workspaceId = doc.WorkspaceId, message = text });

            OnshapeCommentResult first = await api.GetCommentsAsync(doc);
            // The string overload follows the next link from the first page.
            OnshapeCommentResult last = await api.GetCommentsAsync((string)first.next);
            Assert.Equal(["one", "two", "three"], first.items.Concat(last.items).Select(c => c.message));
            // A null next marks the last page.
            Assert.Null(last.next);

            var resolved = Newtonsoft.Json.JsonConvert.DeserializeObject<OnshapeComment>("{\"resolvedAt\":\"r\",\"reopenedAt\":\"o\",\"elementOccurrences\":[\"MkD1\"]}");
            Assert.Equal(("r", "o", "MkD1"), (resolved.resolvedAt, resolved.reopenedAt, resolved.elementOccurrences.Single()));
        }

        [Fact]
        public async Task ReleasePackageIsCreatedUpdatedAndReleased()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = await StandIn.NewDocumentAsync(api, "Released");
            var item = new OnshapeReleaseItem { DocumentId = doc.DocumentId, WorkspaceId = doc.WorkspaceId, ElementId = doc.ElementId };

            OnshapeReleaseResponse package = await api.CreateReleaseAsync(new OnshapeReleaseResponse { Name = "Draft", Items = [item] });
            package.Name = "Release 1";
            package.Properties = [new OnshapeReleaseProperty { propertyId = "notes", value = "first" }];
            Assert.Equal("Release 1", (await api.UpdateReleaseAsync(package)).Name);

            OnshapeReleaseResponse released = await api.CreateAndReleaseReleaseAsync(package);
            // Releasing gives each item a version named after the package, as the next line shows.
            Assert.NotNull(released.Items.Single().VersionId);
            Assert.Equal("Release 1", (await api.GetDocumentVersionsAsync(doc)).Single().Name);
            // A package that is already released cannot be released again.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.CreateAndReleaseReleaseAsync(package));
        }

        [Fact]
        public async Task DrawingViewsGeometryAndParasolid()
        {
            var api = StandIn.SignIn();
            OnshapeDoc drawing = StandIn.Sample("5e1f0000000000000000e003");

            Views views = await api.GetDrawingViewsAsync(drawing);
            // The second view names its parent view through parentViewId.
            Assert.Equal("h:10000001", views.items[1].parentViewId);
            OnshapeJsonGeometry geometry = await api.GetDrawingGeometryAsync(drawing, views.items[0].viewId);
            Assert.Equal("LINE JHD JHK JHL start:[ 0, 0, 0] end:[0.1, 0, 0]", geometry.bodyData[0].ToString());
            // Building a geometry from its own JSON text keeps the arc radius.
            Assert.Equal(0.0025, new OnshapeJsonGeometry(Newtonsoft.Json.JsonConvert.SerializeObject(geometry)).bodyData[1].data.radius);

            OnshapeDoc studio = StandIn.Sample();
            // With no configuration or part id, every part of the studio is exported.
            Assert.StartsWith("PARASOLID export\nJHD\tBracket\nJID\tCover\n", new StreamReader(await api.ExportPartStudioToParasolidAsync(studio)).ReadToEnd());
            // The configuration is passed percent-encoded but appears decoded in the export
            // header, and only part JID is listed.
            Assert.Equal("PARASOLID export of List_1=Large\nJID\tCover\n", new StreamReader(await api.ExportPartStudioToParasolidAsync(studio, "List_1%3DLarge", "JID")).ReadToEnd());
        }
    }
}
