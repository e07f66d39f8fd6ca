/*
 * Posts one notification token model to a fixed endpoint, returns the parsed reply, stores it in
 * ApiResponse and then raises ServiceEvent. The model and token type from the latest call are kept
 * so the handler on the ServiceStatus helper can resend them. Only status 200 leads to parsing.
 * Other codes are evaluated by CheckStatusCode, which supplies the event args.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class NotificationTokenServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<NotificationTokenResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Token type from the latest call. The replay reuses this value rather than taking a new
        /// one.
        /// </summary>
        private int _callTokenType;
        private NotificationTokenModel _notificationTokenModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.FCM_PUSH_NOTIFICATION_TOKEN;

        public NotificationTokenServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task<Response<NotificationTokenResponseModel>> PostNotificationToken(NotificationTokenModel notificationTokenModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _notificationTokenModel = notificationTokenModel;

                // Fresh placeholder with Status false. Callers get this value back on a non-200
                // reply or an exception.
                ApiResponse = new Response<NotificationTokenResponseModel>
                {
                    Status = false,
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, notificationTokenModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<NotificationTokenResponseModel>.ResponseContentAsync(responseMessage);

                    // The event args are derived from the parsed reply, so the event raised in
                    // finally reflects the server's answer.
                    _serviceEventArg = ResponseContent<NotificationTokenResponseModel>.SetResponseResult(ApiResponse);

                    return ApiResponse;
                }
                else
                {
                    // The earlier event args are handed in and replaced by what the helper returns
                    // for this status code.
                    _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
                }

                return ApiResponse;
            }
            catch (Exception exception)
            {
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                return ApiResponse;
            }
            finally
            {
                // A 401 raises no event; an exception raises the failure set in catch.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Runs on the helper's event. With a Result of 0 it posts the stored model again, and the
        /// replayed call raises its own event.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _notificationTokenModel != null)
            {
                await ReServiceCallAsync(_notificationTokenModel);
            }
        }

        private async Task ReServiceCallAsync(NotificationTokenModel notificationTokenModel)
        {
            await PostNotificationToken(notificationTokenModel, _callTokenType);
        }
    }
}
