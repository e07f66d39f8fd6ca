/*
 * Posts a customer lease model, saves returned leases through LeaseDB and reports the outcome
 * through ServiceEvent. A non-OK reply goes to ServiceStatus.CheckStatusCode. When that object
 * raises OpeartaionEvent with Result 0, the handler posts the last model again with the last token
 * type. Model, token type and event args sit in fields so the handler can make that second call,
 * and each call overwrites them.
 */
namespace Fenlanex
{
    using FenlaNex;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class CustomerLeaseService
    {
        #region "Private Attributes"
        /// <summary>
        /// Reused across calls. It is replaced by the parsed result, the status-code check or the
        /// catch before listeners get it.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        private CustomerLeaseModel _leaseModel;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.CUSTOMER_LEASE;
        private readonly ServiceStatus _serviceStatus;
        private readonly LeaseDB _leaseDB;
        #endregion

        #region "Public properties"
        public Response<CustomerLeaseResponse> ApiResponse { get; set; }
        public event EventHandler<ServiceEventArgs> ServiceEvent;
        #endregion

        #region "Constructor"
        public CustomerLeaseService()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
            _leaseDB = new LeaseDB();
        }

        #endregion

        #region "Public Service Methods"
        public async Task<Response<CustomerLeaseResponse>> PostCustomerLease(CustomerLeaseModel leaseModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _leaseModel = leaseModel;
                // Placeholder with Status false, so a failed or thrown call still returns a
                // non-null response.
                ApiResponse = new Response<CustomerLeaseResponse>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, leaseModel);
                // Only 200 counts as success. Any other code, other 2xx codes included, goes to
                // the status check.
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<CustomerLeaseResponse>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<CustomerLeaseResponse>.SetResponseResult(ApiResponse);
                    // The save runs after parsing and may override the Result and Message that
                    // SetResponseResult set.
                    _serviceEventArg = SaveLeaseData(_serviceEventArg);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // If the post itself threw, responseMessage is still null, which is not
                // Unauthorized, so the finally block still raises the event.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // No event is raised for 401, so listeners hear only the final outcome of a refresh
                // and retry.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
            return ApiResponse;
        }
        /// <summary>
        /// Gives Result 0 only when the API status is true and at least one lease came back; those
        /// leases are saved and the server message is passed on. Status true with an empty list, or
        /// status false, gives Result 1 with the server message. Any exception while checking or
        /// saving is swallowed, and the args are returned as they came in.
        /// </summary>
        private ServiceEventArgs SaveLeaseData(ServiceEventArgs serviceEventArg)
        {
            try
            {
                if (ApiResponse.ApiResponse.Status && ApiResponse.DATA != null && ApiResponse.DATA.CustomerLeaseList != null && ApiResponse.DATA.CustomerLeaseList.Count > 0)
                {
                    _leaseDB.SaveLeaseData(ApiResponse.DATA);
                    serviceEventArg.Message = ApiResponse.ApiResponse.Message;
                    serviceEventArg.Result = 0;
                }
                else if (ApiResponse.ApiResponse != null)
                {
                    serviceEventArg.Message = ApiResponse.ApiResponse.Message;
                    serviceEventArg.Result = 1;
                }
            }
            catch (Exception)
            {

            }
            return serviceEventArg;
        }
        #endregion

        #region "Private Methods"
        /// <summary>
        /// Runs when this instance's ServiceStatus raises OpeartaionEvent. It retries only when
        /// Result is 0 and a model has been posted before.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _leaseModel != null)
            {
                await ReServiceCallAsync(_leaseModel);
            }
        }
        private async Task ReServiceCallAsync(CustomerLeaseModel leaseModel)
        {
            await PostCustomerLease(leaseModel, _callTokenType);
        }

        #endregion
    }
}
