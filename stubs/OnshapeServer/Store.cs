/*
 * Stand-in of the Onshape service: the state it keeps in memory, started from seed.json. Folders,
 * documents (their workspace, versions, history and elements), translations, comments, release
 * packages and sign-in codes and tokens live here. Properties whose names start with "_" are the
 * stand-in's own (a part studio's parts, a blob's bytes, ...) and are never sent.
 */
using Newtonsoft.Json.Linq;

namespace OnshapeServer
{
    public class ApiError : Exception
    {
        public int Status { get; }
        public ApiError(int status, string message) : base(message) { Status = status; }
    }

    public class Doc
    {
        public JObject Info = new();
        public string WorkspaceId = "";
        public JArray Elements = new();
        public List<JObject> Versions = new();
        public JArray History = new();
        public string Microversion = "";
    }

    public class Store
    {
        public JObject Seed;
        public int MaxPageSize;
        public Dictionary<string, JObject> Folders = new();
        public Dictionary<string, Doc> Documents = new();
        public Dictionary<string, JObject> Translations = new();
        public Dictionary<string, string> ExternalData = new();
        public List<JObject> Comments = new();
        public Dictionary<string, JObject> Releases = new();
        // Sign-in: code, access token or refresh token -> the company of that session.
        public Dictionary<string, string> Codes = new();
        public Dictionary<string, string> AccessTokens = new();
        public Dictionary<string, string> RefreshTokens = new();

        public Store(JObject seed, int maxPageSize)
        {
            Seed = seed;
            MaxPageSize = maxPageSize;
            foreach (JObject folder in seed["folders"]!)
                Folders[(string)folder["id"]!] = folder;
            foreach (JObject d in seed["documents"]!)
            {
                Doc doc = NewDocument((string)d["id"]!, (string)d["name"]!, (string?)d["parentId"], (string)d["workspaceId"]!);
                doc.Elements = (JArray)d["elements"]!;
                foreach (JObject element in doc.Elements)
                    element["microversionId"] = doc.Microversion;
            }
        }

        public Doc NewDocument(string id, string name, string? parentId, string workspaceId)
        {
            var doc = new Doc
            {
                WorkspaceId = workspaceId,
                Info = new JObject
                {
                    ["id"] = id,
                    ["name"] = name,
                    ["parentId"] = parentId,
                    ["isPublic"] = false,
                    ["defaultWorkspace"] = new JObject { ["id"] = workspaceId, ["name"] = "Main", ["href"] = $"/api/documents/d/{id}/workspaces/{workspaceId}" }
                }
            };
            Documents[id] = doc;
            Change(doc, "Document created");
            return doc;
        }

        /// <summary>A version of the workspace, which freezes its element list.</summary>
        public JObject NewVersion(Doc doc, string? name, string? description)
        {
            Change(doc, "Create version: " + name);
            var version = new JObject
            {
                ["id"] = NewId(),
                ["name"] = name,
                ["description"] = description,
                ["documentId"] = doc.Info["id"],
                ["workspaceId"] = doc.WorkspaceId,
                ["microversion"] = doc.Microversion,
                ["createdAt"] = DateTime.UtcNow.ToString("o"),
                ["_elements"] = doc.Elements.DeepClone()
            };
            doc.Versions.Add(version);
            return version;
        }

        public static string NewId() => Guid.NewGuid().ToString("N")[..24];

        public JObject User => (JObject)Seed["user"]!;

        /// <summary>A copy without the stand-in's own "_" properties, at any depth.</summary>
        public static JToken Public(JToken token)
        {
            JToken copy = token.DeepClone();
            Strip(copy);
            return copy;
        }

        private static void Strip(JToken token)
        {
            foreach (JToken child in token.Children().ToList())
            {
                if (child is JProperty p && p.Name.StartsWith('_'))
                    p.Remove();
                else
                    Strip(child);
            }
        }

        public Doc Document(string did) =>
            Documents.TryGetValue(did, out var doc) ? doc : throw new ApiError(404, $"Document {did} not found");

