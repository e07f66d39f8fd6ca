/*
 * Sends a notification subscription model to CustomerPreferenceServices when the device is online.
 * It republishes the outcome on OpeartaionEvent after copying the service's ApiResponse into
 * CustomerPreferenceAPIResponse. SetAccountData separately loads the stored account into Account
 * from a new AccountDB.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;

namespace FenlaNex
{
    public class ViewModelCustomerPreference
    {
        CustomerPreferenceServices _customerPreferenceServices;
        public Response<NotificationSubscribeResponseModel> CustomerPreferenceAPIResponse;
        public event EventHandler<OperationEventArgs> OpeartaionEvent;
        public Account Account;

        public ViewModelCustomerPreference()
        {
            _customerPreferenceServices = new CustomerPreferenceServices();
            _customerPreferenceServices.ServiceEvent += CustomerPreferenceServices_ServiceEvent;
        }

        public void SetAccountData()
        {
            AccountDB _accountDB = new AccountDB();
            this.Account = _accountDB.Account;
        }

        public void CustomerPreferenceServiceCall(NotificationSubscribeModel notificationSubscribeModel)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // ServiceCallAsync is not awaited; its task goes to Console.WriteLine, so
                // completion is known only when CustomerPreferenceServices_ServiceEvent runs.
                Console.WriteLine(ServiceCallAsync(notificationSubscribeModel));
            }
            else
            {
                // When offline, no request is sent and the connection message is raised with codes
                // 3 and 1, the same codes the other view models here use.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        public async Task ServiceCallAsync(NotificationSubscribeModel notificationSubscribeModel)
        {
            await _customerPreferenceServices.PostCustomerPrefrence(notificationSubscribeModel, AppConstant.SERVICE_TYPE);
        }

        void CustomerPreferenceServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            CustomerPreferenceAPIResponse = _customerPreferenceServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
