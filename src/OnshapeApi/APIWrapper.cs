/*
 * Wraps a set of Onshape REST endpoints behind async methods. Each method builds a relative path
 * from an OnshapeDoc's ids and passes it to the OnshapeClient held in BaseExecutionContext. The
 * constructor and SetAuth fill that shared context through InitExecutionContext. It keeps the
 * current context when the base URL and tokens match, and otherwise builds a new one in
 * ConstructExecutionContextAsync, which runs an interactive OAuth login when no tokens exist.
 * Every request method reads BaseExecutionContext.Client, so the context must be set before any
 * request; listing methods follow the server's next links until none remain, and a few fall back
 * to another endpoint when the first request throws.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Onshape.Api.Client;
using Onshape.Api.ConsoleApp;

using Serilog;
using Serilog.Context;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace OnshapeApi
{
    /// <summary>
    /// One instance holds one shared execution context. Replacing that context through SetAuth
    /// changes the client used by every later request made through this instance.
    /// </summary>
    public class APIWrapper
    {
        /// <summary>
        /// FeatureScript function text that returns the attributes named myAttribName found on
        /// every entity. GetFeatureScript builds the same shape of function with a caller-chosen
        /// attribute name.
        /// </summary>
        public string sampleFS = @"function(context is Context, queries is map)
        {
            return getAttributes(context, {
                ""entities"" : qEverything(),
                ""name"" : ""myAttribName""
             });
        }";

        /// <summary>
        /// Read when ConstructExecutionContextAsync creates an OnshapeClient.
        /// </summary>
        private readonly string _applicationVersion;

        /// <summary>
        /// Starts as null, and InitExecutionContext treats null as having no context yet, so its
        /// first call always builds a new context and stores it here.
        /// </summary>
        public CommandExecutionContext BaseExecutionContext { get; set; } = null;
        /// <summary>
        /// Joins the current client's access and refresh tokens with a four-colon separator, the
        /// format SplitTokens reads back. For example, access "abc" and refresh "def" give
        /// "abc::::def".
        /// </summary>
        public string GetTokensToStore()
        {
            return BaseExecutionContext.Client.AccessToken + "::::" + BaseExecutionContext.Client.RefreshToken;
        }

        /// <summary>
        /// Splits on the four-colon separator and returns the first two pieces as (access,
        /// refresh), so "abc::::def" gives ("abc", "def"). Input with no separator has no second
        /// piece, and the index 1 access throws IndexOutOfRangeException.
        /// </summary>
        public static Tuple<string, string> SplitTokens(string tokens)
        {
            return new Tuple<string, string>(tokens.Split("::::")[0], tokens.Split("::::")[1]);
        }
        /// <summary>
        /// With GlobalAuth.PerUserAuth set, the tokens passed in are used. Otherwise the
        /// process-wide GlobalAuth tokens are used and both arguments are ignored.
        /// </summary>
        public APIWrapper(string applicationVersion, string? oauthToken = null, string? oauthRefreshToken = null)
        {
            if (GlobalAuth.PerUserAuth)
            {
                BaseExecutionContext = InitExecutionContext(oauthToken, oauthRefreshToken);
            }
            else
            {
                BaseExecutionContext = InitExecutionContext(GlobalAuth.AccessToken, GlobalAuth.RefreshToken);
            }

            _applicationVersion = applicationVersion;
        }

        /// <summary>
        /// Overwrites BaseExecutionContext with whatever InitExecutionContext returns. That is the
        /// existing context itself when the base URL and the given tokens already match it.
        /// </summary>
        public void SetAuth(string? oauthToken = null, string? oauthRefreshToken = null)
        {
            BaseExecutionContext = InitExecutionContext(oauthToken, oauthRefreshToken);
        }
        
        /// <summary>
        /// Keeps the current context only if its BaseURL equals GlobalAuth.BaseUri ignoring case,
        /// and each non-null token argument equals the client's matching token ignoring case. A
        /// null argument therefore never forces a rebuild. In any other case a fresh context is
        /// built, and the calling thread blocks on the async constructor call.
        /// </summary>
        private CommandExecutionContext InitExecutionContext(string? oauthToken = null, string? oauthRefreshToken = null)
        {
            CommandExecutionContext? context = null;

            bool interactiveMode = false;
            // When a context already exists, the result is only returned and not stored here;
            // storing it is left to the caller, as SetAuth does.
            if (BaseExecutionContext != null)
            {
                bool sameAuth = string.Equals(BaseExecutionContext.BaseURL, GlobalAuth.BaseUri, StringComparison.InvariantCultureIgnoreCase);
                // Example: with an existing access token "abc", an argument of "ABC" still counts
                // as the same auth because the comparison ignores case.
                sameAuth = sameAuth && (oauthToken == null || string.Equals(BaseExecutionContext.Client.AccessToken, oauthToken, StringComparison.InvariantCultureIgnoreCase));
                sameAuth = sameAuth && (oauthRefreshToken == null || string.Equals(BaseExecutionContext.Client.RefreshToken, oauthRefreshToken, StringComparison.InvariantCultureIgnoreCase));

                context = sameAuth
                    ? BaseExecutionContext
                    : ConstructExecutionContextAsync(GlobalAuth.BaseUri, GlobalAuth.OAuthClientId, GlobalAuth.OauthClientSecret, oauthToken, oauthRefreshToken, interactiveMode).GetAwaiter().GetResult();
            }
            else
            {
                // First-time path: the new context is stored at once, so BaseExecutionContext is
                // non-null for every later call.
                context = ConstructExecutionContextAsync(GlobalAuth.BaseUri, GlobalAuth.OAuthClientId, GlobalAuth.OauthClientSecret, oauthToken, oauthRefreshToken, interactiveMode).GetAwaiter().GetResult();
                BaseExecutionContext = context;
            }

            return context;

        }
        /// <summary>
        /// Builds an OnshapeClient from the given base URI, OAuth client credentials and tokens,
        /// wrapped in a CommandExecutionContext. Login runs only when the access token is null and
        /// the refresh token is null or empty. A null access token with a refresh token present
        /// skips login, and the null access token goes into the client as it is.
        /// </summary>
        private async Task<CommandExecutionContext> ConstructExecutionContextAsync(string baseUri, string clientId, string clientSecret, string oauthToken, string oauthRefreshToken, bool interactiveMode)
        {

            if (oauthToken == null)
            {
                if (string.IsNullOrEmpty(oauthRefreshToken))
                {
                    // Sets up the OAuth flow against GlobalAuth.AuthURL. A configured
                    // ManualCompanyId is appended to the authorize URL template as a company_id
                    // query parameter before authentication starts.
                    OnshapeOAuth authClass = new(GlobalAuth.AuthURL, clientId, clientSecret);
                    if (!string.IsNullOrEmpty(GlobalAuth.ManualCompanyId))
                        authClass.AUTH_URI_TEMPLATE += "&company_id=" + GlobalAuth.ManualCompanyId;

                    // Waits until the interactive authentication finishes, then takes the access
                    // and refresh tokens it obtained.
                    await authClass.AuthenticateBlockingAsync();
                    oauthToken = authClass.AccessToken;
                    oauthRefreshToken = authClass.RefreshToken;

                    // In shared-auth mode the new tokens become the global ones, and SetAuth
                    // rebuilds BaseExecutionContext with them before this method builds and
                    // returns its own context. The tokens are persisted only when
                    // GlobalAuth.StoreToken is set.
                    if (!GlobalAuth.PerUserAuth)
                    {
                        GlobalAuth.AccessToken = oauthToken;
                        GlobalAuth.RefreshToken = oauthRefreshToken;
                        SetAuth(GlobalAuth.AccessToken, GlobalAuth.RefreshToken);

                        if (GlobalAuth.StoreToken)
                            GlobalAuth.StoreTokens(GlobalAuth.AccessToken, GlobalAuth.RefreshToken);

                    }
                }
            }

            // Each client carries both tokens, the OAuth client id and secret, and the base URI,
            // all of which later requests use.
            OnshapeClient client = new(_applicationVersion)
            {
                AccessToken = oauthToken,
                RefreshToken = oauthRefreshToken,
                BaseUri = baseUri,
                ClientId = clientId,
                ClientSecret = clientSecret
            };
            return new CommandExecutionContext
            {
                BaseURL = baseUri,
                InteractiveMode = interactiveMode,
                Client = client
            };
        }
        /// <summary>
        /// Posts the new instance to the assembly element's instances endpoint. The document's
        /// workspace or version segment comes from WOrVUrlPortion, and the server's reply is
        /// deserialized as OnshapeNewInstance.
        /// </summary>
        public async Task<OnshapeNewInstance> AddInstanceToAssemblyAsync(OnshapeDoc docinfo, OnshapeNewInstance newInstance)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId+ "/instances";

            
            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeNewInstance>(fsURI, newInstance);

        }

        /// <summary>
        /// The version body takes the document and workspace ids from docinfo, while the path uses
        /// only the document id. The workspace is identified through the body, not the URL.
        /// </summary>
        public async Task<OnshapeVersion> CreateVersionAsync(OnshapeDoc docinfo, string versionName, string description = "")
        {
            OnshapeVersion version = new()
            {
                DocumentId = docinfo.DocumentId,
                WorkspaceId = docinfo.WorkspaceId,
                Name = versionName,
                Description = description
            };

            string url = "/api/documents/d/"+docinfo.DocumentId+"/versions";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeVersion>(url, version);

        }

        public async Task<OnshapeVersion[]> GetDocumentVersionsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/d/" + docinfo.DocumentId + "/versions";
            
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeVersion[]>(fsURI);

        }

        /// <summary>
        /// Asks for the element list filtered by elementId and returns the first entry. An empty
        /// array makes elements[0] throw IndexOutOfRangeException.
        /// </summary>
        public async Task<OnshapeElement> GetElementAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/d/"+docinfo.DocumentId+ docinfo.WOrVUrlPortion() + "/elements?elementId="+docinfo.ElementId;

            OnshapeElement[] elements = await BaseExecutionContext.Client.HttpGetAsync<OnshapeElement[]>(fsURI);

            return elements[0];

        }

        /// <summary>
        /// A null, empty or whitespace folder id throws ApplicationException before any request is
        /// made. Otherwise the response is returned as a plain object, with no typed model.
        /// </summary>
        public async Task<object?> GetDocumentsInFolder(string folderId)
        {
            if (string.IsNullOrWhiteSpace(folderId))
                throw new ApplicationException("folderId");

            // get documents in folder (just activce and get tree to root)
            string url =   $"/api/globaltreenodes/folder/{folderId}/?getPathToRoot=true&limit=50&sortColumn=name&sortOrder=desc";

            object? documents = await BaseExecutionContext.Client.HttpGetAsync<object>(url);

            return documents;
        }
        /// <summary>
        /// Collects folder nodes only, walking down the tree. A depth above 3 returns an empty
        /// array, so a call with depth 0 fetches levels 0 through 3, and a call with depth 4
        /// fetches nothing. Without parentId the walk starts from the root listing; with one it
        /// lists that folder. Results come back in no fixed order because parallel child walks add
        /// to a ConcurrentBag.
        /// </summary>
        public async Task<OnshapeGlobalTreeNodeItem[]> GetFoldersNodesAsync(int depth, string parentId = "", bool recursive = true)
        {
            // default URI is everything at root and below
            string tnURI = $"/api/globaltreenodes/magic/1?limit=50";

            // but if a folder is given then just enumerate folders if them
            if (!string.IsNullOrEmpty(parentId))
                tnURI = $"/api/globaltreenodes/folder/{parentId}?limit=50";

            // A ConcurrentBag is used because the async lambdas below can resume concurrently, and
            // all of them add to this one collection.
            ConcurrentBag<OnshapeGlobalTreeNodeItem> items = new ConcurrentBag<OnshapeGlobalTreeNodeItem>();

            // The depth check runs after the URI is built but before any request, so the deepest
            // level makes no HTTP call.
            if (depth > 3)
            {
               return items.ToArray<OnshapeGlobalTreeNodeItem>();
            }

            // call Tree endpoint
            OnshapeGlobalTreeNode folders = await BaseExecutionContext.Client.HttpGetAsync<OnshapeGlobalTreeNode>(tnURI);

                 // recursively call again for folders if they exist
            List<OnshapeGlobalTreeNodeItem> treeNodeList = new List<OnshapeGlobalTreeNodeItem>();
            treeNodeList.AddRange(folders.Items);
            // Each item on the page gets its own task. Non-folder items such as documents are
            // dropped, and each folder is added before its subfolders are fetched one level
            // deeper.
            var tasks = treeNodeList.Select( async tn =>
            {
                if (tn.ResourceType == "folder")
                {
                    items.Add(tn);
                    if(recursive)
                    {
                        OnshapeGlobalTreeNodeItem[] rfolders = await GetFoldersNodesAsync(depth+1, tn.Id, recursive);
                        foreach (OnshapeGlobalTreeNodeItem nf in rfolders)
                        {
                            items.Add(nf);
                        }
                    }
                }
            });
            // All child walks for the first page finish before any further page is requested.
            await Task.WhenAll(tasks);
            
            // Follows the server's Next link page by page, applying the same folder filtering and
            // recursion, until Next is null. Each page's child walks complete before the following
            // page is fetched.
            while (folders.Next != null)
            {
                // if there is more node items, request again and repeat
                folders = await BaseExecutionContext.Client.HttpGetAsync<OnshapeGlobalTreeNode>(folders.Next);

                // recursively call again for folders if they exist
                List<OnshapeGlobalTreeNodeItem> folderList2 = new List<OnshapeGlobalTreeNodeItem>();
                folderList2.AddRange(folders.Items);
                var tasksWhile = folderList2.Select(async f =>
                {
                    if (f.ResourceType == "folder")
                    {
                        items.Add(f);
                        if (recursive)
                        {
                            OnshapeGlobalTreeNodeItem[] ftems = await GetFoldersNodesAsync(depth + 1, f.Id);
                            foreach (OnshapeGlobalTreeNodeItem nf in ftems)
                            {
                                items.Add(nf);
                            }
                        }
                    }
                });
                await Task.WhenAll(tasksWhile);
                
            }
            return items.ToArray<OnshapeGlobalTreeNodeItem>();
        }

        public async Task<OnshapeElement[]> GetElementsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/elements";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeElement[]>(fsURI);

        }

        /// <summary>
        /// Returns the blob element's content as a stream from the client rather than as a
        /// deserialized model.
        /// </summary>
        public async Task<Stream> GetBlobJsonAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/blobelements/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId;
           
            return await BaseExecutionContext.Client.HttpGetStreamAsync<string>(fsURI);

        }
        public async Task<object> GetBendTableAsync(OnshapeDoc docinfo, string partid)
        {
            string fsURI = $"/api/parts/d/{docinfo.DocumentId}{docinfo.WOrVUrlPortion()}/partid/{partid}/sheetmetal/bendtable";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        public async Task<OnshapeNewDocumentRequest> CreateDocumentAsync(OnshapeNewDocumentRequest newdoc)
        {
            string fsURI = "/api/documents";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeNewDocumentRequest>(fsURI, newdoc);
            
        }
        /// <summary>
        /// Imports a local file as a new blob element in the workspace; the path always uses /w/
        /// with WorkspaceId, not WOrVUrlPortion. The form asks the server to translate in
        /// millimetres, keep assemblies in one element, allow faulty parts and create a composite.
        /// yAxisIsUp is sent as the text true or false.
        /// </summary>
        public async Task<OnshapeBlobUploadResponse> CreateFileImportAsync(OnshapeDoc docinfo, string fileName, string name, byte[] filedata = null, bool yAxisIsUp = false)
        {

            string fsURI = "/api/blobelements/d/"+docinfo.DocumentId+"/w/"+docinfo.WorkspaceId;

            
            Dictionary<string, string> formFields = new Dictionary<string, string>();
            formFields["flattenAssemblies"] = "false";
            formFields["allowFaultyParts"] = "true";
            formFields["unit"] = "Millimeter";
            formFields["splitAssembliesIntoMultipleDocuments"] = "false";
            formFields["splitAssembliesIntoElements"] = "false";
            formFields["importWithinDocument"] = "true";
            // The display name is URL-encoded before it is placed in the form.
            formFields["encodedFileName"] = HttpUtility.UrlEncode(name);
            formFields["yAxisIsUp"] = yAxisIsUp ? "true" : "false";
            formFields["translate"] = "true";
            formFields["notifyUser"] = "false";
            formFields["createComposite"] = "true";

            // If the first read throws, the method waits 500 ms and reads once more. A second
            // failure propagates to the caller.
            try
            {
                filedata = System.IO.File.ReadAllBytes(fileName);
            }catch {
                await Task.Delay(500);
                filedata = System.IO.File.ReadAllBytes(fileName);
            }
            HttpResponseMessage response = await BaseExecutionContext.Client.HttpPostMultipartFormDataAsync(fsURI, formFields, name, filedata);
 
            // Only 200 OK is deserialized. Any other status returns null, so callers must check
            // for null rather than expect an exception.
            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                string stringVal = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<OnshapeBlobUploadResponse>(stringVal);
            }
        

            return null;

        }
        /// <summary>
        /// Replaces the content of an existing blob element with the same multipart upload as
        /// CreateFileImportAsync, aimed at the element path. Only the file name, axis and notify
        /// fields are sent, the file is read once with no retry, and any non-200 status returns
        /// null.
        /// </summary>
        public async Task<OnshapeBlobUploadResponse> UpdateBlobAsync(OnshapeDoc docinfo, string fileName, string name, byte[] filedata = null, bool yAxisIsUp = false)
        {

            string fsURI = "/api/blobelements/d/" + docinfo.DocumentId + "/w/" + docinfo.WorkspaceId + "/e/"+ docinfo.ElementId;


            Dictionary<string, string> formFields = new Dictionary<string, string>();
            formFields["encodedFileName"] = HttpUtility.UrlEncode(name);
            formFields["yAxisIsUp"] = yAxisIsUp ? "true" : "false";
            formFields["notifyUser"] = "false";

            filedata = System.IO.File.ReadAllBytes(fileName);

            HttpResponseMessage response = await BaseExecutionContext.Client.HttpPostMultipartFormDataAsync(fsURI, formFields, name, filedata);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
                return JsonConvert.DeserializeObject<OnshapeBlobUploadResponse>(await response.Content.ReadAsStringAsync());

            return null;

        }
        /// <summary>
        /// Makes one elements request through GetElementAsync and shares its failure when the
        /// element list comes back empty.
        /// </summary>
        public async Task<string> GetTabNameAsync(OnshapeDoc docinfo)
        {
            OnshapeElement elementstuff = await GetElementAsync(docinfo);
            
            return elementstuff.Name;
            
        }

        public async Task<OnshapeFeatureList> GetFeatureListAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId+"/features";
            
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureList>(fsURI);
            
        }
        /// <summary>
        /// Tries the assembly features endpoint at the document's microversion first. Any exception
        /// from it switches to the part studio features endpoint with the same ids, and an
        /// exception there reaches the caller.
        /// </summary>
        public async Task<OnshapeFeatureList> GetFeatureListByMAsync(OnshapeDoc docinfo)
        {
            try
            {
                string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + "/m/"+ docinfo.MicroVersionId + "/e/" + docinfo.ElementId + "/features";

                return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureList>(fsURI);
            }catch{
                string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + "/m/" + docinfo.MicroVersionId + "/e/" + docinfo.ElementId + "/features";

                return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureList>(fsURI);
            }
        }
        public async Task<object> GetBodyDetailsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/bodydetails";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        public async Task<object> GetMetadataPropertiesAsync()
        {
            string fsURI = "/api/metadatacategory/properties?onlyActive=true";

           return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        /// <summary>
        /// Only the file name part of filename, URL-encoded, is sent as a form field. filepath and
        /// null data go to the client's multipart helper, and the response is discarded.
        /// </summary>
        public async Task CreateBlobElementAsync(OnshapeDoc docinfo, string filepath, string filename)
        {
            string fsURI = "/api/blobelements/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion();

            

            Dictionary<string, string> formFields = new Dictionary<string, string>();
            formFields["encodedFilename"] = HttpUtility.UrlEncode(Path.GetFileName(filename));

            await BaseExecutionContext.Client.HttpPostMultipartFormDataAsync(fsURI, formFields, filepath, null);

        }
        /// <summary>
        /// Reads metadata at a fixed microversion, so docinfo.MicroVersionId must be set; no
        /// workspace or version segment is used.
        /// </summary>
        public async Task<object> GetMetadataAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/metadata/d/" + docinfo.DocumentId + "/m/" + docinfo.MicroVersionId + "/e/" + docinfo.ElementId;

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        /// <summary>
        /// Deletes each element whose name is exactly "Part Studio 1" or "Assembly 1", one at a
        /// time in array order. The comparison is case-sensitive, so renamed elements are left
        /// alone. The method returns true whenever no delete throws.
        /// </summary>
        public async Task<bool> RemoveDefaultStudiosAsync(OnshapeDoc docinfo, OnshapeElement[] elements)

        {
            foreach (OnshapeElement el in elements)
            {
                if (el.Name == "Part Studio 1" || el.Name == "Assembly 1"){
                    // Copies the document and workspace ids and puts in this element's id, so
                    // DeleteElementAsync targets just that element.
                    OnshapeDoc tempInfo = new OnshapeDoc(docinfo.DocumentId, docinfo.WorkspaceId, el.Id, true);
                    await DeleteElementAsync(tempInfo);
                }
            }
            return true;
        }
        public async Task DeleteElementAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/elements/d/"+docinfo.DocumentId + docinfo.WOrVUrlPortion()+ "/e/" + docinfo.ElementId;
            
             await BaseExecutionContext.Client.HttpDeleteAsync(fsURI);

        }

        /// <summary>
        /// Pages through active metadata categories for the owner, 200 per request, following each
        /// result's next link until it is null. The offset placeholder interpolates the constant 0,
        /// so the first request always starts at the beginning.
        /// </summary>
        public async Task<OnshapeMetadataCategory[]> GetMetadataCategoriesAsync(string ownerId)
        {
            List<OnshapeMetadataCategory> categories = new List<OnshapeMetadataCategory>();
            string fsURI = $"/api/metadatacategory?activeOnly=true&includeOnshape=true&limit=200&offset={0}&ownerId={ownerId}&ownerType=1";
            OnshapeMetadataCategories result = await BaseExecutionContext.Client.HttpGetAsync<OnshapeMetadataCategories>(fsURI);
            categories.AddRange(result.items);
            while (result.next != null)
            {
                result = await BaseExecutionContext.Client.HttpGetAsync<OnshapeMetadataCategories>(result.next);
                categories.AddRange(result.items);
            }

            return categories.ToArray();
        }
        /// <summary>
        /// Same paging as GetMetadataCategoriesAsync, over the properties endpoint. A null, empty
        /// or whitespace owner id returns an empty array without any request.
        /// </summary>
        public async Task<OnshapeCustomProperty[]> GetPropertiesAsync(string ownerId)
        {
            if (string.IsNullOrWhiteSpace(ownerId))
                return [];
            List<OnshapeCustomProperty> props = new List<OnshapeCustomProperty>();
            string fsURI = $"/api/metadatacategory/properties?activeOnly=true&includeOnshape=true&limit=200&offset={0}&ownerId={ownerId}&ownerType=1";
            OnshapeCustomProperties result = await BaseExecutionContext.Client.HttpGetAsync<OnshapeCustomProperties>(fsURI);
            props.AddRange(result.items);
            while(result.next != null)
            {
                result = await BaseExecutionContext.Client.HttpGetAsync<OnshapeCustomProperties>(result.next);
                props.AddRange(result.items);
            }

            return props.ToArray();
        }
        public async Task<OnshapeConfiguration> GetConfigurationAsync(OnshapeDoc docinfo)
        {
            

            string fsURI = "/api/elements/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/configuration";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeConfiguration>(fsURI);

        }

        /// <summary>
        /// Uses the post overload with two type parameters, so here the request body type and the
        /// response type differ, unlike most posts in this class.
        /// </summary>
        public async Task<OnshapeFolderResponse> CreateFolderAsync(OnshapeFolderRequest folder)
        {

            string fsURI = "/api/folders";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeFolderRequest, OnshapeFolderResponse>(fsURI, folder);

        }

        public async Task<object> GetNamedViewsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + "/e/" + docinfo.ElementId + "/namedViews";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }

        public async Task<OnshapeFeatureList> GetPartStudioFeatureListAsync(OnshapeDoc docinfo, string featureId)
        {
            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/features?featureId="+featureId;

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureList>(fsURI);

        }

        public async Task<OnshapeFeatureList> GetPartStudioFeatureListAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/features";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureList>(fsURI);

        }

        /// <summary>
        /// The release package path is fixed and does not depend on the release argument; only the
        /// request body comes from it.
        /// </summary>
        public async Task<OnshapeReleaseResponse> CreateReleaseAsync(OnshapeReleaseResponse release)
        {
            string fsURI = $"/api/releasepackages/release/59b944bcd71eb79518f2176c?debugMode=false";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeReleaseResponse>(fsURI, release);

        }

        /// <summary>
        /// Takes the package id from release.Id and picks the workflow action through the query
        /// string.
        /// </summary>
        public async Task<OnshapeReleaseResponse> CreateAndReleaseReleaseAsync(OnshapeReleaseResponse release)
        {
            string fsURI = $"/api/releasepackages/{release.Id}?wfaction=CREATE_AND_RELEASE";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeReleaseResponse>(fsURI, release);

        }
        /// <summary>
        /// Posts to the same package path as CreateAndReleaseReleaseAsync, but with action=UPDATE
        /// in the query.
        /// </summary>
        public async Task<OnshapeReleaseResponse> UpdateReleaseAsync(OnshapeReleaseResponse release)
        {
            string fsURI = $"/api/releasepackages/{release.Id}?action=UPDATE";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeReleaseResponse>(fsURI, release);

        }

        public async Task<OnshapeNewFeature> AddNewAssemblyFeatureAsync(OnshapeDoc docinfo, OnshapeNewFeature newOnshapeFeature)
        {

            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId+ "/features";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeNewFeature>(fsURI, newOnshapeFeature);
            
        }

        public async Task<OnshapeNewFeature> AddNewPartStudioFeatureAsync(OnshapeDoc docinfo, OnshapeNewFeature newOnshapeFeature)
        {

            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/features";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeNewFeature>(fsURI, newOnshapeFeature);

        }

        public async Task RemoveFeatureAsync(OnshapeDoc docinfo, string featureId)
        {

            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/features/featureid/" + featureId;

            await BaseExecutionContext.Client.HttpDeleteAsync(fsURI);

        }
        public async Task RemoveAssemblyInstanceAsync(OnshapeDoc docinfo, string nodeid)
        {

            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/instance/nodeid/" + nodeid;

            await BaseExecutionContext.Client.HttpDeleteAsync(fsURI);

        }

        /// <summary>
        /// Delegates to the string overload and discards its HttpResponseMessage.
        /// </summary>
        public async Task DeleteDocumentAsync(OnshapeDoc docinfo)
        {

            await DeleteDocumentAsync(docinfo.DocumentId);

        }

        /// <summary>
        /// Returns the raw response, so callers can inspect the status code themselves.
        /// </summary>
        public async Task<HttpResponseMessage> DeleteDocumentAsync(string documentId)
        {

            string url = $"/api/documents/d/{documentId}";

            return await BaseExecutionContext.Client.HttpDeleteAsync(url);

        }

        public async Task RemoveFeaturePartStudioAsync(OnshapeDoc docinfo, string featureId)
        {

            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/features/featureid/" + featureId;

            await BaseExecutionContext.Client.HttpDeleteAsync(fsURI);

        }

        /// <summary>
        /// Updates a feature by posting to its feature id path. Only the assembly endpoint is used,
        /// so this targets assembly elements.
        /// </summary>
        public async Task<OnshapeNewFeature> UpdateFeatureAsync(OnshapeDoc docinfo, OnshapeNewFeature newOnshapeFeature, string featureid)
        {

            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/features/featureid/" + featureid;

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeNewFeature>(fsURI, newOnshapeFeature);

        }
        /// <summary>
        /// Always targets the workspace path, whatever version docinfo holds. A non-empty
        /// configuration is URL-encoded and appended as a query; for example, "List_a=1" becomes
        /// ?configuration=List_a%3d1.
        /// </summary>
        public async Task<OnshapeMetadata> UpdateMetadataAsync(OnshapeDoc docinfo, OnshapeMetadata metadata, string configuration = "")
        {

            //docid, wid, eid
            string fsURI = $"/api/metadata/d/{docinfo.DocumentId}/w/{docinfo.WorkspaceId}/e/{docinfo.ElementId}";

            if(!string.IsNullOrEmpty(configuration))
            {
                fsURI = $"{fsURI}?configuration={HttpUtility.UrlEncode(configuration)}";
            }

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeMetadata>(fsURI, metadata);

        }

        /// <summary>
        /// On any failure, logs the document, metadata and part id as structured context properties
        /// along with the document URL. It then rethrows with a bare throw, so the original
        /// exception and stack trace reach the caller.
        /// </summary>
        public async Task<OnshapeMetadata> UpdatePartMetadataAsync(OnshapeDoc docinfo, OnshapeMetadata metadata, string partId)
        {
            string fsURI = $"/api/metadata/d/{docinfo.DocumentId}/w/{docinfo.WorkspaceId}/e/{docinfo.ElementId}/p/{partId}";

            try
            {
                return await BaseExecutionContext.Client.HttpPostAsync<OnshapeMetadata>(fsURI, metadata);
            }
            catch (Exception)
            {
                // The pushed properties stay attached only to log events written inside these
                // using blocks.
                using (LogContext.PushProperty("DocInfo", docinfo))
                using (LogContext.PushProperty("Metadata", metadata))
                using (LogContext.PushProperty("PartId", partId))
                {
                    Log.Error("Error updating metadata for {@Url}", docinfo.Url);
                    throw;
                }
            }
        }

        /// <summary>
        /// Sends material metadata to the part's metadata path. Unlike UpdatePartMetadataAsync, it
        /// honours a workspace or version through WOrVUrlPortion.
        /// </summary>
        public async Task<SetMaterial> SetMaterialAsync(OnshapeDoc docinfo, SetMaterial metadata, string partId)
        {
            string fsURI = $"/api/parts/d/{docinfo.DocumentId}{docinfo.WOrVUrlPortion()}/e/{docinfo.ElementId}/partid/{partId}/metadata";

            return await BaseExecutionContext.Client.HttpPostAsync<SetMaterial>(fsURI, metadata);
        }

        /// <summary>
        /// The response is deserialized but discarded; the caller only sees failures.
        /// </summary>
        public async Task TransformAssemblyOccurenceAsync(OnshapeDoc docinfo, OnshapeAssemblyTransform transform)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/occurrencetransforms";
            await BaseExecutionContext.Client.HttpPostAsync<OnshapeAssemblyTransform>(fsURI, transform);
        }


        public async Task TransformAssemblyInstanceAsync(OnshapeDoc docinfo, OnshapeAssemblyInstanceTransform transform)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/transformedinstances";
            await BaseExecutionContext.Client.HttpPostAsync<OnshapeAssemblyInstanceTransform>(fsURI, transform);

        }

        /// <summary>
        /// Sends the same delete request as RemoveAssemblyInstanceAsync.
        /// </summary>
        public async Task DeleteAssemblyInstanceAsync(OnshapeDoc docinfo, string nodeid)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/instance/nodeid/" + nodeid;
            await BaseExecutionContext.Client.HttpDeleteAsync(fsURI);

        }
        public async Task CreateCommentAsync(OnshapeDoc docinfo, NewOnshapeComment comment)
        {
            string fsURI = $"/api/comments";

            await BaseExecutionContext.Client.HttpPostAsync<NewOnshapeComment>(fsURI, comment);
        }

        public async Task<OnshapeMaterialLibraries> GetMaterialLibrariesAsync()
        {
            string fsURI = $"/api/users/settings/materiallibraries";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeMaterialLibraries>(fsURI);
        }

        public async Task<OnshapeMaterialLibraryResponse> GetMaterialLibraryAsync(OnshapeDoc docinfo)
        {
            string fsURI = $"/api/materials/libraries/d/{docinfo.DocumentId}/e/{docinfo.ElementId}";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeMaterialLibraryResponse>(fsURI);
        }


        /// <summary>
        /// Requests the comments for one document element. The string overload below sends a
        /// caller-built path as it is.
        /// </summary>
        public async Task<OnshapeCommentResult> GetCommentsAsync(OnshapeDoc docinfo)
        {
            string fsURI = $"/api/comments?did={docinfo.DocumentId}&eid={docinfo.ElementId}";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeCommentResult>(fsURI);
        }

        public async Task<OnshapeCommentResult> GetCommentsAsync(string fsURI)
        {
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeCommentResult>(fsURI);
        }


        public async Task<OnshapeMassProperties> GetMassPropertiesAsync(OnshapeDoc docinfo, string partid)
        {

            string fsURI = "/api/parts/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/partid/" + partid + "/massproperties";
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeMassProperties>(fsURI);

        }

        public async Task<OnshapePartMetadata> GetPartMetadataAsync(OnshapeDoc docinfo, string partid)
        {

            string fsURI = "/api/parts/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/partid/" + partid + "/metadata";
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapePartMetadata>(fsURI);

        }

        public async Task<OnshapePartResponse[]> GetPartsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/parts/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion();
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapePartResponse[]>(fsURI);
        }
        /// <summary>
        /// With includeFlatParts, the query flag is added to the same element path; otherwise the
        /// plain path is used.
        /// </summary>
        public async Task<OnshapePartResponse[]> GetPartStudioPartsAsync(OnshapeDoc docinfo, bool includeFlatParts = false)
        {
            string fsURI = "/api/parts/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId;

            if (includeFlatParts)
                fsURI = "/api/parts/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "?includeFlatParts=true";
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapePartResponse[]>(fsURI);
        }

        public async Task<object> GetElementTranslatorFormatAsync(OnshapeDoc docinfo)
        {

            string fsURI = "/api/elements/translatorFormats/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/" +docinfo.ElementId;
            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        /// <summary>
        /// Downloads translated output stored as external data under the document and returns it as
        /// a stream.
        /// </summary>
        public async Task<Stream> DownloadExternalDataAsync(OnshapeDoc docinfo, string translationid)
        {
            string fsURI = $"/api/documents/d/{docinfo.DocumentId}/externaldata/{translationid}";

            return await BaseExecutionContext.Client.HttpGetStreamAsync<Stream>(fsURI);

        }
        /// <summary>
        /// Same fallback pattern as GetFeatureListByMAsync: assembly feature specs first, part
        /// studio ones after any exception. Here the path uses WOrVUrlPortion instead of a
        /// microversion.
        /// </summary>
        public async Task<OnshapeFeatureSpec> GetFeatureSpecAsync(OnshapeDoc docinfo)
        {
            try
            {
                string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/featurespecs";

                return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureSpec>(fsURI);
            }catch{
                string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/featurespecs";

                return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureSpec>(fsURI);
            }
        }
        public async Task<OnshapeFeatureSpec> GetFeatureStudioFeatureSpecAsync(OnshapeDoc docinfo)
        {
            
            string fsURI = "/api/featurestudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/featurespecs";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureSpec>(fsURI);

        }
        public async Task<OnshapeFeatureSpec> GetPartStudioFeatureSpecAsync(OnshapeDoc docinfo)
        {

            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/featurespecs";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeFeatureSpec>(fsURI);

           
        }
        public async Task<OnshapeBillingPlan> GetBillingAsync(string clientid)
        {

            string fsURI = "/api/billing/plans/client/"+clientid;

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeBillingPlan>(fsURI);
          

        }
        public async Task<OnshapePurchase[]> GetPurchasesAsync()
        {

            string fsURI = "/api/accounts/purchases";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapePurchase[]>(fsURI);
            
        }

        /// <summary>
        /// The includeNonSolids=true query asks for non-solid bodies in the assembly definition as
        /// well.
        /// </summary>
        public async Task<OnshapeAssembly> GetAssemblyAsync(OnshapeDoc docinfo)
        {

            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId+"?includeNonSolids=true";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeAssembly>(fsURI);

        }
        public async Task<object> GetUserSettingsAsync(string userid)
        {
            string fsURI = $"/api/users/{userid}/settings";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        public async Task<object> GetUserSettingsAsync()
        {
            string fsURI = $"/api/users/settings";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        public async Task<OnshapeUserSessionResponse> GetUserSessionInfoAsync()
        {
            string fsURI = $"/api/users/sessioninfo";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeUserSessionResponse>(fsURI);

        }
        public async Task<OnshapeCompanies> GetCompaniesAsync()
        {
            string fsURI = $"/api/companies";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeCompanies>(fsURI);

        }
        public async Task<OnshapeCompanyResponse> GetCompanyAsync(string id)
        {
            string fsURI = $"/api/companies/{id}";

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeCompanyResponse>(fsURI);

        }
        public async Task<object> GetLatestVersionAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/d/" + docinfo.DocumentId + "/w/" + docinfo.WorkspaceId + "/documenthistory";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        public async Task<object> GetDocumentHistoryAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/d/" + docinfo.DocumentId + "/w/" + docinfo.WorkspaceId + "/documenthistory";

            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        /// <summary>
        /// Reads the assembly at a fixed microversion, without the includeNonSolids flag that
        /// GetAssemblyAsync sends.
        /// </summary>
        public async Task<OnshapeAssembly> GetAssemblyByMAsync(OnshapeDoc docinfo)
        {

            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + "/m/" + docinfo.MicroVersionId+ "/e/" + docinfo.ElementId;

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeAssembly>(fsURI);

        }

        public async Task<OnshapeAssemblyDoc> CreateAssemblyAsync(OnshapeDoc docinfo, OnshapeAssemblyDoc assembly)
        {
            string fsURI = "/api/assemblies/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion();

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeAssemblyDoc>(fsURI, assembly);

        }

        public async Task<OnshapePartStudio> CreatePartStudioAsync(OnshapeDoc docinfo, OnshapePartStudio ps)
        {
            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion();

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapePartStudio>(fsURI, ps);

        }

        public async Task<OnshapePartStudioRollbackBar> SetRollbackBarAsync(OnshapeDoc docinfo, OnshapePartStudioRollbackBar bar)
        {
            string fsURI = $"/api/partstudios/d/{docinfo.DocumentId}{docinfo.WOrVUrlPortion()}/e/{docinfo.ElementId}/features/rollback";

            return await BaseExecutionContext.Client.HttpPostAsync<OnshapePartStudioRollbackBar>(fsURI, bar);

        }

        public async Task<OnshapeDefaultWorkspaceResponse[]> GetWorkspacesAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/d/" + docinfo.DocumentId + "/workspaces";


            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeDefaultWorkspaceResponse[]>(fsURI);

        }

        /// <summary>
        /// The path has no /d/ segment, unlike the other document calls in this class.
        /// </summary>
        public async Task<OnshapeNewDocumentRequest> GetDocumentAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/documents/" + docinfo.DocumentId;

            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeNewDocumentRequest>(fsURI);

        }

        /// <summary>
        /// Returns FeatureScript that queries every solid body and returns their volume from
        /// evVolume. It is meant to be sent through EvaulateFeatureScriptAsync.
        /// </summary>
        public string GetFeatureScriptVolume()
        {

            string featurescript = @"function(context is Context, queries is map)
        {
                var body = qBodyType(qEverything(EntityType.BODY), BodyType.SOLID);
                var vol = evVolume(context, {
                        ""entities"" : body
                    });
                return vol;
            }";

            return featurescript;
        }

        /// <summary>
        /// Places attributeName inside the double-quoted name value of a getAttributes call over
        /// every entity. With attributeName "myAttribName", the output matches sampleFS apart from
        /// whitespace.
        /// </summary>
        public string GetFeatureScript(string attributeName)
        {

            string featurescript = @"function(context is Context, queries is map)
        {
            return getAttributes(context, {
                ""entities"" : qEverything(),
                ""name"" : """ + attributeName + @"""
             });
            }";

            return featurescript;
        }

        /// <summary>
        /// Evaluates the script in the part studio, pinned to element microversion evm through the
        /// query string. The overload below sends the same request without that pin.
        /// </summary>
        public async Task<OnshapeFeatureScript> EvaulateFeatureScriptAsync(OnshapeFeatureScript featureScript, OnshapeDoc docinfo, string evm)
        {

            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/featurescript?elementMicroversionId="+evm ;
            OnshapeFeatureScript response = await BaseExecutionContext.Client.HttpPostAsync<OnshapeFeatureScript>(fsURI, featureScript);

            return response;

        }

        public async Task<OnshapeFeatureScript> EvaulateFeatureScriptAsync(OnshapeFeatureScript featureScript, OnshapeDoc docinfo)
        {

            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/featurescript";
            OnshapeFeatureScript response = await BaseExecutionContext.Client.HttpPostAsync<OnshapeFeatureScript>(fsURI, featureScript);

            return response;

        }
        /// <summary>
        /// Posts configuration values to the encoding endpoint. The path has no workspace or
        /// version segment.
        /// </summary>
        public async Task<OnshapeConfiguration> EncodeConfigurationAsync(OnshapeDoc docinfo, OnshapeConfiguration configuration)
        {
            string fsURI = "/api/elements/d/" + docinfo.DocumentId + "/e/" + docinfo.ElementId + "/configurationencodings";
            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeConfiguration>(fsURI, configuration);

        }

        /// <summary>
        /// Picks one of four URLs. With neither argument it is the bare parasolid export; config
        /// alone adds ?configuration, partid alone adds ?partIds, and both add both. For example,
        /// an empty config with partid "P1" gives .../parasolid?partIds=P1.
        /// </summary>
        public async Task<Stream> ExportPartStudioToParasolidAsync(OnshapeDoc docinfo, string config = "", string partid = "")
        {
            string fsURI = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/parasolid";
            if(!string.IsNullOrEmpty(config)&& !string.IsNullOrEmpty(partid))
            {
                fsURI = $"/api/partstudios/d/{docinfo.DocumentId}{docinfo.WOrVUrlPortion()}/e/{docinfo.ElementId}/parasolid?configuration={config}&partIds={partid}";
            }
            else if (!string.IsNullOrEmpty(config))
            {
                fsURI = $"/api/partstudios/d/{docinfo.DocumentId}{docinfo.WOrVUrlPortion()}/e/{docinfo.ElementId}/parasolid?configuration={config}";
            }
            else if (!string.IsNullOrEmpty(partid))
            {
                fsURI = $"/api/partstudios/d/{docinfo.DocumentId}{docinfo.WOrVUrlPortion()}/e/{docinfo.ElementId}/parasolid?partIds={HttpUtility.UrlEncode(partid)}";
            }
            return await BaseExecutionContext.Client.HttpGetStreamAsync<Stream>(fsURI);
        }

        public async Task<Views> GetDrawingViewsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/appelements/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/views";
            return await BaseExecutionContext.Client.HttpGetAsync<Views>(fsURI);

        }
        public async Task<object> GetTranslationFormatsAsync(OnshapeDoc docinfo)
        {
            string fsURI = "/api/translations/translationformats";
            return await BaseExecutionContext.Client.HttpGetAsync<object>(fsURI);

        }
        public async Task<object> GetTranslationsAsync(OnshapeDoc docinfo)
        {
            string uri = "/api/translations/d/"+ docinfo.DocumentId ;
            return await BaseExecutionContext.Client.HttpGetAsync<object>(uri);

        }
        public async Task<OnshapeTranslation> CreatePartStudioTranslationAsync(OnshapeDoc docinfo, OnshapeTranslation translation)
        {
            string uri = "/api/partstudios/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion()+ "/e/" + docinfo.ElementId+ "/translations";
            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeTranslation>(uri, translation);

        }
        /// <summary>
        /// Looks up a translation by the id on the passed translation. The returned object carries
        /// that translation's current state.
        /// </summary>
        public async Task<OnshapeTranslation> GetTranslationStatusAsync(OnshapeDoc docinfo, OnshapeTranslation translation)
        {
            string uri = "/api/translations/" + translation.id;
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeTranslation>(uri);

        }
        /// <summary>
        /// Starts an export of the element by posting the translation settings to the element's
        /// export endpoint.
        /// </summary>
        public async Task<OnshapeTranslation> CreateExportAsync(OnshapeDoc docinfo, OnshapeTranslation translation)
        {
            string uri = "/api/documents/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId+"/export";
            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeTranslation>(uri, translation);

        }

        /// <summary>
        /// Starts a document-level translation at the workspace or version given by WOrVUrlPortion.
        /// </summary>
        public async Task<OnshapeTranslation> CreateDocumentTranslationAsync(OnshapeDoc docinfo, OnshapeTranslation translation)
        {
            string uri = "/api/documents/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() +"/translate";
            return await BaseExecutionContext.Client.HttpPostAsync<OnshapeTranslation>(uri, translation);

        }


        /// <summary>
        /// Fetches JSON geometry for one view of a drawing element, identified by geometryid.
        /// </summary>
        public async Task<OnshapeJsonGeometry> GetDrawingGeometryAsync(OnshapeDoc docinfo, string geometryid)
        {
            string uri = "api/appelements/d/" + docinfo.DocumentId + docinfo.WOrVUrlPortion() + "/e/" + docinfo.ElementId + "/views/"+geometryid+"/jsongeometry";
            return await BaseExecutionContext.Client.HttpGetAsync<OnshapeJsonGeometry>(uri);

        }
    }
}
