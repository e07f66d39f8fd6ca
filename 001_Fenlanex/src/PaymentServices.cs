/*
 * Submits a payment model to a fixed endpoint, keeps the parsed reply in ApiResponse and tells
 * subscribers the outcome through ServiceEvent. PostPayment itself returns no value. The model and
 * token type of the latest call are stored so the handler on the ServiceStatus helper can repeat
 * the payment request. Only a 200 reply is parsed. Other statuses are evaluated by
 * CheckStatusCode, and an exception sets the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class PaymentServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<PaymentResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        /// <summary>
        /// Latest payment model. A replay resends exactly this object with the latest token type.
        /// </summary>
        private PaymentModel _paymentModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.PAYMENT_SERVICES;

        public PaymentServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostPayment(PaymentModel paymentModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _paymentModel = paymentModel;

                // Reset on each call, so after a non-200 reply or an exception ApiResponse holds
                // this Status false value.
                ApiResponse = new Response<PaymentResponseModel>
                {
                    Status = false
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, paymentModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<PaymentResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<PaymentResponseModel>.SetResponseResult(ApiResponse);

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
                // The event is skipped on 401.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// A Result of 0 from the helper with a stored model starts a new PostPayment, which raises
        /// its own event when it completes.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _paymentModel != null)
            {
                await ReServiceCallAsync(_paymentModel);
            }
        }

        private async Task ReServiceCallAsync(PaymentModel paymentModel)
        {
            await PostPayment(paymentModel, _callTokenType);
        }
    }
}
