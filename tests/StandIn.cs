using OnshapeApi;
using OnshapeServer;

namespace Monarch.Tests
{
    // The stand-in service, started once in this process on a free loopback port, with pages of
    // two items so that paging shows. Tests that use it point the static GlobalAuth at it.
    public static class StandIn
    {
        public const string SampleDocument = "5e1f0000000000000000d001";
        public const string SampleWorkspace = "5e1f0000000000000000a001";
        public const string SamplePartStudio = "5e1f0000000000000000e001";
        public const string SampleAssembly = "5e1f0000000000000000e002";
        public const string SecondCompany = "5e1f0000000000000000c002";

        private static readonly Lazy<string> url = new(() =>
        {
            var app = ServerApp.Build(["--urls", "http://127.0.0.1:0", "--MaxPageSize", "2"]);
            app.StartAsync().GetAwaiter().GetResult();
            return app.Urls.First();
        });

        public static string Url => url.Value;

        /// <summary>Points GlobalAuth at the stand-in with no tokens, so the next APIWrapper signs in.</summary>
        public static void Reset()
        {
            GlobalAuth.BaseUri = Url + "/";
            GlobalAuth.AuthURL = Url;
            GlobalAuth.AccessToken = null;
            GlobalAuth.RefreshToken = null;
            GlobalAuth.PerUserAuth = false;
            GlobalAuth.StoreToken = false;
            GlobalAuth.ManualCompanyId = null;
        }

        public static APIWrapper SignIn()
        {
            Reset();
            return new APIWrapper("tests");
        }

        public static OnshapeDoc Sample(string elementId = SamplePartStudio) => new(SampleDocument, SampleWorkspace, elementId, true);

        public static async Task<OnshapeDoc> NewDocumentAsync(APIWrapper api, string name)
        {
            OnshapeNewDocumentRequest created = await api.CreateDocumentAsync(new OnshapeNewDocumentRequest { Name = name });
            return new OnshapeDoc(created.Id, created.DefaultWorkspace.Id, created.DefaultElementId, true);
        }
    }
}
