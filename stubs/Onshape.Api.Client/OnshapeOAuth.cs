/*
 * Stand-in for the outside library's OAuth sign-in. It opens no browser: it asks the authorize URL
 * (AUTH_URI_TEMPLATE, to which a caller may append query parameters such as company_id) without
 * following the redirect, takes the code from the redirect's Location and trades it at
 * {authUrl}/oauth/token for the access and refresh tokens. It works synchronously and returns a
 * finished task, so a caller may wait on it with GetAwaiter().GetResult(), on a UI thread too.
 */
using System.Web;
using Newtonsoft.Json.Linq;

namespace Onshape.Api.ConsoleApp
{
    public class OnshapeOAuth
    {
        private const string RedirectUri = "http://localhost/oauth/callback";

        private readonly string _authUrl;
        private readonly string _clientId;
        private readonly string _clientSecret;

        public string AUTH_URI_TEMPLATE;

        public string? AccessToken { get; private set; }
        public string? RefreshToken { get; private set; }

        public OnshapeOAuth(string authUrl, string clientId, string clientSecret)
        {
            _authUrl = authUrl.TrimEnd('/');
            _clientId = clientId;
            _clientSecret = clientSecret;
            AUTH_URI_TEMPLATE = _authUrl + "/oauth/authorize?response_type=code&client_id=" + HttpUtility.UrlEncode(clientId)
                + "&redirect_uri=" + HttpUtility.UrlEncode(RedirectUri);
        }

        public Task AuthenticateBlockingAsync()
        {
            using var http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });

            using HttpResponseMessage authorize = http.Send(new HttpRequestMessage(HttpMethod.Get, AUTH_URI_TEMPLATE));
            Uri? location = authorize.Headers.Location;
            string? code = location == null ? null : HttpUtility.ParseQueryString(location.Query)["code"];
            if (string.IsNullOrEmpty(code))
                throw new InvalidOperationException($"Onshape sign-in gave no code ({(int)authorize.StatusCode})");

            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "authorization_code",
                ["code"] = code,
                ["client_id"] = _clientId,
                ["client_secret"] = _clientSecret,
                ["redirect_uri"] = RedirectUri
            });
            using HttpResponseMessage token = http.Send(new HttpRequestMessage(HttpMethod.Post, _authUrl + "/oauth/token") { Content = form });
            string text = new StreamReader(token.Content.ReadAsStream()).ReadToEnd();
            if (!token.IsSuccessStatusCode)
                throw new InvalidOperationException($"Onshape token request answered {(int)token.StatusCode}: {text}");

            JObject json = JObject.Parse(text);
            AccessToken = (string?)json["access_token"];
            RefreshToken = (string?)json["refresh_token"];
            return Task.CompletedTask;
        }
    }
}
