/*
 * Requests an OAuth token with form-encoded data, saves the returned token in a local table and
 * reports through ServiceEvent. The result is also returned to the caller. A 200 is parsed and
 * saved through SaveTokenDataBase; other statuses go to CheckStatusCodeAsync. On a 401,
 * CheckStatusCodeAsync starts a token fetch through a new OAuthTokenViewModel. The handler for
 * that fetch resends the stored form data or sends the user to login. The form data, token type
 * and view model live in fields, so a resend uses whatever the latest call stored.
 */
using FenlaNex;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class LoginServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Built once per type from the base address and the token path.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.OAUTH_TOKEN);
        private int _callTokenType;
        /// <summary>
        /// Stored so a token refresh can resend the same form data.
        /// </summary>
        private FormUrlEncodedContent _formUrlEncodedContentTokendata;
        public OAuthTokenResponseModel ApiResponse { get; set; }
        private OAuthTokenViewModel _viewModelOAuthToken;
        private DataLayer _dataLayer;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public LoginServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            // Ensures the OAuthTokenResponseModel table exists before the first save.
            CreateTable();
        }

        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<OAuthTokenResponseModel>(new CreateTabel());
        }

        /// <summary>
        /// Subscribed in CreateTable; data-layer responses are ignored.
        /// </summary>
        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        public async Task<OAuthTokenResponseModel> PostLoginServiceToken(FormUrlEncodedContent formUrlEncodedContentTokendata, int tokenCallingType)
        {
            HttpResponseMessage responseMessage = null;
            try
            {
                _formUrlEncodedContentTokendata = formUrlEncodedContentTokendata;
                // Replaced with an empty model each call. This empty model is what the method
                // returns on a 401, a failure or a non-200, since any resend finishes later.
                ApiResponse = new OAuthTokenResponseModel();
                responseMessage = await _apiHelper.GetOAuthAccessLoginToken(_baseApiURL, formUrlEncodedContentTokendata);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<OAuthTokenResponseModel>.TokenResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<OAuthTokenResponseModel>.SetTokenResponseResult(ApiResponse);
                    // Overrides the args only when ApiResponse is null, giving Result 1 with an
                    // empty message.
                    _serviceEventArg = SaveTokenDataBase(_serviceEventArg);
                }
                else
                {
                    // Awaited because a 400 body is read inside. A 401 leaves the args untouched
                    // and raises no event, and the resend reports later.
                    _serviceEventArg = await CheckStatusCodeAsync(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Any exception gives Result 1 and the default message. It is raised here only
                // when no response exists; otherwise finally raises it unless the status was 401.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                if (responseMessage == null)
                {
                    ServiceEvent(this, _serviceEventArg);
                }
            }
            finally
            {
                if (responseMessage != null)
                {
                    if (responseMessage.StatusCode != HttpStatusCode.Unauthorized)
                    {
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            // Returns the field, which a concurrent resend may already have replaced.
            return ApiResponse;
        }

        /// <summary>
        /// Maps a non-200 response to event args. 204 gives INVALID_USER. 400 parses the body as a
        /// token response, replaces ApiResponse and takes its message. Any other status except 401
        /// gets the helper's status message. All of these set Result 1. A 401 only starts a token
        /// fetch and returns the args unchanged.
        /// </summary>
        private async Task<ServiceEventArgs> CheckStatusCodeAsync(HttpResponseMessage responseMessage,
                ServiceEventArgs serviceEventArg, int tokenCallingType)
        {
            string Message = string.Empty;
            if (responseMessage.StatusCode == HttpStatusCode.Unauthorized)
            {
                GetOAuthToken(tokenCallingType);
            }
            else if (responseMessage.StatusCode == HttpStatusCode.NoContent)
            {
                Message = AppConstant.INVALID_USER;
            }
            else if (responseMessage.StatusCode == HttpStatusCode.BadRequest)
            {
                // Replaces ApiResponse with the parsed error body, so the caller receives that
                // body rather than the empty model.
                ApiResponse = await ResponseContent<OAuthTokenResponseModel>.TokenResponseContentAsync(responseMessage);
                serviceEventArg = ResponseContent<OAuthTokenResponseModel>.SetTokenResponseResult(ApiResponse);
                Message = serviceEventArg.Message;
            }
            else
            {
                Message = _apiHelper.GetAPIResponseStatusCodeMessage(responseMessage);
            }
            // Skipped for 401 so the args stay as they were while the token fetch runs.
            if (responseMessage.StatusCode != HttpStatusCode.Unauthorized)
            {
                serviceEventArg.Message = Message;
                serviceEventArg.Result = 1;
            }
            return serviceEventArg;
        }

        /// <summary>
        /// Records the token type and creates a new view model subscribed to its event for each
        /// 401. The fetch is called without await, so its outcome arrives only through
        /// OperationEvent.
        /// </summary>
        private void GetOAuthToken(int CallTokenType)
        {
            _callTokenType = CallTokenType;
            _viewModelOAuthToken = new OAuthTokenViewModel();
            _viewModelOAuthToken.OperationEvent += ViewModelOAuthToken_OpeartaionEventAsync;
            _viewModelOAuthToken.GetOAuthTokenAsync(CallTokenType);
        }

        /// <summary>
        /// On Result 0 with a token present, it resends the stored form data, whatever the token
        /// type; both branches resend the same way. Any other outcome redirects to login, and
        /// exceptions are written to the console.
        /// </summary>
        private async void ViewModelOAuthToken_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            try
            {
                if (e.Result == 0 && _viewModelOAuthToken.OAuthTokenApiResponse != null)
                {
                    if (_callTokenType == AppConstant.GETTOKEN)
                    {
                        if (_formUrlEncodedContentTokendata != null)
                        {
                            await ReServiceCallAsync(_formUrlEncodedContentTokendata, _callTokenType);
                        }
                    }
                    else
                    {
                        if (_formUrlEncodedContentTokendata != null)
                        {
                            await ReServiceCallAsync(_formUrlEncodedContentTokendata, _callTokenType);
                        }
                    }
                }
                else
                {
                    RedirectLogin.Instance.RedirectToLogin();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Re-enters PostLoginServiceToken, so a further 401 can start another token fetch.
        /// </summary>
        private async System.Threading.Tasks.Task ReServiceCallAsync(FormUrlEncodedContent formUrlEncodedContentTokendata, int callTokenType)
        {
            await PostLoginServiceToken(formUrlEncodedContentTokendata, callTokenType);
        }

        /// <summary>
        /// Clears the OAuthToken table before saving the new token. A null ApiResponse saves
        /// nothing and sets Result 1 with an empty message.
        /// </summary>
        private ServiceEventArgs SaveTokenDataBase(ServiceEventArgs serviceEventArg)
        {
            _dataLayer.ClearTable(new ClearTabel(), "OAuthToken");
            if (ApiResponse != null)
            {
                _dataLayer.Save(new Save<OAuthTokenResponseModel>(ApiResponse));
            }
            else
            {
                serviceEventArg.Message = "";
                serviceEventArg.Result = 1;
            }
            return serviceEventArg;
        }
    }
}
