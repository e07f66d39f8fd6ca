/*
 * Posts a NotificationsModel to the notification list endpoint, returns the parsed reply, keeps it
 * in ApiResponse and raises ServiceEvent. Each call saves its model and token type, which the
 * handler on the ServiceStatus helper uses to repeat the request. Non-200 replies go to
 * CheckStatusCode for their event args. A thrown exception gives the default message with Result
 * 1.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class NotificationsServices
    {
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<NotificationsResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        private NotificationsModel _notificationsModel;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        /// <summary>
        /// Built once per type from the base address and the list path, and shared by all
        /// instances.
        /// </summary>
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.NOTIFICATION_LIST;

        public NotificationsServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task<Response<NotificationsResponseModel>> PostNotifications(NotificationsModel notificationsModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _notificationsModel = notificationsModel;

                // Assigned before the request, so the value returned on any failure is a Status
                // false reply rather than a prior one.
                ApiResponse = new Response<NotificationsResponseModel>
                {
                    Status = false,
                };

                // An exception here leaves responseMessage null. The finally check then treats it
                // as non-401 and raises the event.
                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, notificationsModel);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<NotificationsResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<NotificationsResponseModel>.SetResponseResult(ApiResponse);

                    return ApiResponse;
                }
                else
                {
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
                // No event is raised on 401, which leaves the outcome to the retry path.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Repeats the stored request when the helper's args carry a Result of 0. Without a prior
        /// call the stored model is null and nothing is sent.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _notificationsModel != null)
            {
                await ReServiceCallAsync(_notificationsModel);
            }
        }

        private async Task ReServiceCallAsync(NotificationsModel notificationsModel)
        {
            await PostNotifications(notificationsModel, _callTokenType);
        }
    }
}
