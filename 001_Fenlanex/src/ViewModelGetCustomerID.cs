namespace Fenlanex
{
    using System;
    using System.Threading.Tasks;
    using FenlaNex;
    using Plugin.Connectivity;

    /// <summary>
    /// Asks the server to e-mail the customer ID and reports the result through OpeartaionEvent.
    /// </summary>
    public class ViewModelGetCustomerID
    {
        //fields
        private readonly GetCustomerServices _getCustomerServices;
        private Response<GetCustomerIDResponseModel> _getCustomerIDAPIResponse;

        /// <summary>
        /// True when the last reply had Result 0 and said the e-mail was sent.
        /// </summary>
        public bool IsSuccess;

        //Event
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        public ViewModelGetCustomerID()
        {
            _getCustomerServices = new GetCustomerServices();
            _getCustomerServices.ServiceEvent += GetCustomerServices_ServiceEvent;
        }

        /// <summary>
        /// Posts the e-mail address when online; offline is raised with operation 3 and result 1.
        /// </summary>
        /// <param name="getCustomerIDModel">Get customer ID model.</param>
        public async void GetCustomerIDServiceCall(GetCustomerIDModel getCustomerIDModel)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                await ServiceCallAsync(getCustomerIDModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private async Task ServiceCallAsync(GetCustomerIDModel getCustomerIDModel)
        {
            // The lookup comes before sign-in, so the app-level token type is passed.
            await _getCustomerServices.GetCustomerID(getCustomerIDModel, AppConstant.GETTOKEN);
        }

        private void GetCustomerServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            _getCustomerIDAPIResponse = _getCustomerServices.ApiResponse;
            IsSuccess = e.Result == 0 && _getCustomerIDAPIResponse.DATA != null && _getCustomerIDAPIResponse.DATA.IsEmailSent;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
