/*
 * Posts a notification subscription model to the customer-preference endpoint and reports the
 * outcome through ServiceEvent. Each call saves its model and token type in fields, then parses a
 * 200 body into ApiResponse. Any other status is passed to ServiceStatus.CheckStatusCode, along
 * with the token type. If that ServiceStatus later raises OpeartaionEvent with Result 0, the saved
 * model is posted again through the same public method. For any response other than 401, the event
 * is raised from finally.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;
using Fenlanex;

namespace FenlaNex
{
    public class CustomerPreferenceServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Static, so it is computed once from the base address and the preference path and shared
        /// by every instance.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.GET_CUSTOMER_PREFRENCE);
        private int _callTokenType;
        /// <summary>
        /// Kept so a resend triggered by OpeartaionEvent can post the same subscription again; each
        /// new call overwrites it.
        /// </summary>
        private NotificationSubscribeModel _notificationSubscribeModel;

        public Response<NotificationSubscribeResponseModel> ApiResponse { get; set; }
        private readonly ServiceStatus _serviceStatus;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public CustomerPreferenceServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostCustomerPrefrence(NotificationSubscribeModel notificationSubscribeModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _notificationSubscribeModel = notificationSubscribeModel;
                // Starts each call with Status false, so a caller reading ApiResponse after a
                // non-200 or failed call never sees the previous call's data.
                ApiResponse = new Response<NotificationSubscribeResponseModel> { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<NotificationSubscribeModel>(_baseApiURL, notificationSubscribeModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<NotificationSubscribeResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<NotificationSubscribeResponseModel>.SetResponseResult(ApiResponse);
                    // Leaving early still runs finally, which raises ServiceEvent with the parsed
                    // result.
                    return;
                }
                _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
            }
            catch (Exception)
            {
                // Reached on any exception. The event is raised here only when no response
                // arrived; otherwise finally raises it, so it is not raised twice. A 200 whose
                // body cannot be read ends here with Result 1 and the default message.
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
                        // No event for 401, since the resend reports its own result; a thrown
                        // exception with no response reports in catch.
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            return;
        }
        /// <summary>
        /// Acts only on Result 0 and skips the resend when no model has been stored yet.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_notificationSubscribeModel != null)
                {
                    await ReServiceCallAsync(_notificationSubscribeModel);
                }
            }
        }
        /// <summary>
        /// Reuses the stored token type, so the resend goes through the same path as the original
        /// request.
        /// </summary>
        private async Task ReServiceCallAsync(NotificationSubscribeModel notificationSubscribeModel)
        {
            await PostCustomerPrefrence(notificationSubscribeModel, _callTokenType);
        }
    }
}
