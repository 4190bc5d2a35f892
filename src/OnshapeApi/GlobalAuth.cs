/*
 * Holds sign-in state in static properties that the rest of the program reads and sets: tokens,
 * the service and sign-in URLs, and the user's email and company. Because the state is static,
 * every caller in the process shares the same tokens and URLs. MaskedEmail gives a display form of
 * UserEmail. Refresh posts RefreshToken to {AuthURL}/oauth/token and replaces both tokens with the
 * answer. It also writes them to the token file when StoreToken is set.
 */
using System;
using System.Net;
using System.Web;
using Serilog;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace OnshapeApi
{
    public static class GlobalAuth
    {
        public static bool IsTrial { get; set; } = false;
        public static bool PerUserAuth = false;
        public static bool StoreToken = false;
        public static string AccessToken { get; set; } = null;
        public static string RefreshToken { get; set; } = null;
        public static string UserEmail { get; set; } = "";
        public static string BaseUri { get; set; } = "https://cad.onshape.com/";
        public static string AuthURL { get; set; } = "https://oauth.onshape.com";
        public static string CompanyId { get; set; }
        public static string ManualCompanyId { get; set; }
        /// <summary>
        /// Only a value containing '@' is masked, and then only its local part. For example, a
        /// local part "abcdef" becomes "abc***" and the domain is kept. A value without '@' comes
        /// back as it is, and a null UserEmail gives "".
        /// </summary>
        public static string MaskedEmail()
        {
            var email = UserEmail ?? "";
            if (email.Contains('@'))
            {
                email = UnMaskFirst(UserEmail.Split('@')[0], 3);
                email += "@" + UserEmail.Split('@')[1];
            }

            return email;
        }

        /// <summary>
        /// Keeps the first characterCount characters and replaces each remaining one with
        /// replacementChar. Math.Min makes a string shorter than the count come back whole: "ab"
        /// with 3 stays "ab".
        /// </summary>
        private static string UnMaskFirst(this string str,
                                  int characterCount, char replacementChar = '*')
        {
            characterCount = Math.Min(characterCount, str.Length);
            var firstPart = str.Substring(0, characterCount);
            var lastPart = str.Substring(characterCount);
            return firstPart + new string(replacementChar, lastPart.Length);
        }

        public static string Environment { get; set; } = null;

        public static string OAuthClientId { get => "YOUR_OAUTH_CLIENT_ID"; }

        public static string OauthClientSecret { get => "YOUR_OAUTH_CLIENT_SECRET"; }

        /// <summary>
        /// Read fresh on each access. Path.Combine throws ArgumentNullException when the tokenPath
        /// variable is not set.
        /// </summary>
        public static string tokenpath { get => Path.Combine(System.Environment.GetEnvironmentVariable("tokenPath"), @"tokens" + ".txt"); }

        /// <summary>
        /// The three placeholders are filled in order by RefreshFormAuthReq: refresh token, client
        /// id, client secret.
        /// </summary>
        private const string
        AUTH_FORM_TEMPLATE =
        "grant_type=refresh_token" +
        "&refresh_token={0}" +
        "&client_id={1}" +
        "&client_secret={2}";

        private static string RefreshFormAuthReq
        {
            get
            {
                // Each value is URL-encoded so that characters such as '&' or '=' in a token
                // cannot split or add form fields.
                return string.Format(AUTH_FORM_TEMPLATE,
                    HttpUtility.UrlEncode(RefreshToken),
                    HttpUtility.UrlEncode(OAuthClientId),
                    HttpUtility.UrlEncode(OauthClientSecret)
                );
            }
        }

        private const string TOKEN_URI_TEMPLATE = "{0}/oauth/token";

        /// <summary>
        /// With a null or empty RefreshToken this returns without sending anything and without
        /// error. A failed request is logged and wrapped by the inner handler, then logged and
        /// wrapped again by the outer one. Callers therefore get an exception whose InnerException
        /// is the first wrapper.
        /// </summary>
        public static void Refresh()
        {
            try
            {
                // Try Refresh Token
                if (!string.IsNullOrEmpty(RefreshToken))
                {
                    try
                    {
                        // ServicePointManager is process-wide, so this sets TLS 1.2 for later
                        // WebRequest connections as well, not just this one.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        WebRequest tokenRequest =
                            WebRequest.Create(string.Format(TOKEN_URI_TEMPLATE, AuthURL));
                        tokenRequest.Method = "POST";
                        tokenRequest.ContentType = "application/x-www-form-urlencoded";
                        string reqText = RefreshFormAuthReq;

                        Stream reqStream = tokenRequest.GetRequestStream();
                        byte[] reqBytes = System.Text.Encoding.UTF8.GetBytes(reqText);
                        tokenRequest.ContentLength = reqBytes.Length;
                        reqStream.Write(reqBytes, 0, reqBytes.Length);
                        reqStream.Close();

                        WebResponse tokenResponse = tokenRequest.GetResponse();
                        StreamReader tokenStream = new StreamReader(tokenResponse.GetResponseStream());
                        string tokenString = tokenStream.ReadToEnd();
                        tokenStream.Close();

                        OnshapeTokenResponse fromJson = JsonConvert.DeserializeObject<OnshapeTokenResponse>(tokenString);
                        // Both tokens are overwritten from the answer. If it has no refresh_token,
                        // RefreshToken becomes null, and the next Refresh call then does nothing.
                        AccessToken = fromJson.AccessToken;
                        RefreshToken = fromJson.RefreshToken;
                        if (StoreToken) StoreTokens(fromJson.AccessToken, fromJson.RefreshToken);
                    }
                    catch (Exception e)
                    {
                        Log.Logger.Warning(e, "Onshape authorization refresh failed");
                        throw new Exception("Onshape authorization refresh failed", e);
                    }
                }
            }
            catch (Exception e)
            {
                Log.Logger.Warning(e, "Onshape authorization refresh failed");
                throw new Exception("Onshape authorization token refresh failed", e);
            }
        }


        /// <summary>
        /// Overwrites the whole file with the two tokens joined by "::::"; any earlier content is
        /// lost.
        /// </summary>
        public static void StoreTokens(string access, string refresh)
        {
            File.WriteAllText(tokenpath, access + "::::" + refresh);
        }
    }
}
