namespace Fenlanex
{
    using System;
    using FenlaNex;

    /// <summary>
    /// Device removal screen: wraps ViewModelDeInstallServices the way ViewModelDashboard wraps
    /// ViewModelDashboardServices, keeping each call's response by its ServiceNameCode and
    /// relaying every result through OpeartaionEvent.
    /// </summary>
    public class ViewModelDeInstall
    {
        //fields
        private readonly ViewModelDeInstallServices _viewModelDeInstallServices;
        private Response<PaymentResponseModel> _paymentAPIResponse;

        //properties
        public Response<DeInstallResponseModel> DeInstallAPIResponse { get; set; }
        public Response<SertifiLeaseResponseModel> SertifiLeaseAPIResponse { get; set; }

        /// <summary>
        /// True when the user comes back from the lease signing page; sent as IsLeaseSigned.
        /// </summary>
        public bool IsSignLeaseNavigation;

        //Event
        public event EventHandler<DashbordOpeartaionEventArgs> OpeartaionEvent;

        public ViewModelDeInstall()
        {
            _viewModelDeInstallServices = new ViewModelDeInstallServices();
            _viewModelDeInstallServices.OpeartaionEvent += ViewModelDeInstallServices_OpeartaionEvent;
        }

        /// <summary>
        /// The payment page address from the last payment reply, or null when there is none.
        /// </summary>
        public string PaymentUrl
        {
            get
            {
                if (_paymentAPIResponse != null && _paymentAPIResponse.DATA != null && !string.IsNullOrEmpty(_paymentAPIResponse.DATA.PaymentUrl))
                {
                    return _paymentAPIResponse.DATA.PaymentUrl;
                }
                return null;
            }
        }

        /// <summary>
        /// Asks for the removal details of the stored account (ServiceNameCode 15).
        /// </summary>
        public void DeInstallServiceCall()
        {
            try
            {
                // The state and voluntary flag come from the account saved at sign-in.
                Account account = new AccountDB().Account;
                DeInstallModel deInstallModel = new DeInstallModel()
                {
                    StateCode = account?.RegulatoryState,
                    IsVoluntary = account != null && account.IsVoluntary,
                    IsLeaseSigned = IsSignLeaseNavigation
                };
                _viewModelDeInstallServices.DeInstallServiceCall(deInstallModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        /// <summary>
        /// Signs in again and reloads the dashboard data (ServiceNameCode 0).
        /// </summary>
        /// <param name="loginModel">Login model.</param>
        public void CallDashboardAsync(LoginModel loginModel)
        {
            _viewModelDeInstallServices.CallDashboardAsync(loginModel);
        }

        /// <summary>
        /// Uploads the signed removal document (ServiceNameCode 16).
        /// </summary>
        /// <param name="uploadDocumentsModel">Upload documents model.</param>
        public void UploadDocumentServiceCall(UploadDocumentsModel uploadDocumentsModel)
        {
            try
            {
                _viewModelDeInstallServices.UploadDocumentsService(uploadDocumentsModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        /// <summary>
        /// Fetches the leases, then the signing page of the first one not yet received
        /// (ServiceNameCode 6 for both steps).
        /// </summary>
        public void SertifiLeaseServiceCall()
        {
            try
            {
                _viewModelDeInstallServices.SetCustomerLeaseServiceCallAsync();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        /// <summary>
        /// Posts the removal balance payment (ServiceNameCode 19).
        /// </summary>
        /// <param name="paymentModel">Payment model.</param>
        public void PaymentServiceCall(PaymentModel paymentModel)
        {
            try
            {
                _viewModelDeInstallServices.PaymentServiceCall(paymentModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                SetViewModelEventArg(string.Empty, 2, -1);
            }
        }

        private void ViewModelDeInstallServices_OpeartaionEvent(object sender, DashbordServiceOpeartaionEventArgs e)
        {
            try
            {
                // ServiceNameCode says which Response<T> e.ServiceResponse holds; it is null for
                // offline, exception and failed lease-list events.
                switch (e.ServiceNameCode)
                {
                    case (int)APIConstant.DeInstall:
                        {
                            DeInstallAPIResponse = (Response<DeInstallResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.GET_TOKEN_SERTIFI:
                        {
                            SertifiLeaseAPIResponse = (Response<SertifiLeaseResponseModel>)e.ServiceResponse;
                            break;
                        }
                    case (int)APIConstant.Payment:
                        {
                            _paymentAPIResponse = (Response<PaymentResponseModel>)e.ServiceResponse;
                            break;
                        }
                }
                SetViewModelEventArg(e.Message, e.Result, e.ServiceNameCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void SetViewModelEventArg(string message, int result, int serviceNameCode)
        {
            EventInvoke.Instance.SetViewModelDashboardEventArg(OpeartaionEvent, message, result, serviceNameCode);
        }
    }
}
