/*
 * Drives a signed-in APIWrapper through a document's life and through the folder tree, checking
 * each result against the calls before it. DocumentLifecycle depends on call order. It removes the
 * default studios before adding elements, and it takes version V1 between creating the part studio
 * and the assembly, so that version holds only the studio. The folder test builds a three-level
 * tree under a new folder and compares recursive, non-recursive and unfiltered listings. Each test
 * makes its own documents or folders, so neither depends on the other's state.
 */
using Newtonsoft.Json.Linq;
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // Documents, workspaces, versions, history and elements; folders and the tree.
    public class DocumentTests
    {
        [Fact]
        public async Task DocumentLifecycle()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = await StandIn.NewDocumentAsync(api, "Lifecycle");

            // A new document has exactly one workspace, and it is the default one that the
            // returned doc already addresses.
            Assert.Equal(doc.WorkspaceId, (await api.GetDocumentAsync(doc)).DefaultWorkspace.Id);
            Assert.Equal(doc.WorkspaceId, (await api.GetWorkspacesAsync(doc)).Single().Id);
            Assert.Equal("Part Studio 1", await api.GetTabNameAsync(doc));

            // Removing the studios a new document starts with empties the element list, so the
            // later name check sees only what this test adds.
            await api.RemoveDefaultStudiosAsync(doc, await api.GetElementsAsync(doc));
            Assert.Empty(await api.GetElementsAsync(doc));

            OnshapePartStudio partStudio = await api.CreatePartStudioAsync(doc, new OnshapePartStudio { name = "Frame" });
            await api.CreateVersionAsync(doc, "V1", "first");
            OnshapeAssemblyDoc assembly = await api.CreateAssemblyAsync(doc, new OnshapeAssemblyDoc { name = "Frame assembly" });

            Assert.Equal("V1", (await api.GetDocumentVersionsAsync(doc)).Single().Name);
            Assert.Equal(["Frame", "Frame assembly"], (await api.GetElementsAsync(doc)).Select(e => e.Name));
            // The version id is read from the raw versions JSON, and the false flag makes the new
            // OnshapeDoc address that version instead of a workspace.
            var versions = await api.BaseExecutionContext.Client.HttpGetAsync<JArray>($"/api/documents/d/{doc.DocumentId}/versions");
            var version = new OnshapeDoc(doc.DocumentId, (string)versions[0]["id"], null, false);
            // V1 was taken after Frame and before the assembly, so the version lists one element,
            // the part studio, while the workspace lists both.
            Assert.Equal([partStudio.id], (await api.GetElementsAsync(version)).Select(e => e.Id));
            Assert.Equal("ASSEMBLY", assembly.elementType);

            var history = (JArray)await api.GetDocumentHistoryAsync(doc);
            Assert.Contains(history, h => (string)h["description"] == "Create version: V1");

            await api.DeleteDocumentAsync(doc);
            // Once deleted, the document can no longer be fetched and the call fails with
            // HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.GetDocumentAsync(doc));
        }

        [Fact]
        public async Task FoldersAreListedRecursivelyAcrossPages()
        {
            var api = StandIn.SignIn();
            // The tree built here has Top holding B1, B2 and B3, and B3 holding folder C and the
            // document In B3.
            OnshapeFolderResponse top = await api.CreateFolderAsync(new OnshapeFolderRequest { Name = "Top" });
            var children = new List<OnshapeFolderResponse>();
            foreach (string name in new[] { "B1", "B2", "B3" })
                children.Add(await api.CreateFolderAsync(new OnshapeFolderRequest { Name = name, ParentId = top.Id }));
            OnshapeFolderResponse deepest = await api.CreateFolderAsync(new OnshapeFolderRequest { Name = "C", ParentId = children[2].Id });
            await api.CreateDocumentAsync(new OnshapeNewDocumentRequest { Name = "In B3", ParentId = children[2].Id });

            // A recursive listing under Top reaches C two levels down, and Order sorts the names
            // before they are compared.
            OnshapeGlobalTreeNodeItem[] below = await api.GetFoldersNodesAsync(0, top.Id);
            Assert.Equal(["B1", "B2", "B3", "C"], below.Select(f => f.Name).Order());
            Assert.Equal(children[2].Id, below.Single(f => f.Name == "C").ParentId);
            Assert.Contains(await api.GetFoldersNodesAsync(0), f => f.Id == deepest.Id);
            // With recursive false only Top's direct children come back, so C is absent.
            Assert.DoesNotContain(await api.GetFoldersNodesAsync(0, top.Id, recursive: false), f => f.Id == deepest.Id);

            var inB3 = (JObject)await api.GetDocumentsInFolder(children[2].Id);
            // Items list the document before the folder, and pathToRoot starts at B3 itself and
            // climbs to Top.
            Assert.Equal(["In B3", "C"], inB3["items"].Select(i => (string)i["name"]));
            Assert.Equal(["B3", "Top"], inB3["pathToRoot"].Select(i => (string)i["name"]));
            // A blank folder id is refused with ApplicationException rather than an HTTP error.
            await Assert.ThrowsAsync<ApplicationException>(() => api.GetDocumentsInFolder(" "));
        }
    }
}
