/*
 * Posts a ResendEmailValidationModel to a fixed endpoint, keeps the parsed reply in ApiResponse
 * and reports the outcome through ServiceEvent. The latest model and token type are remembered so
 * the handler attached to the ServiceStatus helper can repeat the request. Only a 200 reply is
 * parsed and turned into event args. Other statuses are evaluated by CheckStatusCode, and any
 * exception produces the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ResendEmailValidationServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<ResendEmailValidationResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        /// <summary>
        /// Latest model sent. The replay handler resends it, and it stays null until the first
        /// call.
        /// </summary>
        private ResendEmailValidationModel _resendEmailValidationModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.RESEND_EMAIL_VALIDATION;

        public ResendEmailValidationServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostResendEmailValidation(ResendEmailValidationModel resendEmailValidationModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _resendEmailValidationModel = resendEmailValidationModel;

                // Reset before sending, so a failed call leaves a Status false reply instead of
                // the previous one.
                ApiResponse = new Response<ResendEmailValidationResponseModel>
                {
                    Status = false,
                };

                // An exception here leaves responseMessage null. The finally check treats null as
                // non-401, so the failure args are still raised.
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, resendEmailValidationModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<ResendEmailValidationResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<ResendEmailValidationResponseModel>.SetResponseResult(ApiResponse);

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
                // A 401 means no event is raised from this call.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Repeats the request with the stored model and token type when the helper's args carry
        /// Result 0.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _resendEmailValidationModel != null)
            {
                await ReServiceCallAsync(_resendEmailValidationModel);
            }
        }

        private async Task ReServiceCallAsync(ResendEmailValidationModel resendEmailValidationModel)
        {
            await PostResendEmailValidation(resendEmailValidationModel, _callTokenType);
        }
    }
}
