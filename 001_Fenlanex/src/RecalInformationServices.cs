/*
 * Posts a RecalInformationModel to a fixed endpoint, holds the parsed reply in ApiResponse and
 * reports the result through ServiceEvent rather than through a return value. The model and token
 * type of the latest call are kept for the handler on the ServiceStatus helper, which can resend
 * the request. SetResponseResult turns a 200 reply into event args. Any other status gets its args
 * from CheckStatusCode, and an exception sets the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class RecalInformationServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<RecalInformationResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        /// <summary>
        /// Replaced on every call. The replay handler reads it, so only the most recent request can
        /// be resent.
        /// </summary>
        private RecalInformationModel _recalInformationModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.RECALINFORMATION;

        public RecalInformationServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostRecalInformation(RecalInformationModel recalInformationModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _recalInformationModel = recalInformationModel;

                ApiResponse = new Response<RecalInformationResponseModel>
                {
                    Status = false,
                };

                // If this throws, responseMessage remains null, and the finally block still raises
                // the failure args set in catch.
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, recalInformationModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<RecalInformationResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<RecalInformationResponseModel>.SetResponseResult(ApiResponse);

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
                // No event is raised on a 401.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Resends the stored model with the stored token type when the helper reports Result 0.
        /// The new call raises its own event.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _recalInformationModel != null)
            {
                await ReServiceCallAsync(_recalInformationModel);
            }
        }

        private async Task ReServiceCallAsync(RecalInformationModel recalInformationModel)
        {
            await PostRecalInformation(recalInformationModel, _callTokenType);
        }
    }
}
