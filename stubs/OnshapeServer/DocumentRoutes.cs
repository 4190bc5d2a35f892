/*
 * Stand-in of the Onshape service: folders and the tree, documents with their workspace, versions,
 * history and elements, file imports and blobs, translations and exports.
 */
using System.Web;
using Newtonsoft.Json.Linq;
using static OnshapeServer.ServerApp;

namespace OnshapeServer
{
    public static class DocumentRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            // Folders and the tree
            app.MapPost("/api/folders", async (HttpRequest request) =>
            {
                JObject body = await Body(request);
                string? parentId = (string?)body["parentId"];
                if (!string.IsNullOrEmpty(parentId) && !store.Folders.ContainsKey(parentId))
                    throw new ApiError(404, $"Folder {parentId} not found");
                var folder = new JObject
                {
                    ["id"] = Store.NewId(),
                    ["name"] = (string?)body["name"] ?? throw new ApiError(400, "A folder needs a name"),
                    ["parentId"] = string.IsNullOrEmpty(parentId) ? null : parentId,
                    ["ownerId"] = body["ownerId"] ?? store.User["id"],
                    ["ownerType"] = body["ownerType"] ?? "0",
                    ["resourceType"] = "folder"
                };
                store.Folders[(string)folder["id"]!] = folder;
                return Json(folder);
            });

            IResult Tree(HttpRequest request, string? folderId)
            {
                if (folderId != null && !store.Folders.ContainsKey(folderId))
                    throw new ApiError(404, $"Folder {folderId} not found");
                IEnumerable<JToken> items = store.Folders.Values.Where(f => (string?)f["parentId"] == folderId)
                    .Concat(store.Documents.Values.Where(d => (string?)d.Info["parentId"] == folderId)
                        .Select(d => new JObject { ["id"] = d.Info["id"], ["name"] = d.Info["name"], ["parentId"] = folderId, ["resourceType"] = "document" }));
                if (request.Query["sortColumn"] == "name")
                    items = request.Query["sortOrder"] == "desc" ? items.OrderByDescending(i => (string?)i["name"]) : items.OrderBy(i => (string?)i["name"]);
                JObject page = store.Page(request, items);
                if (folderId != null && request.Query["getPathToRoot"] == "true")
                {
                    var path = new JArray();
                    for (string? id = folderId; id != null; id = (string?)store.Folders[id]["parentId"])
                        path.Add(store.Folders[id]);
                    page["pathToRoot"] = path;
                }
                return Json(page);
            }
            app.MapGet("/api/globaltreenodes/magic/1", (HttpRequest request) => Tree(request, null));
            app.MapGet("/api/globaltreenodes/folder/{folderId}", (HttpRequest request, string folderId) => Tree(request, folderId));

            // Documents
            app.MapPost("/api/documents", async (HttpRequest request) =>
            {
                JObject body = await Body(request);
                string? parentId = (string?)body["parentId"];
                if (!string.IsNullOrEmpty(parentId) && !store.Folders.ContainsKey(parentId))
                    throw new ApiError(404, $"Folder {parentId} not found");
                Doc doc = store.NewDocument(Store.NewId(), (string?)body["name"] ?? "Untitled document", string.IsNullOrEmpty(parentId) ? null : parentId, Store.NewId());
                JObject partStudio = store.NewElement(doc, "Part Studio 1", "PARTSTUDIO");
                store.NewElement(doc, "Assembly 1", "ASSEMBLY");
                var reply = (JObject)doc.Info.DeepClone();
                reply["defaultElementId"] = partStudio["id"];
                return Json(reply);
            });
            app.MapGet("/api/documents/{did}", (string did) => Json(store.Document(did).Info));
            app.MapDelete("/api/documents/d/{did}", (string did) =>
            {
                store.Document(did);
                // Removes the document outright. Onshape's delete moves a document to the trash
                // unless the forever flag is set, so there it can still be restored, but here a
                // second request for it gives 404.
                store.Documents.Remove(did);
                return Json(new JObject());
            });
            app.MapGet("/api/documents/d/{did}/workspaces", (string did) => Json(new JArray(store.Document(did).Info["defaultWorkspace"]!)));
            app.MapPost("/api/documents/d/{did}/versions", async (HttpRequest request, string did) =>
            {
                JObject body = await Body(request);
                Doc doc = store.Document(did);
                store.Elements(doc, "w", (string?)body["workspaceId"] ?? "", write: true);
                JObject version = store.NewVersion(doc, (string?)body["name"], (string?)body["description"]);
                return Json(version);
            });
            app.MapGet("/api/documents/d/{did}/versions", (string did) => Json(new JArray(store.Document(did).Versions)));
            app.MapGet("/api/documents/d/{did}/w/{wid}/documenthistory", (string did, string wid) =>
            {
                Doc doc = store.Document(did);
                store.Elements(doc, "w", wid);
                return Json(doc.History);
            });
            app.MapGet("/api/documents/d/{did}/{wvm}/{id}/elements", (HttpRequest request, string did, string wvm, string id) =>
            {
                JArray elements = store.Elements(store.Document(did), wvm, id);
                string? eid = request.Query["elementId"];
                return Json(new JArray(elements.Where(e => string.IsNullOrEmpty(eid) || (string?)e["id"] == eid)));
            });
            app.MapDelete("/api/elements/d/{did}/{wvm}/{id}/e/{eid}", (string did, string wvm, string id, string eid) =>
            {
                var (doc, element) = store.Target(did, wvm, id, eid, write: true);
                doc.Elements.Remove(element);
                store.Change(doc, "Delete tab: " + element["name"]);
                return Json(new JObject());
            });
            foreach (var (kind, elementType, defaultName) in new[] { ("partstudios", "PARTSTUDIO", "Part Studio"), ("assemblies", "ASSEMBLY", "Assembly") })
            {
                app.MapPost($"/api/{kind}/d/{{did}}/{{wvm}}/{{id}}", async (HttpRequest request, string did, string wvm, string id) =>
                {
                    JObject body = await Body(request);
                    Doc doc = store.Document(did);
                    store.Elements(doc, wvm, id, write: true);
                    JObject element = store.NewElement(doc, (string?)body["name"] ?? $"{defaultName} {doc.Elements.Count + 1}", elementType);
                    return Json(new JObject { ["id"] = element["id"], ["name"] = element["name"], ["elementType"] = elementType, ["angleUnits"] = element["angleUnits"], ["lengthUnits"] = element["lengthUnits"] });
                });
            }

