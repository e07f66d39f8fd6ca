namespace Fenlanex
{
    using System;
    using System.Linq;
    using FenlaNex;
	using Plugin.Connectivity;

    /// <summary>
    /// View model de install services.
    /// </summary>
	public class ViewModelDeInstallServices
    {
		#region readonly field
		readonly PaymentServices _paymentServices;
		readonly DeInstallService _deInstallServices;
		readonly UploadDocumentService _uploadDocumentService;
		readonly DeviceRemovalInformationService _deviceRemovalInformationService;
		readonly LastShippinginfoService _lastShippinginfoService;
		readonly CustomerLeaseService _customerLeaseService;
		readonly SertifiLeaseServices _sertifiLeaseServices;
		readonly SignInViewModel _viewModelSignIn;
		readonly AccountDB _accountDB;
		#endregion

		#region Private field
		/// <summary>
		/// Not read in the code shown; payments use the model passed to PaymentServiceCall.
		/// </summary>
		PaymentModel _paymentModel = null;
		#endregion

		#region Public Properties
		public Response<PaymentResponseModel> PaymentAPIResponse { get; set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the ViewModelDeInstallServices class.
		/// </summary>
		public ViewModelDeInstallServices()
		{
			_deInstallServices = new DeInstallService();
			// Every service reports back through its own ServiceEvent, which is relayed as
			// OpeartaionEvent with a distinct ServiceNameCode.
			_deInstallServices.ServiceEvent += DeInstallServices_ServiceEvent;
			_viewModelSignIn = new SignInViewModel();
			// Sign-in results are relayed with ServiceNameCode 0.
			_viewModelSignIn.OpeartaionEvent += ViewModelSignIn_OpeartaionEvent;
			_uploadDocumentService = new UploadDocumentService();
			_uploadDocumentService.ServiceEvent += UploadDocumentService_ServiceEvent;
			_deviceRemovalInformationService = new DeviceRemovalInformationService();
			_deviceRemovalInformationService.ServiceEvent += DeviceRemovalInformationService_ServiceEvent;
			_lastShippinginfoService = new LastShippinginfoService();
			_lastShippinginfoService.ServiceEvent += LastShippinginfoService_ServiceEvent;
			_customerLeaseService = new CustomerLeaseService();
			_customerLeaseService.ServiceEvent += CustomerLeaseService_ServiceEvent;
			_sertifiLeaseServices = new SertifiLeaseServices();
			_sertifiLeaseServices.ServiceEvent += SertifiLeaseServices_ServiceEvent;
			_paymentServices = new PaymentServices();
			_paymentServices.ServiceEvent += PaymentServices_ServiceEvent;
		}

        /// <summary>
        /// Service call de install.
        /// </summary>
        /// <param name="deInstallModel">De install model.</param>
        public async void DeInstallServiceCall(DeInstallModel deInstallModel)
		{
			if (CrossConnectivity.Current.IsConnected)
			{
                await ServiceCallAsync(deInstallModel);
			}
			else
			{
				// Offline for every call here is reported as result 1 with ServiceNameCode -1 and
				// no response.
				SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
			}
		}
		#endregion
		#region Private Method
        /// <summary>
        /// Servicecall Deinstall.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="deInstallModel">De install model.</param>
        async System.Threading.Tasks.Task ServiceCallAsync(DeInstallModel deInstallModel)
		{
			await _deInstallServices.PostDeinstall(deInstallModel, AppConstant.SERVICE_TYPE);
		}

        /// <summary>
        /// Des the install services service event.
        /// </summary>
        /// <param name="sender">Service Event Sender.</param>
        /// <param name="e">Service Event Args.</param>
        void DeInstallServices_ServiceEvent(object sender, ServiceEventArgs e)
		{
			Response<DeInstallResponseModel> _deinstallAPIResponse = _deInstallServices.ApiResponse;
			// De-install replies use ServiceNameCode 15.
			SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.DeInstall, _deinstallAPIResponse);
		}

        /// <summary>
        /// Calls the dashboard.
        /// </summary>
        /// <param name="loginModel">Login model.</param>
        public void CallDashboardAsync(LoginModel loginModel)
		{
			try
			{
				if (CrossConnectivity.Current.IsConnected)
				{
					// The result comes back through ViewModelSignIn_OpeartaionEvent, not from this
					// call.
					_viewModelSignIn.SingInServiceCall(loginModel);
				}
				else
				{
					SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				// Unexpected failures are reported as result 2, ServiceNameCode -1, with an empty
				// message.
				SetViewModelEventArg("", 2, -1, null);
			}
		}

        /// <summary>
        /// Views the model sign in.
        /// </summary>
        /// <param name="sender">its type is object</param>
        /// <param name="e">its type is OperationEventArgs</param>
        void ViewModelSignIn_OpeartaionEvent(object sender, OperationEventArgs e)
		{
			Response<DashboardResponseModel> signInAPIResponse = _viewModelSignIn.SignInAPIResponse;
			// Passes the sign-in view model's stored dashboard response along with its result.
			SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.Login, signInAPIResponse);
		}

        /// <summary>
        /// Uploads the documents service.
        /// </summary>
        /// <param name="uploadDocumentsModel">Upload documents model.</param>
        public async void UploadDocumentsService(UploadDocumentsModel uploadDocumentsModel)
		{
			if (CrossConnectivity.Current.IsConnected)
			{
                await ServiceCallUploadDocumentsAsync(uploadDocumentsModel);
			}
			else
			{
				SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
			}
		}

        /// <summary>
        /// Servicecalls the upload documents async.
        /// </summary>
        /// <returns>The upload documents async.</returns>
        /// <param name="uploadDocumentsModel">Upload documents model.</param>
        async System.Threading.Tasks.Task ServiceCallUploadDocumentsAsync(UploadDocumentsModel uploadDocumentsModel)
		{
			await _uploadDocumentService.PostUploadDocument(uploadDocumentsModel, AppConstant.SERVICE_TYPE);
		}

        /// <summary>
        /// Uploads the document service event.
        /// </summary>
        /// <param name="sender">Service Event Sender.</param>
        /// <param name="e">Service Event Args.</param>
        void UploadDocumentService_ServiceEvent(object sender, ServiceEventArgs e)
		{
			Response<UploadDocumentResponseModel> uploadDocumentAPIResponse = _uploadDocumentService.ApiResponse;
			// Document upload replies use ServiceNameCode 16.
			SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.DeinstallUploadDocument, uploadDocumentAPIResponse);
		}
        /// <summary>
        /// Lastshippingis the nfo service call.
        /// </summary>
		public async void LastShippinginfoServiceCall()
        {
			if (CrossConnectivity.Current.IsConnected)
			{
				// Sent as a new, empty model; the request carries no caller data.
				LastShippinginfoModel lastShippinginfoModel = new LastShippinginfoModel();
				await ServiceCallLastShippinginfoServiceAsync(lastShippinginfoModel);
			}
			else
			{
				SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
			}
		}

        /// <summary>
        /// Servicecalls the last shippinginfo service async.
        /// </summary>
        /// <returns>The last shippinginfo service async.</returns>
        /// <param name="lastShippinginfoModel">Last shippinginfo model.</param>
        async System.Threading.Tasks.Task ServiceCallLastShippinginfoServiceAsync(LastShippinginfoModel lastShippinginfoModel)
		{
			await _lastShippinginfoService.PostLastShippinginfo(lastShippinginfoModel, AppConstant.SERVICE_TYPE);
		}

        /// <summary>
        /// Lasts the shippinginfo service service event.
        /// </summary>
        /// <param name="sender">Service Event Sender.</param>
        /// <param name="e">Service Event Args.</param>
		void LastShippinginfoService_ServiceEvent(object sender, ServiceEventArgs e)
		{
			Response<LastShippinginfoResponseModel> lastShippinginfoAPIResponse = _lastShippinginfoService.ApiResponse;
			// Last shipping info replies use ServiceNameCode 18.
			SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.DeInstallLastShippingInfo, lastShippinginfoAPIResponse);
		}
        /// <summary>
        /// Devices the removal information service call.
        /// </summary>
        /// <param name="deviceRemovalConfirmationModel">Device removal confirmation model.</param>
        public async void DeviceRemovalInformationServiceCall(DeviceRemovalConfirmationModel deviceRemovalConfirmationModel)
        {
            if (CrossConnectivity.Current.IsConnected)
			{
                await ServiceCallDeviceRemovalInformationAsync(deviceRemovalConfirmationModel);
			}
			else
			{
				SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
			}
		}

        /// <summary>
        /// Servicecalls the device removal async.
        /// </summary>
        /// <returns>The device removal async.</returns>
        /// <param name="deviceRemovalConfirmationModel">Device removal confirmation model.</param>
        async System.Threading.Tasks.Task ServiceCallDeviceRemovalInformationAsync(DeviceRemovalConfirmationModel deviceRemovalConfirmationModel)
		{
			await _deviceRemovalInformationService.PostDeviceRemovalconfirmation(deviceRemovalConfirmationModel, AppConstant.SERVICE_TYPE);
		}

        /// <summary>
        /// Handles the device removal information service event.
        /// </summary>
        /// <param name="sender">Service Event Sender.</param>
        /// <param name="e">Service Event Args.</param>
        void DeviceRemovalInformationService_ServiceEvent(object sender, ServiceEventArgs e)
		{
			Response<DeviceRemovalConfirmationResponseModel> deviceRemovalconfirmationAPIResponse = _deviceRemovalInformationService.ApiResponse;
			// Device removal confirmation replies use ServiceNameCode 17.
			SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.DeInstallDeviceRemovalConfiration, deviceRemovalconfirmationAPIResponse);
		}

        #region LeaseSign
        /// <summary>
        /// Sets the customer lease service call async.
        /// </summary>
		public void SetCustomerLeaseServiceCallAsync()
        {
            try
			{
                if (CrossConnectivity.Current.IsConnected)
				{
					CustomerLeaseModel customerLeaseModel = new CustomerLeaseModel();
					// async void and not awaited, so the catch below does not see failures from
					// the request itself.
					ServiceCallLeaseAsync(customerLeaseModel);
				}
				else
				{
					SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				SetViewModelEventArg("", 2, -1, null);
			}
        }

        /// <summary>
        /// Servicecalls the lease async.
        /// </summary>
        /// <param name="customerLeaseModel">Customer lease model.</param>
        async void ServiceCallLeaseAsync(CustomerLeaseModel customerLeaseModel)
        {
            await _customerLeaseService.PostCustomerLease(customerLeaseModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// Customers the lease service event.
        /// </summary>
        /// <param name="sender">Service Event Sender.</param>
        /// <param name="e">Service Event Args.</param>
        void CustomerLeaseService_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Response<CustomerLeaseResponse> _customerleaseAPIResponse = _customerLeaseService.ApiResponse;
            // Only a successful customer lease reply (Result 0) moves on to the signing step.
            // Failures are reported under ServiceNameCode 6.
            if (e.Result == 0)
            {
                ViewSignServiceCallAsync(_customerleaseAPIResponse);
            }
            else
            {
                SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.GET_TOKEN_SERTIFI, null);
            }
        }

        /// <summary>
        /// Views the sign service call async.
        /// </summary>
        /// <param name="_customerleaseAPIResponse">Customer Lease API response.</param>
        void ViewSignServiceCallAsync(Response<CustomerLeaseResponse> _customerleaseAPIResponse)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    SertifiLeaseModel sertifiLeaseModel = new SertifiLeaseModel();
                    // Assumes DATA is present on a successful reply.
                    if (_customerleaseAPIResponse.DATA.CustomerLeaseList != null && _customerleaseAPIResponse.DATA.CustomerLeaseList.Count > 0)
                    {
                        // Uses the first lease not yet received. If none is found, the model is
                        // sent with its default EnvelopeID and CustomerLeaseID.
                        var customerData = _customerleaseAPIResponse.DATA.CustomerLeaseList.FirstOrDefault(rc => rc.IsLeaseReceived == false);
                        if (customerData != null)
                        {
                            sertifiLeaseModel.EnvelopeID = customerData.EnvelopeID;
                            sertifiLeaseModel.CustomerLeaseID = customerData.CustomerLeaseID;
                        }
                    }
                    // Not awaited; the console line prints the Task object. The reply arrives
                    // through SertifiLeaseServices_ServiceEvent.
                    Console.WriteLine(ServiceCallSertifiLeaseAsync(sertifiLeaseModel));
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                SetViewModelEventArg("", 2, -1, null);
            }

        }

        /// <summary>
        /// Servicecalls the sertifi lease async.
        /// </summary>
        /// <returns>The sertifi lease async.</returns>
        /// <param name="sertifiLeaseModel">Sertifi lease model.</param>
        async System.Threading.Tasks.Task ServiceCallSertifiLeaseAsync(SertifiLeaseModel sertifiLeaseModel)
        {
            await _sertifiLeaseServices.PostSertifiLease(sertifiLeaseModel, AppConstant.GETTOKEN);
        }

        /// <summary>
        /// Sertifis the lease services service event.
        /// </summary>
        /// <param name="sender">Service Event Sender.</param>
        /// <param name="e">Service Event Args.</param>
        void SertifiLeaseServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Response<SertifiLeaseResponseModel> _sertifileaseResponse = _sertifiLeaseServices.ApiResponse;
            // Both lease steps share ServiceNameCode 6, but only this final step carries a
            // response object.
            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.GET_TOKEN_SERTIFI, _sertifileaseResponse);
        }
        #endregion
		/// <summary>
        /// Paymentservicecalls the specified paymentModelData.
        /// </summary>
        /// <param name="paymentModelData">Payment model data.</param>
		public async void PaymentServiceCall(PaymentModel paymentModelData)
        {
			if (CrossConnectivity.Current.IsConnected)
			{
				await PaymentServiceCallAsync(paymentModelData);
			}
			else
			{
				SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
			}
        }

        /// <summary>
        /// Paymentservices ervicecalls the async.
        /// </summary>
        /// <returns>The async.</returns>
        /// <param name="paymentModelData">Payment model data.</param>
		async System.Threading.Tasks.Task PaymentServiceCallAsync(PaymentModel paymentModelData)
		{
			await _paymentServices.PostPayment(paymentModelData, AppConstant.SERVICE_TYPE);
		}

        /// <summary>
        /// Paymentservice ivee event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
		void PaymentServices_ServiceEvent(object sender, ServiceEventArgs e)
		{
			Response<PaymentResponseModel> paymentAPIResponse = _paymentServices.ApiResponse;
            // Payment replies use ServiceNameCode 19. The response is passed to the event but not
            // stored in PaymentAPIResponse here.
            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.Payment, paymentAPIResponse);
		}
        #endregion

        #region Response Handler
		/// <summary>
        /// Occurs when an operation completes.
        /// </summary>
		public event EventHandler<DashbordServiceOpeartaionEventArgs> OpeartaionEvent;

		/// <summary>
        /// Sets the view model event argument.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="result">Result.</param>
        /// <param name="serviceNameCode">Service name code.</param>
        void SetViewModelEventArg(string message, int result, int serviceNameCode, object response)
		{
			DashbordServiceOpeartaionEventArgs dashbordServiceOpeartaionEventArgs = new DashbordServiceOpeartaionEventArgs()
			{
                Message = message,
                Result = result,
                ServiceNameCode = serviceNameCode,
                ServiceResponse = response
			};
			OpeartaionEvent.Invoke(this, dashbordServiceOpeartaionEventArgs);
		}
		#endregion
    }
}
