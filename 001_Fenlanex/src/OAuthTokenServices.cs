/*
 * Obtains an OAuth access token by posting form-encoded data. It parses the token reply into
 * ApiResponse, persists it through OAuth and raises ServiceEvent with the outcome. The form
 * content and token type from the latest call are stored, so either the handler on the
 * ServiceStatus helper or a direct call to the public ReServiceCall can send the same content
 * again. A non-200 status is evaluated by CheckStatusCode, and any exception becomes the default
 * message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class OAuthTokenServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public OAuthTokenResponseModel ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private readonly OAuth _oAuth;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private int _callTokenType;
        /// <summary>
        /// The same FormUrlEncodedContent instance is resent on replay; nothing here rebuilds it.
        /// </summary>
        private FormUrlEncodedContent _formUrlEncodedContentTokendata;
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.OAUTH_TOKEN;

        public OAuthTokenServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _oAuth = new OAuth();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostOAuthToken(FormUrlEncodedContent formUrlEncodedContentTokendata, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _formUrlEncodedContentTokendata = formUrlEncodedContentTokendata;
                ApiResponse = new OAuthTokenResponseModel();

                // Uses the token-specific helper call rather than InvokePostAPI. The reply is read
                // with the token parsers below instead of the generic Response wrapper.
                responseMessage = await _apiHelper.GetOAuthAccessToken(BaseApiURL, formUrlEncodedContentTokendata);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<OAuthTokenResponseModel>.TokenResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<OAuthTokenResponseModel>.SetTokenResponseResult(ApiResponse);

                    // Saving runs after the args are built, so a missing reply can turn them into
                    // a failure before the event fires.
                    _serviceEventArg = SaveTokenDataBase(_serviceEventArg);

                    return;
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);

                    return;
                }
            }
            catch (Exception exception)
            {
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                return;
            }
            finally
            {
                // No event is raised on 401.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _formUrlEncodedContentTokendata != null)
            {
                await ReServiceCall(_formUrlEncodedContentTokendata);
            }
        }

        public async Task ReServiceCall(FormUrlEncodedContent formUrlEncodedContentTokendata)
        {
            await PostOAuthToken(formUrlEncodedContentTokendata, _callTokenType);
        }

        /// <summary>
        /// When ApiResponse is non-null, persists the parsed token and leaves the args unchanged.
        /// Otherwise it empties the message and sets Result to 1.
        /// </summary>
        private ServiceEventArgs SaveTokenDataBase(ServiceEventArgs serviceEventArg)
        {
            if (ApiResponse != null)
            {
                _oAuth.SaveTokenDataBase(ApiResponse);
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