            // Imports and blobs
            app.MapPost("/api/blobelements/d/{did}/{wvm}/{id}", async (HttpRequest request, string did, string wvm, string id) =>
            {
                var form = await request.ReadFormAsync();
                IFormFile file = form.Files["file"] ?? throw new ApiError(400, "No file part");
                Doc doc = store.Document(did);
                store.Elements(doc, wvm, id, write: true);
                string name = FileName(form, file);
                JObject blob = store.NewElement(doc, name, "BLOB");
                blob["filename"] = name;
                blob["_blob"] = await Bytes(file);
                var reply = new JObject { ["id"] = blob["id"] };
                if (form["translate"] == "true")
                {
                    string partName = Path.GetFileNameWithoutExtension(name);
                    JObject partStudio = store.NewElement(doc, partName, "PARTSTUDIO");
                    // Whatever the uploaded file holds, the new part studio gets one solid part
                    // with the fixed id JHD, named after the file without its extension. Onshape
                    // builds the parts from the file's own geometry.
                    partStudio["_parts"] = new JArray(new JObject { ["partId"] = "JHD", ["name"] = partName, ["bodyType"] = "solid" });
                    JObject translation = NewTranslation(store, doc, wvm, id, blob, Path.GetExtension(name).TrimStart('.').ToUpperInvariant());
                    translation["resultElementIds"] = new JArray(partStudio["id"]!);
                    translation["resultDocumentId"] = did;
                    translation["resultWorkspaceId"] = id;
                    reply["translationId"] = translation["id"];
                }
                return Json(reply);
            });
            app.MapPost("/api/blobelements/d/{did}/{wvm}/{id}/e/{eid}", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                var form = await request.ReadFormAsync();
                IFormFile file = form.Files["file"] ?? throw new ApiError(400, "No file part");
                var (doc, blob) = store.Target(did, wvm, id, eid, "BLOB", write: true);
                blob["filename"] = FileName(form, file);
                blob["_blob"] = await Bytes(file);
                store.Change(doc, "Update blob: " + blob["name"], blob);
                return Json(new JObject { ["id"] = eid });
            });
            app.MapGet("/api/blobelements/d/{did}/{wvm}/{id}/e/{eid}", (string did, string wvm, string id, string eid) =>
                Results.Bytes(Convert.FromBase64String((string?)store.Target(did, wvm, id, eid, "BLOB").element["_blob"] ?? ""), "application/octet-stream"));

            // Translations and exports
            app.MapGet("/api/translations/translationformats", () => Json(store.Seed["translationFormats"]!));
            app.MapGet("/api/translations/{tid}", (string tid) =>
                Json(store.Translations.GetValueOrDefault(tid) ?? throw new ApiError(404, $"Translation {tid} not found")));
            app.MapGet("/api/translations/d/{did}", (string did) =>
            {
                store.Document(did);
                return Json(new JObject { ["items"] = new JArray(store.Translations.Values.Where(t => (string?)t["documentId"] == did)) });
            });
            app.MapGet("/api/elements/translatorFormats/{did}/{wvm}/{id}/{eid}", (string did, string wvm, string id, string eid) =>
            {
                store.Target(did, wvm, id, eid);
                return Json(store.Seed["translationFormats"]!);
            });
            app.MapPost("/api/partstudios/d/{did}/{wvm}/{id}/e/{eid}/translations", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                JObject body = await Body(request);
                var (doc, element) = store.Target(did, wvm, id, eid, "PARTSTUDIO");
                return Json(Export(store, doc, wvm, id, element, new[] { element }, body));
            });
            app.MapPost("/api/documents/d/{did}/{wvm}/{id}/e/{eid}/export", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                JObject body = await Body(request);
                var (doc, element) = store.Target(did, wvm, id, eid);
                return Json(Export(store, doc, wvm, id, element, new[] { element }, body));
            });
            app.MapPost("/api/documents/d/{did}/{wvm}/{id}/translate", async (HttpRequest request, string did, string wvm, string id) =>
            {
                JObject body = await Body(request);
                Doc doc = store.Document(did);
                return Json(Export(store, doc, wvm, id, null, store.Elements(doc, wvm, id).OfType<JObject>(), body));
            });
            app.MapGet("/api/documents/d/{did}/externaldata/{fid}", (string did, string fid) =>
            {
                store.Document(did);
                return Results.Text(store.ExternalData.GetValueOrDefault(fid) ?? throw new ApiError(404, $"External data {fid} not found"));
            });
        }

        /// <summary>The file's name as the client encoded it (either spelling), else the file part's own.</summary>
        private static string FileName(IFormCollection form, IFormFile file) =>
            HttpUtility.UrlDecode(form["encodedFileName"].FirstOrDefault() ?? form["encodedFilename"].FirstOrDefault() ?? file.FileName);

        private static async Task<string> Bytes(IFormFile file)
        {
            using var buffer = new MemoryStream();
            await file.CopyToAsync(buffer);
            return Convert.ToBase64String(buffer.ToArray());
        }

        private static JObject NewTranslation(Store store, Doc doc, string wvm, string id, JObject? element, string format)
        {
            // Each translation is stored already finished, with requestState DONE, so a client
            // that polls it gets the result on its first read. Onshape runs translations in the
            // background, and they report ACTIVE until they end as DONE or FAILED.
            var translation = new JObject
            {
                ["id"] = Store.NewId(),
                ["requestState"] = "DONE",
                ["formatName"] = format,
                ["name"] = element?["name"] ?? doc.Info["name"],
                ["documentId"] = doc.Info["id"],
                [wvm == "v" ? "versionId" : "workspaceId"] = wvm == "m" ? doc.WorkspaceId : id,
                ["requestElementId"] = element?["id"]
            };
            translation["href"] = "/api/translations/" + translation["id"];
            store.Translations[(string)translation["id"]!] = translation;
            return translation;
        }

        /// <summary>
        /// The parts of the given elements, or of them those named in partIds (comma-separated);
        /// an unknown part id is refused.
        /// </summary>
        public static List<JObject> Parts(IEnumerable<JObject> elements, string? partIds)
        {
            var parts = elements.SelectMany(e => e["_parts"]?.OfType<JObject>() ?? []).ToList();
            if (string.IsNullOrEmpty(partIds))
                return parts;
            return partIds.Split(',').Select(pid => parts.FirstOrDefault(p => (string?)p["partId"] == pid) ?? throw new ApiError(404, $"Part {pid} not found")).ToList();
        }

        /// <summary>No kernel writes the file: the export's text names the format and lists the parts.</summary>
        public static string ExportText(string format, IEnumerable<JObject> parts, string? configuration) =>
            $"{format} export{(string.IsNullOrEmpty(configuration) ? "" : " of " + configuration)}\n" + string.Concat(parts.Select(p => $"{p["partId"]}\t{p["name"]}\n"));

        private static JObject Export(Store store, Doc doc, string wvm, string id, JObject? element, IEnumerable<JObject> elements, JObject body)
        {
            string format = (string?)body["formatName"] ?? (string?)body["format"] ?? throw new ApiError(400, "No format named");
            JObject translation = NewTranslation(store, doc, wvm, id, element, format);
            string fid = Store.NewId();
            store.ExternalData[fid] = ExportText(format, Parts(elements, (string?)body["partIds"]), (string?)body["configuration"]);
            translation["resultExternalDataIds"] = new JArray(fid);
            if (body["destinationName"] is JValue { Type: JTokenType.String } name)
                translation["name"] = name;
            return translation;
        }
    }
}