        /// <summary>Records a change: a new microversion and an entry in the document's history.</summary>
        public void Change(Doc doc, string description, JObject? element = null)
        {
            doc.Microversion = NewId();
            if (element != null)
                element["microversionId"] = doc.Microversion;
            doc.History.Add(new JObject
            {
                ["description"] = description,
                ["microversionId"] = doc.Microversion,
                ["date"] = DateTime.UtcNow.ToString("o"),
                ["userId"] = User["id"],
                ["username"] = User["name"]
            });
        }

        /// <summary>
        /// The element list that w/{wid}, v/{vid} or m/{mid} reads: the workspace's and the
        /// microversion's are the current ones, a version's is the one frozen when it was made.
        /// Changes go to the workspace only.
        /// </summary>
        public JArray Elements(Doc doc, string wvm, string id, bool write = false)
        {
            if (write && wvm != "w")
                throw new ApiError(403, "Only a workspace can be changed");
            JArray? elements = wvm switch
            {
                "w" when id == doc.WorkspaceId => doc.Elements,
                "v" => (JArray?)doc.Versions.FirstOrDefault(v => (string?)v["id"] == id)?["_elements"],
                "m" when doc.History.Any(h => (string?)h["microversionId"] == id) => doc.Elements,
                _ => null
            };
            return elements ?? throw new ApiError(404, $"{wvm}/{id} not found in document {doc.Info["id"]}");
        }

        public static JObject Element(JArray elements, string eid, string? elementType = null)
        {
            var element = elements.OfType<JObject>().FirstOrDefault(e => (string?)e["id"] == eid)
                ?? throw new ApiError(404, $"Element {eid} not found");
            if (elementType != null && (string?)element["elementType"] != elementType)
                throw new ApiError(400, $"Element {eid} is not a {elementType}");
            return element;
        }

        /// <summary>The element at d/{did}/{wvm}/{id}/e/{eid}, with its document.</summary>
        public (Doc doc, JObject element) Target(string did, string wvm, string id, string eid, string? elementType = null, bool write = false)
        {
            Doc doc = Document(did);
            return (doc, Element(Elements(doc, wvm, id, write), eid, elementType));
        }

        public JObject NewElement(Doc doc, string name, string elementType)
        {
            var element = new JObject
            {
                ["id"] = NewId(),
                ["name"] = name,
                ["elementType"] = elementType,
                ["type"] = elementType switch { "PARTSTUDIO" => "Part Studio", "ASSEMBLY" => "Assembly", "BLOB" => "Blob", _ => "Application" },
                ["dataType"] = elementType == "BLOB" ? "application/octet-stream" : "onshape/" + elementType.ToLowerInvariant(),
                ["lengthUnits"] = "millimeter",
                ["angleUnits"] = "degree",
                ["massUnits"] = "kilogram"
            };
            doc.Elements.Add(element);
            Change(doc, "Insert tab: " + name, element);
            return element;
        }

        /// <summary>
        /// One page of items from offset, at most limit of them and never more than the service's
        /// page size, with "next" the full URL of the following page while more remain.
        /// </summary>
        public JObject Page(HttpRequest request, IEnumerable<JToken> all)
        {
            var items = all.ToList();
            int offset = int.TryParse(request.Query["offset"], out var o) ? Math.Max(o, 0) : 0;
            int limit = int.TryParse(request.Query["limit"], out var l) && l > 0 ? l : 20;
            limit = Math.Min(limit, MaxPageSize);
            string Url(int from)
            {
                var query = request.Query.Where(q => q.Key != "offset").Select(q => q.Key + "=" + Uri.EscapeDataString(q.Value.ToString()))
                    .Append("offset=" + from);
                return $"{request.Scheme}://{request.Host}{request.PathBase}{request.Path}?{string.Join("&", query)}";
            }
            return new JObject
            {
                ["items"] = new JArray(items.Skip(offset).Take(limit).Select(Public)),
                ["href"] = Url(offset),
                ["previous"] = offset > 0 ? Url(Math.Max(offset - limit, 0)) : null,
                ["next"] = offset + limit < items.Count ? Url(offset + limit) : null
            };
        }
    }
}
