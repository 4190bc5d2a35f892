/*
 * Stand-in for the outside Onshape API client library (Onshape.Api.Client), which no package
 * registry serves. It holds only the members that APIWrapper calls: a thin HTTP client that sends
 * the bearer token, resolves paths against BaseUri (full URLs, such as the service's "next" links,
 * are used as they are) and reads and writes JSON with Newtonsoft's default settings. A status
 * that is not a success throws, except where the caller gets the HttpResponseMessage itself.
 */
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace Onshape.Api.Client
{
    public class OnshapeClient
    {
        private static readonly HttpClient Http = new();

        private readonly string? _applicationVersion;

        public OnshapeClient(string? applicationVersion)
        {
            _applicationVersion = applicationVersion;
        }

        public string? AccessToken { get; set; }
        public string? RefreshToken { get; set; }
        public string? BaseUri { get; set; }
        public string? ClientId { get; set; }
        public string? ClientSecret { get; set; }

        public async Task<T> HttpGetAsync<T>(string uri)
        {
            using HttpResponseMessage response = await SendAsync(HttpMethod.Get, uri, null, true);
            return await ReadJsonAsync<T>(response);
        }

        public Task<T> HttpPostAsync<T>(string uri, T body) => HttpPostAsync<T, T>(uri, body);

        public async Task<TResponse> HttpPostAsync<TRequest, TResponse>(string uri, TRequest body)
        {
            var content = new StringContent(JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json");
            using HttpResponseMessage response = await SendAsync(HttpMethod.Post, uri, content, true);
            return await ReadJsonAsync<TResponse>(response);
        }

        public async Task<Stream> HttpGetStreamAsync<T>(string uri)
        {
            HttpResponseMessage response = await SendAsync(HttpMethod.Get, uri, null, true);
            return await response.Content.ReadAsStreamAsync();
        }

        public Task<HttpResponseMessage> HttpDeleteAsync(string uri) => SendAsync(HttpMethod.Delete, uri, null, false);

        public async Task<HttpResponseMessage> HttpPostMultipartFormDataAsync(string uri, Dictionary<string, string> fields, string fileName, byte[]? data)
        {
            var content = new MultipartFormDataContent();
            foreach (var field in fields)
                content.Add(new StringContent(field.Value), field.Key);
            content.Add(new ByteArrayContent(data ?? await File.ReadAllBytesAsync(fileName)), "file", Path.GetFileName(fileName));
            return await SendAsync(HttpMethod.Post, uri, content, false);
        }

        private async Task<HttpResponseMessage> SendAsync(HttpMethod method, string uri, HttpContent? content, bool throwOnError)
        {
            bool isFullUrl = uri.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || uri.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            var request = new HttpRequestMessage(method, isFullUrl ? new Uri(uri) : new Uri(new Uri(BaseUri!), uri)) { Content = content };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", AccessToken);
            request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            if (!string.IsNullOrEmpty(_applicationVersion))
                request.Headers.UserAgent.TryParseAdd("Monarch/" + _applicationVersion);

            HttpResponseMessage response = await Http.SendAsync(request);
            if (throwOnError && !response.IsSuccessStatusCode)
            {
                string text = await response.Content.ReadAsStringAsync();
                response.Dispose();
                throw new HttpRequestException($"{method} {request.RequestUri} answered {(int)response.StatusCode}: {text}", null, response.StatusCode);
            }
            return response;
        }

        private static async Task<T> ReadJsonAsync<T>(HttpResponseMessage response)
        {
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync())!;
        }
    }
}
