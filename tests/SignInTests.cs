/*
 * Checks sign-in and account calls, which share the static GlobalAuth state, so the tests reset or
 * restore the settings they change. The token test points token storage at a temporary folder
 * through the tokenPath environment variable. It then checks that sign-in and refresh both rewrite
 * tokens.txt, and that an old refresh token is refused. The per-user test passes explicit tokens
 * to APIWrapper, and the account test reads session, company, billing and purchase data.
 */
using System.Net;
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // Sign-in and tokens; users, companies, billing plan and purchases.
    public class SignInTests
    {
        [Fact]
        public async Task SignsInThroughGlobalAuthStoresAndRefreshesTokens()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            // Tokens are written under this temporary folder for the rest of the test.
            Environment.SetEnvironmentVariable("tokenPath", folder);
            StandIn.Reset();
            GlobalAuth.StoreToken = true;

            var api = new APIWrapper("tests");

            Assert.False(string.IsNullOrEmpty(GlobalAuth.AccessToken));
            // The stored file holds the access and refresh tokens joined by four colons.
            Assert.Equal(GlobalAuth.AccessToken + "::::" + GlobalAuth.RefreshToken, File.ReadAllText(Path.Combine(folder, "tokens.txt")));
            // SplitTokens reverses GetTokensToStore and gives back both tokens.
            var (access, refresh) = APIWrapper.SplitTokens(api.GetTokensToStore());
            Assert.Equal((GlobalAuth.AccessToken, GlobalAuth.RefreshToken), (access, refresh));

            GlobalAuth.Refresh();
            // Refresh issues a new access token and rewrites the file with it.
            Assert.NotEqual(access, GlobalAuth.AccessToken);
            Assert.Equal(GlobalAuth.AccessToken + "::::" + GlobalAuth.RefreshToken, File.ReadAllText(Path.Combine(folder, "tokens.txt")));
            OnshapeUserSessionResponse session = await new APIWrapper("tests").GetUserSessionInfoAsync();
            GlobalAuth.UserEmail = session.Email;
            // MaskedEmail keeps the first three letters of the name and the whole domain, hiding
            // the rest of the name with asterisks.
            Assert.Equal("sam********@example.com", GlobalAuth.MaskedEmail());

            // A refresh token serves once.
            GlobalAuth.RefreshToken = refresh;
            // Putting back the pre-refresh token makes Refresh throw a plain Exception.
            Assert.Throws<Exception>(GlobalAuth.Refresh);
        }

        [Fact]
        public async Task PerUserTokensAndTheChosenCompanyAreUsed()
        {
            var signedIn = StandIn.SignIn();
            // With PerUserAuth set, the tokens handed to APIWrapper decide who is signed in, as
            // the two calls below show.
            GlobalAuth.PerUserAuth = true;
            try
            {
                var perUser = new APIWrapper("tests", signedIn.BaseExecutionContext.Client.AccessToken, "unused");
                Assert.Equal("Sam Example", (await perUser.GetUserSessionInfoAsync()).Name);

                var unsigned = new APIWrapper("tests", "not-a-token", "unused");
                var refused = await Assert.ThrowsAsync<HttpRequestException>(unsigned.GetUserSessionInfoAsync);
                // A bad token yields an HttpRequestException carrying status 401.
                Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
            }
            finally
            {
                // Turning the flag off in finally keeps a failure from leaving per-user mode on
                // for other tests.
                GlobalAuth.PerUserAuth = false;
            }

            StandIn.Reset();
            // A manual company id decides which company the session reports.
            GlobalAuth.ManualCompanyId = StandIn.SecondCompany;
            Assert.Equal(StandIn.SecondCompany, (await new APIWrapper("tests").GetUserSessionInfoAsync()).Company.Id);
        }

        [Fact]
        public async Task AccountCompaniesBillingAndPurchases()
        {
            var api = StandIn.SignIn();
            OnshapeUserSessionResponse session = await api.GetUserSessionInfoAsync();

            Assert.Equal("US", session.Company.Address.CountryCode);
            Assert.NotNull(await api.GetUserSettingsAsync());
            Assert.NotNull(await api.GetUserSettingsAsync(session.Id));
            Assert.Equal(2, (await api.GetCompaniesAsync()).Items.Length);
            Assert.Equal(1, (await api.GetCompanyAsync(StandIn.SecondCompany)).EnterpriseSubtype);
            // The billing plan is looked up by the OAuth client id.
            Assert.Equal(14, (await api.GetBillingAsync(GlobalAuth.OAuthClientId)).trialPeriodDays);
            Assert.Empty(await api.GetPurchasesAsync());
        }
    }
}
