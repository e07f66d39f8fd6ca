/*
 * Posts an UpdateCustomerLockoutModel to the endpoint built from Api.BASE_ADDRESS and
 * AppConstant.UPDATE_CUSTOMER_LOCKOUT and reports through ServiceEvent. Each request first resets
 * ApiResponse to Status false. It then parses an OK body with ResponseContent or passes any other
 * status, with the caller's token calling type, to ServiceStatus.CheckStatusCode. When
 * ServiceStatus raises OpeartaionEvent with Result 0, the stored model is posted again, and that
 * resend's non-401 completion raises ServiceEvent.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Http;

namespace FenlaNex
{
    public class UpdateCustomerLockoutServices
    {
        ServiceEventArgs _serviceEventArg;

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;

        /*
            For regenerate token, store the data to an object.
            And we don't change the object’s quality. - Read-only
        */
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.UPDATE_CUSTOMER_LOCKOUT;
        /// <summary>
        /// Kept after each post so the resend handler can repeat the last request. It stays null
        /// until the first post, which blocks a resend before then.
        /// </summary>
        UpdateCustomerLockoutModel _updateCustomerLockoutModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;

        /*
            To get the response. This is property will get value in "PostUpdateCustomerLockout" Method.
        */
        public Response<UpdateCustomerLockoutResponseModel> ApiResponse { get; set; }

        /*
            To Collect Data from Service Layer
        */
        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public UpdateCustomerLockoutServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            // Subscribing in the constructor ties this ServiceStatus to this instance, so resends
            // repeat only this service's last model.
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        /*
	        To Access service to fetch api and response.
        */
        public async Task PostUpdateCustomerLockout(UpdateCustomerLockoutModel updateCustomerLockoutModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _updateCustomerLockoutModel = updateCustomerLockoutModel;
                ApiResponse = new Response<UpdateCustomerLockoutResponseModel>() { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, updateCustomerLockoutModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<UpdateCustomerLockoutResponseModel>.ResponseContentAsync(responseMessage);
                    // The event arguments come from the parsed body rather than from the HTTP
                    // status.
                    _serviceEventArg = ResponseContent<UpdateCustomerLockoutResponseModel>.SetResponseResult(ApiResponse);
                }
                else
                {
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }
            }
            catch (Exception)
            {
                // Any exception, including one from parsing, replaces the arguments with the
                // default service message and Result 1. If the post itself threw, responseMessage
                // is still null, and the null-conditional check below then still raises the event.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
            }
            finally
            {
                // A 401 waits for the retry to raise the event.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }
        async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _updateCustomerLockoutModel != null)
                await ReServiceCallAsync(_updateCustomerLockoutModel);
        }

        async Task ReServiceCallAsync(UpdateCustomerLockoutModel updateCustomerLockoutModel)
        {
            await PostUpdateCustomerLockout(updateCustomerLockoutModel, _callTokenType);
        }
    }
}
