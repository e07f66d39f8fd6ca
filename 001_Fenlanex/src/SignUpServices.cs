/*
 * Posts a sign-up model to a fixed endpoint and reports the outcome through ServiceEvent, with a
 * resend after a 401. PostSignUp stores the model and token type, then parses an OK body via
 * ResponseContent or hands any other status to ServiceStatus.CheckStatusCode. It raises
 * ServiceEvent unless the status was 401. ServiceStatus may later raise OpeartaionEvent, and a
 * Result of 0 there makes the class post the stored model again.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex
{
    public class SignUpServices
    {
        ServiceEventArgs _serviceEventArg;

        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Saved so a resend uses the same token calling type as the request that got the 401.
        /// </summary>
        private int _callTokenType;

        /*
            For regenerate token, store the data to an object.
            And we don't change the object’s quality. - Read-only
        */
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.LOOKUP_USERSERVICES;
        SignUpModel _signUpModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;

        public Response<SignUpResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        public SignUpServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        /*
	    To Access service to fetch api and response.
        */
        public async Task PostSignUp(SignUpModel signUpModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _signUpModel = signUpModel;
                // Reset to Status false before the post, so a failed or non-OK call does not leave
                // the previous response visible to subscribers.
                ApiResponse = new Response<SignUpResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, signUpModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<SignUpResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<SignUpResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // If InvokePostAPI throws, responseMessage stays null; null is not Unauthorized,
                // so the finally block still raises this default message with Result 1.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401, where the retry raises it later.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }
        async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            // Resends using _callTokenType, the value saved by the most recent PostSignUp call.
            if (e.Result == 0 && _signUpModel != null)
                await ReServiceCallAsync(_signUpModel);
        }

        async Task ReServiceCallAsync(SignUpModel signUpModel)
        {
            await PostSignUp(signUpModel, _callTokenType);
        }
    }
}
