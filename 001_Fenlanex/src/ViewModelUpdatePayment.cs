using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    /// <summary>
    /// Asks the server for the page where the customer changes the card on file, and reports the
    /// result through OpeartaionEvent.
    /// </summary>
    public class ViewModelUpdatePayment
    {
        //fields
        private readonly UpdatePyamentServices _updatePyamentServices;
        private Response<UpdatePaymentResponseModel> _updatePaymentAPIResponse;

        //Event
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        public ViewModelUpdatePayment()
        {
            _updatePyamentServices = new UpdatePyamentServices();
            _updatePyamentServices.ServiceEvent += UpdatePyamentServices_ServiceEvent;
        }

        /// <summary>
        /// The page address from the last reply, or null when there is none.
        /// </summary>
        public string UpdatePaymentUrl
        {
            get
            {
                if (_updatePaymentAPIResponse != null && _updatePaymentAPIResponse.DATA != null && !string.IsNullOrEmpty(_updatePaymentAPIResponse.DATA.PaymentUrl))
                {
                    return _updatePaymentAPIResponse.DATA.PaymentUrl;
                }
                return null;
            }
        }

        /// <summary>
        /// Posts the (empty) request when online; offline is raised with operation 3 and result 1.
        /// The request has no fields, so there is nothing to validate.
        /// </summary>
        /// <param name="updatePaymentModel">Update payment model.</param>
        public async void UpdatePaymentValidationServiceCall(UpdatePaymentModel updatePaymentModel)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                await ServiceCallAsync(updatePaymentModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private async Task ServiceCallAsync(UpdatePaymentModel updatePaymentModel)
        {
            await _updatePyamentServices.PostUpdatePyament(updatePaymentModel, AppConstant.SERVICE_TYPE);
        }

        private void UpdatePyamentServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Stored before the event so the handler can read UpdatePaymentUrl.
            _updatePaymentAPIResponse = _updatePyamentServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
