/*
 * Posts a list of notification status models to a fixed endpoint, exposes the parsed reply through
 * both ApiResponse and the task result, and reports the outcome to subscribers through
 * ServiceEvent. PostNotificationStatus stores its argument and token type before sending, so the
 * handler wired to the ServiceStatus helper can later replay the same request with the same token
 * type. Only a 200 reply is parsed. Other statuses are handed to CheckStatusCode, and an exception
 * becomes the default message with Result 1.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class NotificationStatusServices
    {
        /// <summary>
        /// Holds the outcome that ServiceEvent raises. Each call overwrites it, and the non-OK path
        /// passes its previous value into CheckStatusCode.
        /// </summary>
        private ServiceEventArgs _serviceEventArg;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public Response<NotificationStatusResponseModel> ApiResponse { get; set; }

        private readonly ApiHelper _apiHelper;
        private int _callTokenType;
        /// <summary>
        /// Last list sent. The replay handler resends this list, so if calls overlap only the
        /// latest list is replayed.
        /// </summary>
        private List<NotificationStatusModel> _notificationStatusModels;
        private readonly Fenlanex.ServiceStatus _serviceStatus;
        private static readonly string _baseApiURL = Api.BASE_ADDRESS + AppConstant.NOTIFICATION_STATUS;

        public NotificationStatusServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new Fenlanex.ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
        }

        public async Task<Response<NotificationStatusResponseModel>> PostNotificationStatus(List<NotificationStatusModel> notificationStatusModels, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;

            try
            {
                _notificationStatusModels = notificationStatusModels;

                // Placeholder that is returned when the reply is not 200, or when an exception
                // occurs before parsing finishes.
                ApiResponse = new Response<NotificationStatusResponseModel>
                {
                    Status = false,
                };

                responseMessage = await _apiHelper.InvokePostAPI(_baseApiURL, notificationStatusModels);

                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<NotificationStatusResponseModel>.ResponseContentAsync(responseMessage);

                    _serviceEventArg = ResponseContent<NotificationStatusResponseModel>.SetResponseResult(ApiResponse);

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
                // The event is skipped on 401: any retry outcome comes from the replayed call.
                if (responseMessage?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    ServiceEvent.Invoke(this, _serviceEventArg);
                }
            }
        }

        /// <summary>
        /// Replays the stored request with the stored token type when the helper reports a Result
        /// of 0 and a list has been sent. Before the first call the list is null and nothing
        /// happens.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0 && _notificationStatusModels != null)
            {
                await ReServiceCallAsync(_notificationStatusModels);
            }
        }

        private async Task ReServiceCallAsync(List<NotificationStatusModel> notificationStatusModels)
        {
            await PostNotificationStatus(notificationStatusModels, _callTokenType);
        }
    }
}
