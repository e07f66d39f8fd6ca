/*
 * Posts a customer lockout model to a fixed endpoint and reports the outcome through ServiceEvent.
 * PostCustomerLockout first stores the model and the token type. A 200 body is parsed into
 * ApiResponse, and any other status goes to ServiceStatus.CheckStatusCode. When that ServiceStatus
 * raises OpeartaionEvent with Result 0, ReServiceCallAsync posts the stored model again by
 * re-entering PostCustomerLockout. A first call that gets 401 raises no event of its own, so
 * callers hear only the outcome of the resent call.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;
using Fenlanex;

namespace FenlaNex
{
    public class CustomerLockoutServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Built once per type from the base address and the lockout path, so every instance posts
        /// to the same URL.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.GET_CUSTOMER_LOCKOUT);
        private int _callTokenType;
        /// <summary>
        /// Holds the parsed body of the most recent 200 response, or the Status = false placeholder
        /// set at the start of each call.
        /// </summary>
        public Response<CustomerResetLockoutResponseModel> ApiResponse { get; set; }
        private readonly ServiceStatus _serviceStatus;
        private CustomerLockoutModel _customerLockoutModel;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public CustomerLockoutServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostCustomerLockout(CustomerLockoutModel customerLockoutModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _customerLockoutModel = customerLockoutModel;
                // Reset before each post so a failed call never leaves the previous call's parsed
                // result visible; Status stays false unless a 200 body replaces it.
                ApiResponse = new Response<CustomerResetLockoutResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<CustomerLockoutModel>(_baseApiURL, customerLockoutModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<CustomerResetLockoutResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<CustomerResetLockoutResponseModel>.SetResponseResult(ApiResponse);
                    // Returning here still runs finally, which raises ServiceEvent with the parsed
                    // result.
                    return;
                }
                _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
            }
            catch (Exception)
            {
                // Any throw lands here, including a 200 body that fails to parse. When a response
                // exists, the event is left to finally so it is raised once. If that response was
                // a 401, no event is raised at all.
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
                        // Skipped for 401 because the retry raises its own event; an exception
                        // thrown before any response is raised in catch.
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Resends only when Result is 0 and a model has been posted before. It uses whatever model
        /// and token type the latest call stored, not necessarily those of the call that failed.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_customerLockoutModel != null)
                {
                    await ReServiceCallAsync(_customerLockoutModel);
                }
            }
        }
        private async Task ReServiceCallAsync(CustomerLockoutModel customerLockoutModel)
        {
            await PostCustomerLockout(customerLockoutModel, _callTokenType);
        }
    }
}
