/*
 * Sends a customer lockout model to CustomerLockoutServices when online and republishes the
 * service outcome on OpeartaionEvent, storing the parsed response in CustomerLockoutAPIResponse
 * first. No validation step runs before the post.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;

namespace FenlaNex
{
    public class ViewModelCustomerLockout
    {
        readonly CustomerLockoutServices _customerLockoutServices;
        public Response<CustomerResetLockoutResponseModel> CustomerLockoutAPIResponse;
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        public ViewModelCustomerLockout()
        {
            _customerLockoutServices = new CustomerLockoutServices();
            _customerLockoutServices.ServiceEvent += CustomerLockoutServices_ServiceEvent;
        }

        public void CustomerLockoutServiceCall(CustomerLockoutModel customerLockoutModel)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // The task from ServiceCallAsync is written to the console rather than awaited.
                // This method returns once the request has started, and its result arrives only
                // through the service event.
                Console.WriteLine(ServiceCallAsync(customerLockoutModel));
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        public async Task ServiceCallAsync(CustomerLockoutModel customerLockoutModel)
        {
            // Uses AppConstant.SERVICE_TYPE as the token calling type.
            await _customerLockoutServices.PostCustomerLockout(customerLockoutModel, AppConstant.SERVICE_TYPE);
        }

        void CustomerLockoutServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            CustomerLockoutAPIResponse = _customerLockoutServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
