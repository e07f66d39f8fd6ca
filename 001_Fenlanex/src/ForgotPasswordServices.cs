/*
 * Posts a forgot-password request to a fixed endpoint and reports the outcome through
 * ServiceEvent. The request and token type are kept in fields before the post. A 200 body is
 * parsed into ApiResponse, and any other status is handed to ServiceStatus.CheckStatusCode. A
 * Result 0 from that ServiceStatus's OpeartaionEvent makes ReServiceCallAsync post the kept
 * request again. A 401 on the first attempt raises no event there, leaving the report to the
 * resend.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;
using Fenlanex;

namespace FenlaNex
{
    public class ForgotPasswordServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Static and shared: built once from the base address and the forgot-password path.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.FORGOT_PASSWOD_SERVICES);
        private int _callTokenType;
        /// <summary>
        /// Kept so the handler can resend the same request; each new call replaces it.
        /// </summary>
        private ForgotPasswordModel _forgotPasswordModel;

        public Response<ForgotPasswordResponseModel> ApiResponse { get; set; }
        private readonly ServiceStatus _serviceStatus;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public ForgotPasswordServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostForgotPassword(ForgotPasswordModel forgotPasswordModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _forgotPasswordModel = forgotPasswordModel;
                // Reset to Status false so a caller never reads a previous call's response after a
                // failure.
                ApiResponse = new Response<ForgotPasswordResponseModel> { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<ForgotPasswordModel>(_baseApiURL, forgotPasswordModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ForgotPasswordResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<ForgotPasswordResponseModel>.SetResponseResult(ApiResponse);
                    // Return still runs finally, which raises ServiceEvent with the parsed result.
                    return;
                }
                _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
            }
            catch (Exception)
            {
                // Any exception gives Result 1 and the default message. The event is raised here
                // only without a response; with one, finally raises it once unless the status was
                // 401.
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
                        // Left out for 401, where the resend reports; a failure before any
                        // response reports in catch.
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Resends only when Result is 0 and a request is stored, using the most recently stored
        /// one.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_forgotPasswordModel != null)
                {
                    await ReServiceCallAsync(_forgotPasswordModel);
                }
            }
        }
        private async System.Threading.Tasks.Task ReServiceCallAsync(ForgotPasswordModel forgotPasswordModel)
        {
            // Uses the token type recorded by the last call.
            await PostForgotPassword(forgotPasswordModel, _callTokenType);
        }
    }
}
