namespace FenlaNex
{
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text;
    using System.Threading.Tasks;
    using Newtonsoft.Json;

    /// <summary>
    /// Sends the API's POST requests. A response is returned whatever its status; callers branch
    /// on it. A request that gets no response at all (no network, timeout) throws to the caller.
    /// </summary>
    public class ApiHelper
    {
        //fields
        private static readonly HttpClient _httpClient = new HttpClient();
        private readonly DataLayer _dataLayer;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApiHelper"/> class.
        /// </summary>
        public ApiHelper()
        {
            _dataLayer = GNDataLayer.GetNew();
        }

        /// <summary>
        /// Posts the model as JSON, with the stored access token as Bearer authorization when
        /// there is one, and the signed-in user's selected account as the CustomerID header when
        /// there is one.
        /// </summary>
        /// <typeparam name="T">Type of the model</typeparam>
        /// <param name="url">The absolute URL.</param>
        /// <param name="model">The model.</param>
        /// <returns>The response.</returns>
        public Task<HttpResponseMessage> InvokePostAPI<T>(string url, T model)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(JsonConvert.SerializeObject(model), Encoding.UTF8, AppConstant.APP_JSON)
            };
            OAuthTokenResponseModel token = _dataLayer.FetchSingle<OAuthTokenResponseModel>(new Fetch(GetSelectQueryString.GetQuery(ConstOAuthToken.TableName)));
            if (token != null && !string.IsNullOrEmpty(token.Access_token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.Access_token);
            }
            AuthenticateAppUserResponse user = _dataLayer.FetchSingle<AuthenticateAppUserResponse>(new Fetch(GetSelectQueryString.GetQuery(ConstUserInfo.TableName)));
            AccountDetails selected = _dataLayer.Fetch<AccountDetails>(new Fetch(GetSelectQueryString.GetQuery(ConstAccountDetails.TableName)))?.Find(rc => rc.IsSelected && rc.UserID == user?.UserID);
            if (selected != null)
            {
                request.Headers.Add("CustomerID", selected.CustomerID.ToString());
            }
            return SendAsync(request);
        }

        /// <summary>
        /// Posts an access-token or refresh-token form.
        /// </summary>
        /// <param name="url">The token URL.</param>
        /// <param name="formUrlEncodedContent">The form.</param>
        /// <returns>The response.</returns>
        public Task<HttpResponseMessage> GetOAuthAccessToken(string url, FormUrlEncodedContent formUrlEncodedContent)
        {
            return SendAsync(new HttpRequestMessage(HttpMethod.Post, url) { Content = formUrlEncodedContent });
        }

        /// <summary>
        /// Posts the user's sign-in form.
        /// </summary>
        /// <param name="url">The token URL.</param>
        /// <param name="formUrlEncodedContent">The form.</param>
        /// <returns>The response.</returns>
        public Task<HttpResponseMessage> GetOAuthAccessLoginToken(string url, FormUrlEncodedContent formUrlEncodedContent)
        {
            return GetOAuthAccessToken(url, formUrlEncodedContent);
        }

        /// <summary>
        /// Text for a failed status: MSG_SERVICE_UNAVAILABLE for 500, otherwise
        /// DEFUAULT_SERVICES_MESSAGE.
        /// </summary>
        /// <param name="responseMessage">The response.</param>
        /// <returns>The message.</returns>
        public string GetAPIResponseStatusCodeMessage(HttpResponseMessage responseMessage)
        {
            if (responseMessage.StatusCode == HttpStatusCode.InternalServerError)
            {
                return AppConstant.MSG_SERVICE_UNAVAILABLE;
            }
            return AppConstant.DEFUAULT_SERVICES_MESSAGE;
        }

        private static async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request)
        {
            // The reply always comes after the caller has returned, as over a network, even
            // when a server on this machine answers at once.
            await Task.Yield();
            return await _httpClient.SendAsync(request);
        }
    }
}
