/*
 * Posts notification status updates and keeps the latest reply, but tells no caller the outcome.
 * NotificationStatusServiceCall starts ServiceCallAsync only when a connection is available and
 * returns without awaiting it. The service's ServiceEvent then stores ApiResponse in
 * NotificationStatusAPIResponse and writes a success or failure line to the console. The class
 * exposes no event, so callers learn the result only by reading NotificationStatusAPIResponse
 * later.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelNotificationStatus
    {
        //fields
        private readonly NotificationStatusServices _notificationStatusServices;

        /// <summary>
        /// property
        /// </summary>
        public Response<NotificationStatusResponseModel> NotificationStatusAPIResponse { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewModelNotificationStatus()
        {
            _notificationStatusServices = new NotificationStatusServices();
          _notificationStatusServices.ServiceEvent += NotificationStatusServices_ServiceEvent;
        }

        /// <summary>
        /// NotificationStatusServiceCall check internet availability
        /// </summary>
        /// <param name="notificationStatusModels"></param>
        public void NotificationStatusServiceCall(List<NotificationStatusModel> notificationStatusModels)
        {
            // Without a connection nothing is posted and nothing is reported.
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Returns immediately; the reply is handled later by
                // NotificationStatusServices_ServiceEvent.
                Console.WriteLine(ServiceCallAsync(notificationStatusModels));
            }
        }

        /// <summary>
        /// NotificationStatusServices_ServiceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotificationStatusServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Replaced on every reply, successful or not, so it always holds the latest response.
            NotificationStatusAPIResponse = _notificationStatusServices.ApiResponse;

            // Result 0 is logged as success; any other value is logged as a failure.
            if (e.Result == 0)
            {
                Console.WriteLine("NotificationSubscribeServices ........Success Rsponse");
            }

            else
            {
                Console.WriteLine("NotificationSubscribeServices ........Fail Rsponse");
            }
        }

        /// <summary>
        /// ServiceCallAsync
        /// </summary>
        /// <param name="notificationStatusModels"></param>
        /// <returns></returns>
        public async Task ServiceCallAsync(List<NotificationStatusModel> notificationStatusModels)
        {
            await _notificationStatusServices.PostNotificationStatus(notificationStatusModels, AppConstant.SERVICE_TYPE);
        }
    }
}
