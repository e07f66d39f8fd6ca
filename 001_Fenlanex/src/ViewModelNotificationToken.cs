using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelNotificationToken
    {
        #region Event
        /// <summary>
        /// This class raises the event through its own helper instead of EventInvoke; a result that
        /// arrives with no subscriber is dropped.
        /// </summary>
        public event EventHandler<OperationEventArgs> opeartaionEvent;
        #endregion

        #region Property

        //Calling Api
        private NotificationTokenServices notificationTokenServices { get; set; }

        //Data For Other Page
        public Response<NotificationTokenResponseModel> notificationTokenAPIResponse { get; set; }
        #endregion

        //Constructor
        public ViewModelNotificationToken()
        {
            notificationTokenServices = new NotificationTokenServices();
            notificationTokenServices.ServiceEvent += NotificationTokenServices_ServiceEvent;
        }

        /// <summary>
        /// NotificationTokenServices_ServiceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotificationTokenServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            notificationTokenAPIResponse = notificationTokenServices.ApiResponse;
            SetViewModelEventArg(e.Message, 1, e.Result);
        }

        public async Task ServiceCallAsync(NotificationTokenModel notificationTokenModel)
        {
            await notificationTokenServices.PostNotificationToken(notificationTokenModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// Posts the notification token when a connection is available.
        /// </summary>
        public void NotificationTokenServiceCall(NotificationTokenModel notificationTokenModel)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                Console.WriteLine(ServiceCallAsync(notificationTokenModel));
            }
            else
            {
                SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private void SetViewModelEventArg(string message, int operationValue, int result)
        {
            var operationEventArgs = new OperationEventArgs
            {
                Message = message,
                Opeartaion = operationValue,
                Result = result
            };
            // With no subscriber the result is dropped.
            opeartaionEvent?.Invoke(this, operationEventArgs);
        }
    }
}
