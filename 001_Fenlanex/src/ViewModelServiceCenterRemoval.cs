namespace Fenlanex
{
    using System;
    using FenlaNex;
    using Plugin.Connectivity;

    /// <summary>
    /// Removal appointment screen: the last shipping address and the removal request, over
    /// ViewModelDeInstallServices (ServiceNameCode 18 and 17), with ValidationDeviceRemoval
    /// before the request.
    /// </summary>
    public class ViewModelServiceCenterRemoval
    {
        //fields
        private readonly ViewModelDeInstallServices _viewModelDeInstallServices;
        private readonly ValidationDeviceRemoval _validationDeviceRemoval;
        private DeviceRemovalConfirmationModel _deviceRemovalConfirmationModel;

        //properties
        public Response<LastShippinginfoResponseModel> LastShippinginfoAPIResponse { get; set; }
        public Response<DeviceRemovalConfirmationResponseModel> DeviceRemovalConfirmationAPIResponse { get; set; }

        //Event
        public event EventHandler<DashbordOpeartaionEventArgs> OpeartaionEvent;

        public ViewModelServiceCenterRemoval()
        {
            _validationDeviceRemoval = new ValidationDeviceRemoval();
            _validationDeviceRemoval.validationEvent += ValidationDeviceRemoval_validationEvent;
            _viewModelDeInstallServices = new ViewModelDeInstallServices();
            _viewModelDeInstallServices.OpeartaionEvent += ViewModelDeInstallServices_OpeartaionEvent;
        }

        /// <summary>
        /// Asks for the address the device was last shipped to (ServiceNameCode 18).
        /// </summary>
        public void LastShippinginfoServiceCall()
        {
            _viewModelDeInstallServices.LastShippinginfoServiceCall();
        }

        /// <summary>
        /// Checks the connection, then validates the dates and the chosen contact; the validation
        /// handler sends the request (ServiceNameCode 17).
        /// </summary>
        /// <param name="deviceRemovalConfirmationModel">Device removal confirmation model.</param>
        /// <param name="isPhone">True when the customer is to be called.</param>
        /// <param name="isEmail">True when the customer is to be e-mailed.</param>
        public void DeviceRemovalConfirationServiceCall(DeviceRemovalConfirmationModel deviceRemovalConfirmationModel, bool isPhone, bool isEmail)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Stored before validation because the validation handler sends this field.
                _deviceRemovalConfirmationModel = deviceRemovalConfirmationModel;
                _validationDeviceRemoval.DeviceRemovalValidation(_deviceRemovalConfirmationModel, isPhone, isEmail);
            }
            else
            {
                // Offline is reported as the services layer does: result 1, no call (-1).
                EventInvoke.Instance.SetViewModelDashboardEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1);
            }
        }

        private void ValidationDeviceRemoval_validationEvent(object sender, ValidationEventArgs e)
        {
            // Result 0 means valid; a failure is raised with result 1 and no call (-1).
            if (e.Result == 0)
            {
                _viewModelDeInstallServices.DeviceRemovalInformationServiceCall(_deviceRemovalConfirmationModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelDashboardEventArg(OpeartaionEvent, e.Message, 1, -1);
            }
        }

        private void ViewModelDeInstallServices_OpeartaionEvent(object sender, DashbordServiceOpeartaionEventArgs e)
        {
            try
            {
                switch (e.ServiceNameCode)
                {
                    case (int)APIConstant.DeInstallDeviceRemovalConfiration:
                        {
                            DeviceRemovalConfirmationAPIResponse = (Response<DeviceRemovalConfirmationResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.DeInstallLastShippingInfo:
                        {
                            LastShippinginfoAPIResponse = (Response<LastShippinginfoResponseModel>)e.ServiceResponse;
                            break;
                        }
                }
                EventInvoke.Instance.SetViewModelDashboardEventArg(OpeartaionEvent, e.Message, e.Result, e.ServiceNameCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
