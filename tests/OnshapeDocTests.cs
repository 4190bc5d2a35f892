/*
 * Checks how OnshapeDoc turns a document address into ids and back, whether it starts from a URL
 * string, from separate parts or from JSON. None of these checks calls a server. Url() builds on
 * the static GlobalAuth.BaseUri, so each URL test sets it first. The assembly attribute turns off
 * parallel test runs, so static settings like this one cannot be changed by one test while another
 * runs.
 */
using Newtonsoft.Json;
using OnshapeApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Monarch.Tests
{
    // Document addresses from URLs, parts and JSON, with no server.
    public class OnshapeDocTests
    {
        [Fact]
        public void VersionUrlWithConfigurationIsParsedAndBuiltBack()
        {
            GlobalAuth.BaseUri = "https://cad.example/";
            // The documents path is split into its d, v and e segments. The configuration query
            // value is kept percent-encoded, and the other query keys are ignored.
            var doc = new OnshapeDoc("https://cad.example/documents/d1/v/v1/e/e1?x=1&configuration=List_1%3DA");

            Assert.Equal(("d1", "v1", "e1"), (doc.DocumentId, doc.VersionId, doc.ElementId));
            Assert.Null(doc.WorkspaceId);
            Assert.False(doc.IsUsingWorkspace);
            Assert.Equal("List_1%3DA", doc.ConfigurationName);
            // Because the address uses a version, not a workspace, it gives the /v/ form.
            Assert.Equal("/v/v1", doc.WOrVUrlPortion());
            // The rebuilt URL uses the short /d/ path and drops the query.
            Assert.Equal("https://cad.example/d/d1/v/v1/e/e1", doc.Url());
        }

        [Fact]
        public void MissingSegmentsLeaveTheirIdsNull()
        {
            GlobalAuth.BaseUri = "https://cad.example/";
            var noElement = new OnshapeDoc("https://cad.example/documents/d1/w/w1");
            Assert.Equal(("d1", "w1"), (noElement.DocumentId, noElement.WorkspaceId));
            Assert.Null(noElement.ElementId);
            // With no e segment, ElementId stays null and Url() ends after the workspace.
            Assert.Equal("https://cad.example/d/d1/w/w1", noElement.Url());

            var noWorkspaceOrVersion = new OnshapeDoc("https://cad.example/documents/d1/e/e1");
            Assert.Null(noWorkspaceOrVersion.VersionId);
            Assert.Equal("e1", noWorkspaceOrVersion.ElementId);
        }

        [Fact]
        public void PartsAndJsonGiveTheSameAddress()
        {
            // The last argument true means the second id is a workspace.
            var fromParts = new OnshapeDoc("d1", "w1", "e1", true);
            Assert.Equal("/w/w1", fromParts.WOrVUrlPortion());

            // The JSON uses the short keys d, v, e and m, and usingW false selects the version
            // form.
            var fromJson = JsonConvert.DeserializeObject<OnshapeDoc>("{\"d\":\"d1\",\"v\":\"v1\",\"e\":\"e1\",\"m\":\"m1\",\"usingW\":false}");
            Assert.Equal("/v/v1", fromJson.WOrVUrlPortion());
            Assert.Equal("m1", fromJson.MicroVersionId);

            var back = JsonConvert.DeserializeObject<OnshapeDoc>(JsonConvert.SerializeObject(fromParts));
            Assert.Equal(fromParts.Url(), back.Url());
        }
    }
}
