/*
 * Sends a RecalOrderModel to a fixed endpoint, stores the parsed reply in ApiResponse and informs
 * subscribers through ServiceEvent. PostRecalOrder returns no value. Each call saves its model and
 * token type so the handler on the ServiceStatus helper can post the same request again. Status
 * 200 is parsed, any other status is passed to CheckStatusCode for its args, and an exception
 * leads to the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class RecalOrderServices
    {
        /// <summary>
        /// Shared outcome for ServiceEvent. Every call overwrites it, and CheckStatusCode receives
        /// the current value before it is replaced.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<RecalOrderResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private int _callTokenType;
        private RecalOrderModel _recalOrderModel;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.RECALORDER;

        public RecalOrderServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostRecalOrder(RecalOrderModel recalOrderModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _recalOrderModel = recalOrderModel;

                // Status false placeholder that stays in ApiResponse when the reply is not 200 or
                // when parsing throws.
                ApiResponse = new Response<RecalOrderResponseModel>
                {
                    Status = false,
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, recalOrderModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<RecalOrderResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<RecalOrderResponseModel>.SetResponseResult(ApiResponse);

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
                // The event is skipped when the status is 401.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// On a Result of 0 with a stored model, the request is repeated, running the full post,
        /// parse and event path again.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _recalOrderModel != null)
            {
                await ReServiceCallAsync(_recalOrderModel);
            }
        }

        private async Task ReServiceCallAsync(RecalOrderModel recalOrderModel)
        {
            await PostRecalOrder(recalOrderModel, _callTokenType);
        }
    }
}
