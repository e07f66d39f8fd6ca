/*
 * Posts a last-shipping-info request and reports through ServiceEvent, exposing the parsed reply
 * in ApiResponse. Non-OK replies go to ServiceStatus.CheckStatusCode. When OpeartaionEvent arrives
 * from that object with Result 0, the handler resends the stored model with the stored token type.
 * Each call rewrites those fields first, so a retry uses the latest values.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class LastShippinginfoService
    {
        #region "Private Attributes"
        /// <summary>
        /// Shared across calls; set on each path before the finally block decides whether to raise
        /// it.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private readonly ServiceStatus _serviceStatus;
        private static readonly string BaseApiURL = Api.BASE_ADDRESS + AppConstant.LAST_SHIPPING_INFO;
        /// <summary>
        /// Held only for the retry, which passes it back to CheckStatusCode.
        /// </summary>
        private int _callTokenType;
        private LastShippinginfoModel _lastShippinginfoModel;
        #endregion

        #region "Public properties"
        public Response<LastShippinginfoResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public LastShippinginfoService()
        {
            _apiHelper = new ApiHelper();
            _serviceStatus = new ServiceStatus();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }
        #endregion

        #region "Public Service Methods"
        public async Task PostLastShippinginfo(LastShippinginfoModel lastShippinginfoModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _lastShippinginfoModel = lastShippinginfoModel;
                // Status false remains unless a 200 reply is parsed, so a failure leaves this
                // placeholder.
                ApiResponse = new Response<LastShippinginfoResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(BaseApiURL, lastShippinginfoModel);
                // Only 200 is treated as success; other 2xx codes go through the status check.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    Console.WriteLine("Check_Token : App Version Services call in getting Success");
                    ApiResponse = await ResponseContent<LastShippinginfoResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<LastShippinginfoResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // A throw from InvokePostAPI leaves responseMessage null. Because null is not
                // Unauthorized, this Result 1 default is still reported.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event on 401; the retried call reports instead.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }

        #endregion

        #region "Private Methods"
        /// <summary>
        /// Handler for the constructor's subscription. A nonzero Result, or no model posted yet,
        /// ends here without a retry.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _lastShippinginfoModel != null)
            {
                await ReServiceCallAsync(_lastShippinginfoModel);
            }
        }
        private async Task ReServiceCallAsync(LastShippinginfoModel lastShippinginfoModel)
        {
            await PostLastShippinginfo(lastShippinginfoModel, _callTokenType);
        }

        #endregion
    }
}
