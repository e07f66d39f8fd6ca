/*
 * Posts a customer-ID request and reports through ServiceEvent, keeping the parsed reply in
 * ApiResponse. A non-OK status goes to ServiceStatus.CheckStatusCode. OpeartaionEvent with Result
 * 0 from that object makes the handler repeat the request with the stored model and token type.
 * Each call overwrites those fields, so the retry uses the latest request.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class GetCustomerServices
    {
        #region "Private Attributes"
        /// <summary>
        /// Reused for each call and replaced on every path before listeners see it.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Saved so the retry can pass the same value to CheckStatusCode.
        /// </summary>
        private int _callTokenType;
        private GetCustomerIDModel _getCustomerModel;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.GET_CUSTOMER_INFO;
        private readonly ServiceStatus _serviceStatus;
        #endregion

        #region "Public properties"
        public Response<GetCustomerIDResponseModel> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public GetCustomerServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        #endregion

        #region "Public Service Methods"
        public async Task GetCustomerID(GetCustomerIDModel getCustomerModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _getCustomerModel = getCustomerModel;
                // Status false stands until a 200 reply is parsed, so callers of a failed call see
                // this placeholder.
                ApiResponse = new Response<GetCustomerIDResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, getCustomerModel);
                // Only 200 is success; every other code, other 2xx included, goes to
                // CheckStatusCode.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<GetCustomerIDResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<GetCustomerIDResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // If InvokePostAPI throws, responseMessage stays null. The finally check treats
                // null as not Unauthorized, so this Result 1 message is still sent.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // Skipped on 401, so listeners see only the final attempt.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Subscribed in the constructor. Result 0 with a stored model triggers one more
        /// GetCustomerID call, which may itself start another check.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _getCustomerModel != null)
            {
                await ReServiceCallAsync(_getCustomerModel);
            }
        }
        private async Task ReServiceCallAsync(GetCustomerIDModel getCustomerModel)
        {
            await GetCustomerID(getCustomerModel, _callTokenType);
        }
        #endregion
    }
}
