/*
 * Drives the library's token handling against the API that ApiFixture hosts in-process, and waits
 * on each library callback through a TaskCompletionSource bounded by a shared timeout. The first
 * test signs in and then overwrites the stored access token with one the server never issued. It
 * checks that a profile call still succeeds, reports once, and leaves a renewed access token
 * stored next to the old refresh token. The second test holds only the app-level token and checks
 * that the profile call reports a failure with the invalid-user message. Both tests start from an
 * empty local database through ApiFixture.UseNewDatabase.
 */
using System;
using System.Threading.Tasks;
using FenlaNex;
using Xunit;

namespace Fenlanex.Tests
{
    /// <summary>
    /// The token paths of the library against the replacement API started by ApiFixture: a 401
    /// renews the token and replays the call, and a 204 reads as "Invalid User".
    /// </summary>
    public class ApiTokenTests
    {
        /// <summary>
        /// Upper bound for every awaited callback here. WaitAsync throws TimeoutException once it
        /// passes, so a callback that never fires fails the test instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

        [Fact]
        public async Task UnknownTokenIsRenewedAndTheCallReplayedOnce()
        {
            // Restart puts the server back at its seeded state, so tokens it issued to earlier
            // tests are gone. The fresh database then holds only the token that this sign-in
            // saves.
            ApiFixture.Restart();
            ApiFixture.UseNewDatabase();
            OperationEventArgs signIn = await SignInAsync("jane.doe@example.com", "Secret123!");
            Assert.Equal(0, signIn.Result);
            OAuthTokenResponseModel issued = StoredToken();
            // Keeps the real refresh token but stores an access token the server does not know.
            // The next call is rejected with a 401, and the library still has a valid refresh
            // token to renew with.
            new OAuth().SaveTokenDataBase(new OAuthTokenResponseModel { Access_token = "unknown", Token_type = "bearer", Refresh_token = issued.Refresh_token });

            // Counts ServiceEvent raises. After renewal the replayed call must report exactly
            // once, not once for the rejected attempt and again for the retry.
            int events = 0;
            ProfileServices profileServices = new ProfileServices();
            TaskCompletionSource<ServiceEventArgs> done = new TaskCompletionSource<ServiceEventArgs>();
            profileServices.ServiceEvent += (sender, e) =>
            {
                events++;
                done.TrySetResult(e);
            };
            await profileServices.PostProfile(new ProfileModel(), AppConstant.SERVICE_TYPE);
            ServiceEventArgs result = await done.Task.WaitAsync(Wait);
            // Leaves time for a late second event to arrive. TrySetResult would ignore it, so only
            // the counter can show it.
            await Task.Delay(500);

            Assert.Equal(0, result.Result);
            Assert.Equal(1, events);
            // This customer ID comes from the seeded profile, so it is present only if the
            // replayed call reached the server with an accepted token.
            Assert.Equal(100101, profileServices.ApiResponse.DATA.CustomerAddressResponse.CustomerID);
            OAuthTokenResponseModel renewed = StoredToken();
            Assert.NotEqual("unknown", renewed.Access_token);
            // The stored access token must differ from both the forced one and the one issued at
            // sign-in, while the refresh token stays the same.
            Assert.NotEqual(issued.Access_token, renewed.Access_token);
            Assert.Equal(issued.Refresh_token, renewed.Refresh_token);
        }

        [Fact]
        public async Task NoContentReadsAsInvalidUser()
        {
            // The app-level token (the one used before sign-in) names no user, so a signed-in
            // route answers 204.
            ApiFixture.UseNewDatabase();
            // Fetches only the app-level token (AppConstant.GETTOKEN) into the fresh database. No
            // sign-in follows, so the profile call goes out with a token that names no user.
            OAuthTokenViewModel tokenViewModel = new OAuthTokenViewModel();
            TaskCompletionSource<OperationEventArgs> tokenDone = new TaskCompletionSource<OperationEventArgs>();
            tokenViewModel.OperationEvent += (sender, e) => tokenDone.TrySetResult(e);
            tokenViewModel.GetOAuthTokenAsync(AppConstant.GETTOKEN);
            Assert.Equal(0, (await tokenDone.Task.WaitAsync(Wait)).Result);

            ProfileServices profileServices = new ProfileServices();
            TaskCompletionSource<ServiceEventArgs> done = new TaskCompletionSource<ServiceEventArgs>();
            profileServices.ServiceEvent += (sender, e) => done.TrySetResult(e);
            await profileServices.PostProfile(new ProfileModel(), AppConstant.SERVICE_TYPE);
            ServiceEventArgs result = await done.Task.WaitAsync(Wait);

            // A Result of 1 is the failure outcome, as against 0 in the first test.
            Assert.Equal(1, result.Result);
            Assert.Equal(AppConstant.INVALID_USER, result.Message);
        }

        /// <summary>
        /// Starts a sign-in through the view model and returns the first OperationEventArgs it
        /// raises. Result 0 means the sign-in succeeded and the issued token is stored.
        /// </summary>
        private static async Task<OperationEventArgs> SignInAsync(string userName, string password)
        {
            SignInViewModel viewModel = new SignInViewModel();
            TaskCompletionSource<OperationEventArgs> done = new TaskCompletionSource<OperationEventArgs>();
            viewModel.OpeartaionEvent += (sender, e) => done.TrySetResult(e);
            viewModel.SingInServiceCall(new LoginModel { UserName = userName, Password = password, DeviceID = "test-device" });
            return await done.Task.WaitAsync(Wait);
        }

        /// <summary>
        /// Reads the token row that the library last saved, from the database path that
        /// UseNewDatabase set.
        /// </summary>
        private static OAuthTokenResponseModel StoredToken()
        {
            return new DataLayer().FetchSingle<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery(ConstOAuthToken.TableName)));
        }
    }
}
