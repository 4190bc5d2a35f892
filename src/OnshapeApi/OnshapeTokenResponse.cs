/*
 * The sign-in server's answer to a token request: the new access and refresh tokens.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeTokenResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
