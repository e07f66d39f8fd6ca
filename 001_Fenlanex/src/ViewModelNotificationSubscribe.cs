/*
 * Posts a notification subscription and reports the outcome on OpeartaionEvent.
 * NotificationSubscribeServiceCall checks connectivity and starts ServiceCallAsync without
 * awaiting it. When the service raises ServiceEvent, the handler copies its response into
 * notificationSubscribeAPIResponse and raises OpeartaionEvent with operation value 1 and the
 * service's result. SetAccountData separately loads the stored account into Account for callers to
 * read.
 */
using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelNotificationSubscribe
    {

        //fields
        private NotificationSubscribeServices _notificationSubscribeServices;

        //public var
        public event EventHandler<OperationEventArgs> OpeartaionEvent;
        public Response<NotificationSubscribeResponseModel> notificationSubscribeAPIResponse;
        /// <summary>
        /// Stays null until SetAccountData runs; nothing else in this class fills it.
        /// </summary>
        public Account Account;

        //constructor
        public ViewModelNotificationSubscribe()
        {
            _notificationSubscribeServices = new NotificationSubscribeServices();
            _notificationSubscribeServices.ServiceEvent += NotificationSubscribeServices_ServiceEvent;
        }

        /// <summary>
        /// SetAccountData
        /// </summary>
        public void SetAccountData()
        {
            // Each call replaces Account with the value read from a new AccountDB.
            var _accountDB = new AccountDB();
            Account = _accountDB.Account;
        }

        /// <summary>
        /// NotificationSubscribeServiceCall
        /// </summary>
        /// <param name="notificationSubscribeModel"></param>
        public void NotificationSubscribeServiceCall(NotificationSubscribeModel notificationSubscribeModel)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Not awaited: the method returns before the post completes, and the reply arrives
                // through the ServiceEvent handler.
                Console.WriteLine(ServiceCallAsync(notificationSubscribeModel));
            }
            else
            {
                // Offline is reported with operation value 3 and result 1.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        /// <summary>
        /// ServiceCallAsync
        /// </summary>
        /// <param name="notificationSubscribeModel"></param>
        /// <returns></returns>
        public async Task ServiceCallAsync(NotificationSubscribeModel notificationSubscribeModel)
        {
            await _notificationSubscribeServices.PostNotificationSubscribe(notificationSubscribeModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// NotificationSubscribeServices_ServiceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotificationSubscribeServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Copied before the event is raised, so handlers of OpeartaionEvent can read the
            // reply.
            notificationSubscribeAPIResponse = _notificationSubscribeServices.apiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }

}
