/*
 * Sends a single subscribe model to a fixed endpoint. PostNotificationSubscribe returns no value,
 * so the result reaches callers only through the apiResponse property and ServiceEvent. Each call
 * records the model and token type so the handler attached to the ServiceStatus helper can resend
 * them later. A 200 reply is parsed into apiResponse and turned into event args. Any other status
 * is passed to CheckStatusCode, and an exception yields the default message with Result 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class NotificationSubscribeServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<NotificationSubscribeResponseModel> apiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        /// <summary>
        /// Kept for the replay handler. Each new call replaces it.
        /// </summary>
        private NotificationSubscribeModel _notificationSubscribeModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.NOTIFICATION_SUBSCRIBE;

        public NotificationSubscribeServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task PostNotificationSubscribe(NotificationSubscribeModel notificationSubscribeModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _notificationSubscribeModel = notificationSubscribeModel;

                // Reset before each request, so a failed call leaves this Status false value
                // instead of the previous reply.
                apiResponse = new Response<NotificationSubscribeResponseModel>
                {
                    Status = false,
                };

                // If the request throws, responseMessage stays null, so the finally block still
                // raises the event with the failure args set in catch.
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, notificationSubscribeModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    apiResponse = await ResponseContent<NotificationSubscribeResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<NotificationSubscribeResponseModel>.SetResponseResult(apiResponse);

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
                // This is the only place the event is raised. It is skipped when the status is 401.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent?.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Handler for the helper's event. A Result of 0 with a stored model triggers a fresh
        /// PostNotificationSubscribe, which runs the whole path again and raises its own event.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _notificationSubscribeModel != null)
            {
                await ReServiceCallAsync(_notificationSubscribeModel);
            }
        }

        private async Task ReServiceCallAsync(NotificationSubscribeModel notificationSubscribeModel)
        {
            await PostNotificationSubscribe(notificationSubscribeModel, _callTokenType);
        }
    }
}
