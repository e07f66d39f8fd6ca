using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    /// <summary>
    /// Validates a new home address and posts it only when validation passes; both stages report
    /// through OpeartaionEvent.
    /// </summary>
    public class ViewModelUpdateProfileAddress
    {
        //fields
        private readonly ValidationProfileAddress _validationProfileAddress;
        private UpdateProfileAddressModel _updateProfileAddressModel;
        private readonly UpdateProfileAddressServices _updateProfileAddressServices;

        //Event
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        public ViewModelUpdateProfileAddress()
        {
            _validationProfileAddress = new ValidationProfileAddress();
            _validationProfileAddress.validationEvent += ValidationProfileAddress_validationEventAsync;
            _updateProfileAddressServices = new UpdateProfileAddressServices();
            _updateProfileAddressServices.ServiceEvent += UpdateProfileAddressServices_ServiceEvent;
        }

        /// <summary>
        /// Checks the connection, then validates; the validation handler posts the address.
        /// </summary>
        /// <param name="updateProfileAddressData">Update profile address data.</param>
        public void CustomerProfileAddressService(UpdateProfileAddressModel updateProfileAddressData)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Stored before validation because the validation handler posts this field.
                _updateProfileAddressModel = updateProfileAddressData;
                _validationProfileAddress.ProfileAddressValidation(_updateProfileAddressModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private async void ValidationProfileAddress_validationEventAsync(object sender, ValidationEventArgs e)
        {
            // Result 0 means valid; a failure is raised with operation 0 and result 1.
            if (e.Result == 0)
            {
                await ServiceCallAsync();
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 0, 1);
            }
        }

        private async Task ServiceCallAsync()
        {
            await _updateProfileAddressServices.PutCustomerAddress(_updateProfileAddressModel, AppConstant.SERVICE_TYPE);
        }

        private void UpdateProfileAddressServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
