/*
 * Exercises file import and export through the API wrapper, using small text files in a temporary
 * folder. The import test reuses one file for every step. It imports the file, rewrites its
 * contents and pushes the new bytes to the same blob, then adds the file again as a separate blob
 * element, so each step sees the file's current text. The export test runs part studio, element
 * and whole-document translations on the sample document. It reads back the external data each one
 * produces, whose text lists one part per line as id, tab and name.
 */
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // Imports and blobs; translations, exports and their external data.
    public class ImportTests
    {
        [Fact]
        public async Task ImportTranslatesUpdatesAndDownloadsBlobs()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = await StandIn.NewDocumentAsync(api, "Imports");
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "hinge.step");
            File.WriteAllText(file, "first");

            OnshapeBlobUploadResponse import = await api.CreateFileImportAsync(doc, file, "hinge.step");
            OnshapeTranslation translation = await api.GetTranslationStatusAsync(doc, new OnshapeTranslation { id = import.TranslationId });
            // The import's translation is already finished when queried, and its single result
            // element is the part studio made from the file.
            Assert.Equal("DONE", translation.requestState);
            var studio = new OnshapeDoc(doc.DocumentId, doc.WorkspaceId, translation.resultElementIds.Single(), true);
            // The tab takes the file name without its extension.
            Assert.Equal("hinge", await api.GetTabNameAsync(studio));

            var blob = new OnshapeDoc(doc.DocumentId, doc.WorkspaceId, import.Id, true);
            File.WriteAllText(file, "second");
            // Updating keeps the blob's id, and reading the blob back returns the rewritten text
            // rather than the first upload.
            Assert.Equal(import.Id, (await api.UpdateBlobAsync(blob, file, "hinge.step")).Id);
            Assert.Equal("second", new StreamReader(await api.GetBlobJsonAsync(blob)).ReadToEnd());

            await api.CreateBlobElementAsync(doc, file, "notes.txt");
            // The element name and the stored file name both come from the name argument.
            Assert.Contains(await api.GetElementsAsync(doc), e => e.Name == "notes.txt" && e.Filename == "notes.txt");

            var elsewhere = new OnshapeDoc(doc.DocumentId, "no-such-workspace", null, true);
            // An import into a workspace that does not exist yields null instead of an exception.
            Assert.Null(await api.CreateFileImportAsync(elsewhere, file, "hinge.step"));
        }

        [Fact]
        public async Task ExportsListTheirPartsInExternalData()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = StandIn.Sample();

            // Only part JHD is requested, so the export text lists just that part after its header
            // line.
            OnshapeTranslation parasolid = await api.CreatePartStudioTranslationAsync(doc, new OnshapeTranslation { formatName = "PARASOLID", partIds = "JHD" });
            Assert.Equal("DONE", (await api.GetTranslationStatusAsync(doc, parasolid)).requestState);
            string text = new StreamReader(await api.DownloadExternalDataAsync(doc, parasolid.resultExternalDataIds.Single())).ReadToEnd();
            Assert.Equal("PARASOLID export\nJHD\tBracket\n", text);

            OnshapeTranslation step = await api.CreateExportAsync(doc, new OnshapeTranslation { formatName = "STEP" });
            // Without partIds the STEP export lists every part, Cover included.
            Assert.Contains("JID\tCover", new StreamReader(await api.DownloadExternalDataAsync(doc, step.resultExternalDataIds[0])).ReadToEnd());
            OnshapeTranslation whole = await api.CreateDocumentTranslationAsync(doc, new OnshapeTranslation { formatName = "IGES" });
            Assert.StartsWith("IGES export", new StreamReader(await api.DownloadExternalDataAsync(doc, whole.resultExternalDataIds[0])).ReadToEnd());

            Assert.Contains(parasolid.id, (await api.GetTranslationsAsync(doc)).ToString());
            Assert.Contains("PARASOLID", (await api.GetTranslationFormatsAsync(doc)).ToString());
            Assert.Contains("STEP", (await api.GetElementTranslatorFormatAsync(doc)).ToString());
            // An unknown part id makes the translation request fail with HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.CreatePartStudioTranslationAsync(doc, new OnshapeTranslation { formatName = "STEP", partIds = "NOPE" }));
        }
    }
}
