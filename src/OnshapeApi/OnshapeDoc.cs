/*
 * Holds the address of a document in the service (document, workspace or version, element,
 * microversion and configuration) and converts it to and from a URL. It can be filled from parts,
 * parsed from a document URL, or deserialized from JSON with single-letter keys. IsUsingWorkspace
 * decides whether WorkspaceId or VersionId is used when building URLs, so both constructors set it
 * together with the matching id. GetWorkspaceByMicroversionAsync fetches the document through the
 * client and copies its default workspace id in.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace OnshapeApi
{
    public class OnshapeDoc
    {
        // The document ID
        [JsonProperty("d")]
        public string DocumentId { get; set; }
        // The workspace ID
        [JsonProperty("w")]
        public string WorkspaceId { get; set; }
        // The element ID [Inconsistently used]
        [JsonProperty("e")]
        public string ElementId { get; set; }
        // The microversion ID
        [JsonProperty("m")]
        public string MicroVersionId { get; set; }
        // The VersionID
        [JsonProperty("v")]
        public string VersionId { get; set; }
        // Serialization version
        [JsonProperty("serializationVersion")]
        public string SerializationVersion { get; set; }
        // If the document URI used a W or a V for versioning (true -> W AKA workspace, false -> V AKA version)
        [JsonProperty("usingW")]
        public bool IsUsingWorkspace { get; set; }
        // The configuration name set in the URI
        [JsonProperty("configuration")]
        public string ConfigurationName { get; set; }


        /// <summary>
        /// worvisw decides where worv goes: true stores it as WorkspaceId, false as VersionId. The
        /// other id stays null.
        /// </summary>
        public OnshapeDoc(string d, string worv, string e, bool worvisw)
        {
            DocumentId = d;
            if (worvisw)
            {
                IsUsingWorkspace = true;
                WorkspaceId = worv;
            }
            else
            {
                IsUsingWorkspace = false;
                VersionId = worv;
            }
            ElementId = e;
        }
        //Expects doc addresses of form  https://host/documents/<did>/[w|v]/<wid|vid>/e/<eid>?microversion=<mid>
        public OnshapeDoc(string url)
        {
            var doc = url;
            // The query string is cut off before splitting on '/', so query text never ends up in
            // the element id.
            if (url.Contains("?"))
            {
                var splits = url.Split("?");
                doc = splits[0];
                // Takes the first '&'-separated pair starting with "configuration" and strips
                // "configuration=". For "?configuration=List_1%3DA&x=1" this gives "List_1%3DA",
                // still URL-encoded. Without such a pair the name stays null.
                ConfigurationName = splits[1].Split("&").FirstOrDefault(a => a.StartsWith("configuration"))?.Replace("configuration=", "");
            }
            var split = doc.Split('/').ToList();
            int did = split.FindIndex(a => a == "documents") + 1;
            int wid = split.FindIndex(a => a == "w") + 1;
            int vid = split.FindIndex(a => a == "v") + 1;
            int eid = split.FindIndex(a => a == "e") + 1;
            // wid == 0 means there is no "w" segment, so the address is read as a version. If "v"
            // is missing too, vid is 0 and VersionId stays null.
            if (wid == 0)
            {
                // this doc document is from a version
                VersionId = vid == 0 ? null : split[vid];
                IsUsingWorkspace = false;
            }
            else
            {
                // this doc document is from a workspace
                IsUsingWorkspace = true;
                WorkspaceId = split[wid];
            }
            DocumentId = split[did];
            // A URL without an "e" segment gives eid 0, and ElementId stays null.
            ElementId = eid == 0 ? null : split[eid];
        }

        /// <summary>
        /// Used by JSON deserialization, which then fills the properties from the single-letter
        /// keys.
        /// </summary>
        public OnshapeDoc()
        {

        }

        /// <summary>
        /// Generates a URL for the document and element in Onshape, including the version / workspace designation (V or W)
        /// </summary>
        /// <returns></returns>
        public string Url()
        {
            var url = GlobalAuth.BaseUri + "d/" + DocumentId + this.WOrVUrlPortion();

            // When ElementId is null or empty, the element part is left off and the URL points at
            // the document only.
            if (!string.IsNullOrEmpty(ElementId))
            {
                url += "/e/" + ElementId;
            }

            return url;
        }
        /// <summary>
        /// Utility function to format the portion of the URL that deals with the version / workspace designation
        /// (Though you probably should be using a versionId since the workspaceId level is tumultuous AT BEST)
        /// </summary>
        /// <returns></returns>
        public string WOrVUrlPortion()
        {
            // Only IsUsingWorkspace is checked, so a version address whose VersionId is null ends
            // in "/v/" with nothing after it.
            return (IsUsingWorkspace) ? "/w/" + WorkspaceId : "/v/" + VersionId;
        }

        /// <summary>
        /// Will attempt to get the workspaceId documents that are in version mode (by their versionID). Otherwise, will leave alone.
        /// </summary>
        /// <returns></returns>
        public async Task GetWorkspaceByMicroversionAsync(APIWrapper onshapeClient)
        {
            // Any exception from the lookup, including a null defaultWorkspace, is swallowed and
            // leaves WorkspaceId unchanged. IsUsingWorkspace is never changed here.
            try // We don't need to do anything if this fails
            {
                var doc = await onshapeClient.GetDocumentAsync(this);
                WorkspaceId = doc.DefaultWorkspace.Id;
            }
            catch (Exception)
            {
               
            }
        }
    }

}
