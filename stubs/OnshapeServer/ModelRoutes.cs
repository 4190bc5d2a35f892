/*
 * Stand-in of the Onshape service: assemblies, features, parts, metadata, materials,
 * configurations, FeatureScript, comments, releases and drawings. What a CAD kernel would compute
 * comes from the seed; FeatureScript is not run: the getAttributes and evVolume scripts that
 * APIWrapper builds are answered from the element's attributes and the parts' volumes.
 */
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using static OnshapeServer.ServerApp;

namespace OnshapeServer
{
    public static class ModelRoutes
    {
        private static readonly double[] Identity = [1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1];

        public static void Map(WebApplication app, Store store)
        {
            MapAssemblies(app, store);
            MapFeatures(app, store);
            MapParts(app, store);
            MapMetadata(app, store);
            MapOthers(app, store);
        }

        private static JArray List(JObject element, string name) => (JArray)(element[name] ??= new JArray());

        private static void MapAssemblies(WebApplication app, Store store)
        {
            app.MapGet("/api/assemblies/d/{did}/{wvm}/{id}/e/{eid}", (string did, string wvm, string id, string eid) =>
            {
                var (doc, assembly) = store.Target(did, wvm, id, eid, "ASSEMBLY");
                var parts = new JArray();
                foreach (JObject instance in List(assembly, "_instances").Where(i => (string?)i["type"] == "Part"))
                {
                    JObject part = DocumentRoutes.Parts([Store.Element(store.Document((string)instance["documentId"]!).Elements, (string)instance["elementId"]!)], (string?)instance["partId"])[0];
                    parts.Add(PartInfo(part, instance["documentId"]!, instance["elementId"]!, ""));
                }
                // subAssemblies and partStudioFeatures are always empty, and each listed part's
                // microversionId is blank, even when the assembly holds Assembly instances.
                // Onshape would describe each sub-assembly in subAssemblies.
                return Json(new JObject
                {
                    ["rootAssembly"] = new JObject
                    {
                        ["documentId"] = did,
                        ["elementId"] = eid,
                        ["documentMicroversion"] = doc.Microversion,
                        ["instances"] = List(assembly, "_instances"),
                        ["occurrences"] = List(assembly, "_occurrences")
                    },
                    ["subAssemblies"] = new JArray(),
                    ["parts"] = parts,
                    ["partStudioFeatures"] = new JArray()
                });
            });

            void AddInstances(Doc doc, JObject assembly, JObject request, JToken? transform)
            {
                Doc source = store.Document((string?)request["documentId"] ?? "");
                string? versionId = (string?)request["versionId"];
                JArray elements = string.IsNullOrEmpty(versionId) ? source.Elements : store.Elements(source, "v", versionId);
                JObject element = Store.Element(elements, (string?)request["elementId"] ?? "");
                var added = new List<(string type, string name, string? partId)>();
                if ((bool?)request["isAssembly"] == true || (string?)element["elementType"] == "ASSEMBLY")
                    added.Add(("Assembly", (string)element["name"]!, null));
                else if ((bool?)request["isWholePartStudio"] == true)
                    added.AddRange(DocumentRoutes.Parts([element], null).Where(p => p["_flat"] == null).Select(p => ("Part", (string)p["name"]!, (string?)p["partId"])));
                else
                    added.AddRange(DocumentRoutes.Parts([element], (string?)request["partId"] ?? throw new ApiError(400, "Name a part, a whole part studio or an assembly")).Select(p => ("Part", (string)p["name"]!, (string?)p["partId"])));
                foreach (var (type, name, partId) in added)
                {
                    string nodeId = "M" + Store.NewId()[..8];
                    int count = List(assembly, "_instances").Count(i => ((string?)i["name"])?.StartsWith(name + " <") == true);
                    List(assembly, "_instances").Add(new JObject
                    {
                        ["id"] = nodeId,
                        ["name"] = $"{name} <{count + 1}>",
                        ["type"] = type,
                        ["documentId"] = source.Info["id"],
                        ["elementId"] = element["id"],
                        ["partId"] = partId,
                        ["documentVersion"] = versionId,
                        ["configuration"] = (string?)request["configuration"] ?? "default",
                        ["isStandardContent"] = false,
                        ["suppressed"] = (bool?)request["isSuppressed"] ?? false
                    });
                    List(assembly, "_occurrences").Add(new JObject { ["path"] = new JArray(nodeId), ["transform"] = transform?.DeepClone() ?? new JArray(Identity), ["hidden"] = (bool?)request["isHidden"] ?? false });
                }
                store.Change(doc, "Insert instance", assembly);
            }

            app.MapPost("/api/assemblies/d/{did}/{wvm}/{id}/e/{eid}/instances", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                JObject body = await Body(request);
                var (doc, assembly) = store.Target(did, wvm, id, eid, "ASSEMBLY", write: true);
                AddInstances(doc, assembly, body, null);
                return Json(body);
            });
            app.MapPost("/api/assemblies/d/{did}/{wvm}/{id}/e/{eid}/transformedinstances", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                JObject body = await Body(request);
                var (doc, assembly) = store.Target(did, wvm, id, eid, "ASSEMBLY", write: true);
                foreach (JObject group in body["transformGroups"] ?? new JArray())
                    foreach (JObject instance in group["instances"] ?? new JArray())
                        AddInstances(doc, assembly, instance, group["transform"]);
                return Json(body);
            });
            app.MapPost("/api/assemblies/d/{did}/{wvm}/{id}/e/{eid}/occurrencetransforms", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                JObject body = await Body(request);
                var (doc, assembly) = store.Target(did, wvm, id, eid, "ASSEMBLY", write: true);
                double[] transform = body["transform"]?.ToObject<double[]>() is { Length: 16 } t ? t : throw new ApiError(400, "A transform has 16 numbers");
                foreach (JObject target in body["occurrences"] ?? new JArray())
                {
                    var occurrence = List(assembly, "_occurrences").FirstOrDefault(o => JToken.DeepEquals(o["path"], target["path"]))
                        ?? throw new ApiError(404, "No occurrence at " + target["path"]?.ToString(Newtonsoft.Json.Formatting.None));
                    occurrence["transform"] = new JArray((bool?)body["isRelative"] == true ? Multiply(transform, occurrence["transform"]!.ToObject<double[]>()!) : transform);
                }
                store.Change(doc, "Transform occurrences", assembly);
                return Json(body);
            });
            app.MapDelete("/api/assemblies/d/{did}/{wvm}/{id}/e/{eid}/instance/nodeid/{nodeId}", (string did, string wvm, string id, string eid, string nodeId) =>
            {
                var (doc, assembly) = store.Target(did, wvm, id, eid, "ASSEMBLY", write: true);
                JToken instance = List(assembly, "_instances").FirstOrDefault(i => (string?)i["id"] == nodeId) ?? throw new ApiError(404, $"Instance {nodeId} not found");
                instance.Remove();
                foreach (JToken occurrence in List(assembly, "_occurrences").Where(o => (string?)o["path"]?[0] == nodeId).ToList())
                    occurrence.Remove();
                store.Change(doc, "Delete instance", assembly);
                return Json(new JObject());
            });
            app.MapGet("/api/assemblies/d/{did}/e/{eid}/namedViews", (string did, string eid) =>
                Json(Store.Element(store.Document(did).Elements, eid, "ASSEMBLY")["_namedViews"] ?? new JObject { ["namedViews"] = new JObject() }));
        }

        /// <summary>a × b of two 4×4 matrices given row by row.</summary>
        private static double[] Multiply(double[] a, double[] b)
        {
            var product = new double[16];
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    for (int k = 0; k < 4; k++)
                        product[row * 4 + column] += a[row * 4 + k] * b[k * 4 + column];
            return product;
        }

        private static void MapFeatures(WebApplication app, Store store)
        {
            foreach (var (kind, elementType) in new[] { ("assemblies", "ASSEMBLY"), ("partstudios", "PARTSTUDIO") })
            {
                string features = $"/api/{kind}/d/{{did}}/{{wvm}}/{{id}}/e/{{eid}}/features";
                app.MapGet(features, (HttpRequest request, string did, string wvm, string id, string eid) =>
                {
                    var (doc, element) = store.Target(did, wvm, id, eid, elementType);
                    string? featureId = request.Query["featureId"];
                    var list = List(element, "_features").Where(f => string.IsNullOrEmpty(featureId) || (string?)f["message"]?["featureId"] == featureId).ToList();
                    return Json(new JObject
                    {
                        ["features"] = new JArray(list),
                        ["featureStates"] = new JArray(list.Select(f => new JObject { ["featureId"] = f["message"]?["featureId"], ["featureStatus"] = "OK" })),
                        ["rollbackIndex"] = element["_rollbackIndex"] ?? -1,
                        ["serializationVersion"] = "1.1.23",
                        ["sourceMicroversion"] = doc.Microversion,
                        ["isComplete"] = true
                    });
                });
                IResult Save(Doc doc, JObject element, JObject body, string? featureId)
                {
                    JObject feature = body["feature"] as JObject ?? throw new ApiError(400, "No feature");
                    JObject message = feature["message"] as JObject ?? throw new ApiError(400, "A feature needs a message");
                    if (string.IsNullOrEmpty((string?)message["featureId"]))
                        message["featureId"] = featureId ?? "F" + Store.NewId()[..10];
                    if (featureId == null)
                        List(element, "_features").Add(feature);
                    else
                        (List(element, "_features").FirstOrDefault(f => (string?)f["message"]?["featureId"] == featureId) ?? throw new ApiError(404, $"Feature {featureId} not found")).Replace(feature);
                    store.Change(doc, (featureId == null ? "Insert feature: " : "Edit feature: ") + message["name"], element);
                    return Json(new JObject { ["feature"] = feature, ["serializationVersion"] = "1.1.23", ["sourceMicroversion"] = doc.Microversion });
                }
                app.MapPost(features, async (HttpRequest request, string did, string wvm, string id, string eid) =>
                {
                    JObject body = await Body(request);
                    var (doc, element) = store.Target(did, wvm, id, eid, elementType, write: true);
                    return Save(doc, element, body, null);
                });
                app.MapPost(features + "/featureid/{fid}", async (HttpRequest request, string did, string wvm, string id, string eid, string fid) =>
                {
                    JObject body = await Body(request);
                    var (doc, element) = store.Target(did, wvm, id, eid, elementType, write: true);
                    return Save(doc, element, body, fid);
                });
                app.MapDelete(features + "/featureid/{fid}", (string did, string wvm, string id, string eid, string fid) =>
                {
                    var (doc, element) = store.Target(did, wvm, id, eid, elementType, write: true);
                    JToken feature = List(element, "_features").FirstOrDefault(f => (string?)f["message"]?["featureId"] == fid) ?? throw new ApiError(404, $"Feature {fid} not found");
                    feature.Remove();
                    store.Change(doc, "Delete feature: " + feature["message"]?["name"], element);
                    return Json(new JObject());
                });
            }
            foreach (var (kind, elementType) in new[] { ("assemblies", "ASSEMBLY"), ("partstudios", "PARTSTUDIO"), ("featurestudios", "FEATURESTUDIO") })
            {
                app.MapGet($"/api/{kind}/d/{{did}}/{{wvm}}/{{id}}/e/{{eid}}/featurespecs", (string did, string wvm, string id, string eid) =>
                {
                    var (doc, element) = store.Target(did, wvm, id, eid, elementType);
                    return Json(new JObject { ["featureSpecs"] = element["_featureSpecs"] ?? store.Seed["featureSpecs"]![elementType] ?? new JArray(), ["serializationVersion"] = "1.1.23", ["sourceMicroversion"] = doc.Microversion });
                });
            }
            app.MapPost("/api/partstudios/d/{did}/{wvm}/{id}/e/{eid}/features/rollback", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                JObject body = await Body(request);
                var (doc, element) = store.Target(did, wvm, id, eid, "PARTSTUDIO", write: true);
                int index = (int?)body["rollbackIndex"] ?? -1;
                if (index < -1 || index > List(element, "_features").Count)
                    throw new ApiError(400, $"Rollback index {index} is out of range");
                // Only the index is stored, and the parts, volumes and attributes read by other
                // routes stay as they were. In Onshape, features after the rollback bar no longer
                // shape the parts.
                element["_rollbackIndex"] = index;
                store.Change(doc, "Move rollback bar", element);
                return Json(new JObject { ["rollbackIndex"] = index, ["serializationVersion"] = "1.1.23", ["sourceMicroversion"] = doc.Microversion });
            });
            app.MapGet("/api/partstudios/d/{did}/{wvm}/{id}/e/{eid}/bodydetails", (string did, string wvm, string id, string eid) =>
                Json(store.Target(did, wvm, id, eid, "PARTSTUDIO").element["_bodyDetails"] ?? new JObject { ["bodies"] = new JArray() }));
            app.MapPost("/api/partstudios/d/{did}/{wvm}/{id}/e/{eid}/featurescript", async (HttpRequest request, string did, string wvm, string id, string eid) =>
            {
                string script = (string?)(await Body(request))["script"] ?? "";
                var (doc, element) = store.Target(did, wvm, id, eid, "PARTSTUDIO");
                JObject result;
                if (script.Contains("getAttributes("))
                {
                    string name = Regex.Match(script, "\"name\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
                    // One array a part, holding the maps of that part's attributes of the name.
                    var groups = List(element, "_attributes").Where(a => (string?)a["name"] == name).GroupBy(a => (string?)a["partId"]);
                    result = FeatureScriptValue(new JArray(groups.Select(g => new JArray(g.Select(a => a["value"])))));
                }
                else if (script.Contains("evVolume("))
                {
                    double volume = DocumentRoutes.Parts([element], null).Sum(p => (double?)p["_volume"] ?? 0);
                    result = new JObject { ["type"] = 1817, ["typeName"] = "BTFSValueWithUnits", ["message"] = new JObject { ["value"] = volume, ["unitToPower"] = new JArray(new JObject { ["key"] = "METER", ["value"] = 3 }) } };
                }
                else
                    throw new ApiError(400, "The stand-in answers only the getAttributes and evVolume scripts");
                return Json(new JObject { ["result"] = result, ["notices"] = new JArray(), ["console"] = "", ["serializationVersion"] = "1.1.23", ["sourceMicroversion"] = doc.Microversion });
            });
        }

        /// <summary>A JSON value in the nested type, typeName and message layout of FeatureScript's values.</summary>
        private static JObject FeatureScriptValue(JToken value)
        {
            JObject Wrap(int type, string typeName, JToken inner) => new() { ["type"] = type, ["typeName"] = typeName, ["message"] = new JObject { ["value"] = inner } };
            return value switch
            {
                JArray array => Wrap(1499, "BTFSValueArray", new JArray(array.Select(FeatureScriptValue))),
                JObject map => Wrap(2062, "BTFSValueMap", new JArray(map.Properties().Select(p => new JObject
                {
                    ["type"] = 2077,
                    ["typeName"] = "BTFSValueMapEntry",
                    ["message"] = new JObject { ["key"] = FeatureScriptValue(p.Name), ["value"] = FeatureScriptValue(p.Value) }
                }))),
                JValue { Type: JTokenType.String } => Wrap(1422, "BTFSValueString", value),
                JValue { Type: JTokenType.Boolean } => Wrap(1195, "BTFSValueBoolean", value),
                _ => Wrap(772, "BTFSValueNumber", value)
            };
        }

        private static JObject PartInfo(JObject part, JToken documentId, JToken elementId, JToken microversionId)
        {
            var info = (JObject)Store.Public(part);
            info["documentId"] = documentId;
            info["elementId"] = elementId;
            info["microversionId"] = microversionId;
            info["configuration"] = "default";
            return info;
        }

        private static void MapParts(WebApplication app, Store store)
        {
            IResult Parts(JArray elements, string did, bool includeFlat) => Json(new JArray(elements.OfType<JObject>()
                .Where(e => (string?)e["elementType"] == "PARTSTUDIO")
                .SelectMany(e => DocumentRoutes.Parts([e], null).Where(p => includeFlat || p["_flat"] == null).Select(p => PartInfo(p, did, e["id"]!, e["microversionId"] ?? "")))));
            app.MapGet("/api/parts/d/{did}/{wvm}/{id}", (string did, string wvm, string id) => Parts(store.Elements(store.Document(did), wvm, id), did, false));
            app.MapGet("/api/parts/d/{did}/{wvm}/{id}/e/{eid}", (HttpRequest request, string did, string wvm, string id, string eid) =>
                Parts(new JArray(store.Target(did, wvm, id, eid, "PARTSTUDIO").element), did, request.Query["includeFlatParts"] == "true"));

            const string part = "/api/parts/d/{did}/{wvm}/{id}/e/{eid}/partid/{pid}";
            JObject Part(string did, string wvm, string id, string eid, string pid) =>
                DocumentRoutes.Parts([store.Target(did, wvm, id, eid, "PARTSTUDIO").element], pid)[0];
            app.MapGet(part + "/massproperties", (string did, string wvm, string id, string eid, string pid) =>
            {
                JObject found = Part(did, wvm, id, eid, pid);
                double? mass = (double?)found["_mass"], volume = (double?)found["_volume"];
                // Only hasMass, mass and volume are filled, each as three copies of the stored
                // value, with 0 when none is stored. Onshape's three entries are a value with its
                // lower and upper bound, and its reply also gives centroid and inertia.
                var body = new JObject { ["hasMass"] = mass != null, ["mass"] = new JArray(mass ?? 0, mass ?? 0, mass ?? 0), ["volume"] = new JArray(volume ?? 0, volume ?? 0, volume ?? 0) };
                return Json(new JObject { ["bodies"] = new JObject { [pid] = body }, ["microversionId"] = store.Document(did).Microversion });
            });
            app.MapGet(part + "/metadata", (string did, string wvm, string id, string eid, string pid) =>
                Json(new JObject { ["material"] = Part(did, wvm, id, eid, pid)["_material"] }));
            app.MapPost(part + "/metadata", async (HttpRequest request, string did, string wvm, string id, string eid, string pid) =>
            {
                JObject body = await Body(request);
                var (doc, element) = store.Target(did, wvm, id, eid, "PARTSTUDIO", write: true);
                JObject found = DocumentRoutes.Parts([element], pid)[0];
                found["_material"] = body["material"] ?? throw new ApiError(400, "No material");
                store.Change(doc, "Set material: " + body["material"]?["displayName"], element);
                return Json(new JObject { ["material"] = found["_material"] });
            });
            app.MapGet("/api/parts/d/{did}/{wvm}/{id}/partid/{pid}/sheetmetal/bendtable", (string did, string wvm, string id, string pid) =>
                Json(DocumentRoutes.Parts(store.Elements(store.Document(did), wvm, id).OfType<JObject>(), null).FirstOrDefault(p => (string?)p["partId"] == pid)?["_bendTable"]
                    ?? throw new ApiError(404, $"No sheet metal part {pid}")));
        }

        private static void MapMetadata(WebApplication app, Store store)
        {
            // The owner's categories or properties, and with includeOnshape those of no owner too.
            IEnumerable<JToken> Owned(HttpRequest request, string list)
            {
                string? owner = request.Query["ownerId"];
                return store.Seed[list]!.Where(c => string.IsNullOrEmpty(owner) || (string?)c["ownerId"] == owner
                    || (request.Query["includeOnshape"] == "true" && c["ownerId"]?.Type == JTokenType.Null));
            }
            app.MapGet("/api/metadatacategory", (HttpRequest request) => Json(store.Page(request, Owned(request, "metadataCategories"))));
            app.MapGet("/api/metadatacategory/properties", (HttpRequest request) => Json(store.Page(request, Owned(request, "metadataProperties"))));

            JArray Values(JObject? stored) => new(stored?.Properties().Select(p => new JObject
            {
                ["propertyId"] = p.Name,
                ["name"] = store.Seed["metadataProperties"]!.First(m => (string?)m["id"] == p.Name)["name"],
                ["value"] = p.Value
            }) ?? []);
            app.MapGet("/api/metadata/d/{did}/m/{mid}/e/{eid}", (string did, string mid, string eid) =>
            {
                JObject metadata = (JObject?)store.Target(did, "m", mid, eid).element["_metadata"] ?? new JObject();
                var reply = new JObject { ["properties"] = Values((JObject?)metadata[""]) };
                foreach (string prefix in new[] { "configuration", "part" })
                    reply[prefix + "s"] = new JObject(metadata.Properties().Where(p => p.Name.StartsWith(prefix + "="))
                        .Select(p => new JProperty(p.Name[(prefix.Length + 1)..], Values((JObject)p.Value))));
                return Json(reply);
            });
            async Task<IResult> Update(HttpRequest request, string did, string wid, string eid, string key)
            {
                JObject body = await Body(request);
                var (doc, element) = store.Target(did, "w", wid, eid, write: true);
                var values = (JObject?)((JObject)(element["_metadata"] ??= new JObject()))[key] ?? new JObject();
                foreach (JObject property in body["properties"] ?? new JArray())
                {
                    string propertyId = (string?)property["propertyId"] ?? "";
                    if (!store.Seed["metadataProperties"]!.Any(m => (string?)m["id"] == propertyId))
                        throw new ApiError(400, $"Unknown property {propertyId}");
                    values[propertyId] = property["value"];
                }
                element["_metadata"]![key] = values;
                store.Change(doc, "Update properties", element);
                return Json(new JObject { ["properties"] = Values(values) });
            }
            app.MapPost("/api/metadata/d/{did}/w/{wid}/e/{eid}", (HttpRequest request, string did, string wid, string eid) =>
                Update(request, did, wid, eid, string.IsNullOrEmpty(request.Query["configuration"]) ? "" : "configuration=" + request.Query["configuration"]));
            app.MapPost("/api/metadata/d/{did}/w/{wid}/e/{eid}/p/{pid}", (HttpRequest request, string did, string wid, string eid, string pid) =>
            {
                DocumentRoutes.Parts([store.Target(did, "w", wid, eid).element], pid);
                return Update(request, did, wid, eid, "part=" + pid);
            });
        }

        private static void MapOthers(WebApplication app, Store store)
        {
            // Materials
            app.MapGet("/api/users/settings/materiallibraries", () => Json(new JObject { ["libraries"] = store.Seed["materialLibraries"] }));
            app.MapGet("/api/materials/libraries/d/{did}/e/{eid}", (string did, string eid) =>
            {
                JToken library = store.Seed["materialLibraries"]!.FirstOrDefault(l => (string?)l["documentId"] == did && (string?)l["elementId"] == eid)
                    ?? throw new ApiError(404, "Material library not found");
                var reply = (JObject)Store.Public(library);
                reply["materials"] = library["_materials"];
                return Json(reply);
            });

            // Configurations
            app.MapGet("/api/elements/d/{did}/{wvm}/{id}/e/{eid}/configuration", (string did, string wvm, string id, string eid) =>
            {
                var (doc, element) = store.Target(did, wvm, id, eid);
                var configuration = (JObject?)element["_configuration"]?.DeepClone() ?? new JObject { ["configurationParameters"] = new JArray(), ["currentConfiguration"] = new JArray() };
                configuration["sourceMicroversion"] = doc.Microversion;
                return Json(configuration);
            });
            app.MapPost("/api/elements/d/{did}/e/{eid}/configurationencodings", async (HttpRequest request, string did, string eid) =>
            {
                JObject body = await Body(request);
                JObject element = Store.Element(store.Document(did).Elements, eid);
                var known = element["_configuration"]?["configurationParameters"]?.Select(p => (string?)p["message"]?["parameterId"]).ToList() ?? [];
                var pairs = (body["parameters"] ?? new JArray()).Select(p => (string?)p["parameterId"] is string pid && known.Contains(pid)
                    ? pid + "=" + p["parameterValue"] : throw new ApiError(400, $"Unknown configuration parameter {p["parameterId"]}"));
                string encodedId = Uri.EscapeDataString(string.Join(";", pairs));
                return Json(new JObject { ["encodedId"] = encodedId, ["queryParam"] = "configuration=" + encodedId });
            });

            // Comments
            app.MapPost("/api/comments", async (HttpRequest request) =>
            {
                JObject body = await Body(request);
                store.Document((string?)body["documentId"] ?? "");
                var comment = (JObject)body.DeepClone();
                comment["id"] = Store.NewId();
                comment["createdAt"] = DateTime.UtcNow.ToString("o");
                comment["user"] = new JObject { ["id"] = store.User["id"], ["name"] = store.User["name"] };
                comment["topLevel"] = string.IsNullOrEmpty((string?)body["parentId"]);
                comment["replyCount"] = 0;
                comment["state"] = 1;
                comment["canDelete"] = true;
                if (!(bool)comment["topLevel"]!)
                {
                    JObject parent = store.Comments.FirstOrDefault(c => (string?)c["id"] == (string?)body["parentId"]) ?? throw new ApiError(404, "Parent comment not found");
                    parent["replyCount"] = (int)parent["replyCount"]! + 1;
                }
                store.Comments.Add(comment);
                return Json(comment);
            });
            app.MapGet("/api/comments", (HttpRequest request) =>
            {
                string? did = request.Query["did"], eid = request.Query["eid"];
                return Json(store.Page(request, store.Comments.Where(c => (string?)c["documentId"] == did && (string.IsNullOrEmpty(eid) || (string?)c["elementId"] == eid))));
            });

            // Releases
            app.MapPost("/api/releasepackages/release/{workflowId}", async (HttpRequest request, string workflowId) =>
            {
                JObject body = await Body(request);
                if (!store.Seed["releaseWorkflows"]!.Any(w => (string?)w == workflowId))
                    throw new ApiError(404, $"Release workflow {workflowId} not found");
                var package = new JObject { ["id"] = Store.NewId(), ["name"] = (string?)body["name"] ?? "Release", ["state"] = "SETUP", ["workflowId"] = workflowId, ["properties"] = body["properties"] ?? new JArray(), ["items"] = new JArray() };
                package["href"] = "/api/releasepackages/" + package["id"];
                foreach (JObject item in body["items"] ?? new JArray())
                {
                    store.Document((string?)item["documentId"] ?? "");
                    item["id"] = Store.NewId();
                    ((JArray)package["items"]!).Add(item);
                }
                store.Releases[(string)package["id"]!] = package;
                return Json(package);
            });
            app.MapPost("/api/releasepackages/{id}", async (HttpRequest request, string id) =>
            {
                JObject body = await Body(request);
                JObject package = store.Releases.GetValueOrDefault(id) ?? throw new ApiError(404, $"Release package {id} not found");
                bool release = request.Query["wfaction"] == "CREATE_AND_RELEASE";
                if (!release && request.Query["action"] != "UPDATE")
                    throw new ApiError(400, "Give action=UPDATE or wfaction=CREATE_AND_RELEASE");
                if ((string?)package["state"] == "RELEASED")
                    throw new ApiError(400, "The package is released already");
                if (body["name"] is JValue { Type: JTokenType.String } name)
                    package["name"] = name;
                if (body["properties"] is JArray properties)
                    package["properties"] = properties;
                foreach (JObject item in body["items"] ?? new JArray())
                    if (package["items"]!.FirstOrDefault(i => (string?)i["id"] == (string?)item["id"]) is JObject known && item["properties"] is JArray itemProperties)
                        known["properties"] = itemProperties;
                if (release)
                {
                    // Releasing versions each item's document once.
                    var versions = new Dictionary<string, string>();
                    foreach (JObject item in package["items"]!)
                    {
                        string did = (string)item["documentId"]!;
                        if (!versions.ContainsKey(did))
                            versions[did] = (string)store.NewVersion(store.Document(did), (string?)package["name"], "Released")["id"]!;
                        item["versionId"] = versions[did];
                    }
                    package["state"] = "RELEASED";
                }
                return Json(package);
            });

            // Drawings
            app.MapGet("/api/appelements/d/{did}/{wvm}/{id}/e/{eid}/views", (string did, string wvm, string id, string eid) =>
                Json(new JObject { ["items"] = store.Target(did, wvm, id, eid, "APPLICATION").element["_views"] ?? throw new ApiError(404, "Not a drawing") }));
            app.MapGet("/api/appelements/d/{did}/{wvm}/{id}/e/{eid}/views/{viewId}/jsongeometry", (string did, string wvm, string id, string eid, string viewId) =>
                Json(store.Target(did, wvm, id, eid, "APPLICATION").element["_geometry"]?[viewId] ?? throw new ApiError(404, $"View {viewId} not found")));

            // Parasolid: the export's text for the chosen parts
            app.MapGet("/api/partstudios/d/{did}/{wvm}/{id}/e/{eid}/parasolid", (HttpRequest request, string did, string wvm, string id, string eid) =>
                Results.Text(DocumentRoutes.ExportText("PARASOLID", DocumentRoutes.Parts([store.Target(did, wvm, id, eid, "PARTSTUDIO").element], request.Query["partIds"]), request.Query["configuration"])));
        }
    }
}
