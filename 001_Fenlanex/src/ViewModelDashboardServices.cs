/*
 * Funnels a set of service requests and their responses through one event. Public methods check
 * connectivity, build or take a request model, and start a post without awaiting it; each service
 * later raises ServiceEvent, and its handler forwards the service's ApiResponse through
 * SetViewModelEventArg with an APIConstant code. Some requests depend on earlier ones: the
 * customer lease response feeds the Sertifi request and the info-tile duration, and the recall
 * information response feeds the recall order, so those two responses are cached in fields.
 * Offline gives result 1 and caught exceptions give result 2, both with code -1.
 */
using System;
using System.Linq;
using Fenlanex;

namespace FenlaNex
{
	public class ViewModelDashboardServices
	{

        /// <summary>
        /// Sign-in is delegated to another view model, whose OpeartaionEvent is relayed through
        /// this class's event.
        /// </summary>
        private readonly SignInViewModel _viewModelSignIn;

        private readonly CustomerLeaseService _customerLeaseService;

        private readonly RecalInformationServices _recalInformationServices;

        private readonly RecalOrderServices _recalOrderServices;

        private readonly SertifiLeaseServices _sertifiLeaseServices;

        private readonly CalibrationMessageService _calibrationMessageService;

        #region ResponseModel 
        /// <summary>
        /// Set by CustomerLeaseService_ServiceEvent and read by ViewSignServiceCallAsync and
        /// GetDays; it stays null until a customer lease request has completed.
        /// </summary>
        Response<CustomerLeaseResponse> _customerleaseAPIResponse;
        Response<CustomerResetLockoutResponseModel> _customerLockoutAPIResponse;
        /// <summary>
        /// Set by RecalInformationServices_ServiceEvent; RecalOrderServiceCallAsync builds its
        /// request from it.
        /// </summary>
        Response<RecalInformationResponseModel> _recalInformationAPIResponse;
        CustomerLockoutServices _customerLockoutServices;

        LockoutFeeService _lockoutFeeService;

        ResetLockoutWorkorderService _resetLockoutWorkorderService;

        InfoTilesServices _infoTilesServices;


        #endregion

        /// <summary>
        /// The single channel for every outcome of every request; subscribers tell the requests
        /// apart by ServiceNameCode.
        /// </summary>
        public event EventHandler<DashbordServiceOpeartaionEventArgs> OpeartaionEvent;

        /// <summary>
        /// Each service is created and subscribed once here, so its handler stays attached for the
        /// life of this object and a later response always reaches this class.
        /// </summary>
        public ViewModelDashboardServices()
        {
            _viewModelSignIn = new SignInViewModel();

            _viewModelSignIn.OpeartaionEvent += ViewModelSignIn_OpeartaionEvent;

            _customerLeaseService = new CustomerLeaseService();

            _customerLeaseService.ServiceEvent += CustomerLeaseService_ServiceEvent;

            _recalInformationServices = new RecalInformationServices();

            _recalInformationServices.ServiceEvent += RecalInformationServices_ServiceEvent;

            _recalOrderServices = new RecalOrderServices();

            _recalOrderServices.ServiceEvent += RecalOrderServices_ServiceEvent;

              _sertifiLeaseServices = new SertifiLeaseServices ();

            _sertifiLeaseServices.ServiceEvent += SertifiLeaseServices_ServiceEvent ;

            _customerLockoutServices = new CustomerLockoutServices();
            _customerLockoutServices.ServiceEvent += CustomerLockoutServices_ServiceEvent;

            _lockoutFeeService = new LockoutFeeService();
            _lockoutFeeService.ServiceEvent += LockoutFeeService_ServiceEvent;

            _resetLockoutWorkorderService = new ResetLockoutWorkorderService();
            _resetLockoutWorkorderService.ServiceEvent += ResetLockoutWorkorderService_ServiceEvent;

            _infoTilesServices = new InfoTilesServices();
            _infoTilesServices.ServiceEvent += InfoTilesServices_ServiceEvent;

            _calibrationMessageService = new CalibrationMessageService();
            _calibrationMessageService.ServiceEvent += CalibrationMessageService_ServiceEvent;

        }

        #region Sign In ViewModel

        public void CallDashboardAsync(LoginModel loginModel)
        {
            try
            { 
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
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
            catch (Exception e) 
            {
                // The exception message only goes to the console; the event carries an empty
                // string.
                Console.WriteLine(e.Message);
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        private void ViewModelSignIn_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            var signInAPIResponse = _viewModelSignIn.SignInAPIResponse;
            // Passes the sign-in result code through unchanged and tags it with APIConstant.Login,
            // attaching the sign-in view model's stored response.
            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.Login, signInAPIResponse);
        }

        #endregion

        #region Customer Lease Service

        public void SetCustomerLeaseServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // An empty model is posted; no request fields are set here.
                    CustomerLeaseModel customerLeaseModel = new CustomerLeaseModel();
                    ServiceCallLeaseAsync(customerLeaseModel);
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        /// <summary>
        /// Declared async void, so the caller cannot await it; the result only arrives through
        /// CustomerLeaseService_ServiceEvent.
        /// </summary>
        private async void ServiceCallLeaseAsync(CustomerLeaseModel customerLeaseModel)
        {
            await _customerLeaseService.PostCustomerLease(customerLeaseModel, AppConstant.SERVICE_TYPE);
        }

        private void CustomerLeaseService_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Kept in a field rather than a local because ViewSignServiceCallAsync and GetDays
            // read it later.
            _customerleaseAPIResponse = _customerLeaseService.ApiResponse; 
            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.CUSTOMER_LEASE, _customerleaseAPIResponse);
        }

        #endregion

         #region RecallInformation Service

        public void RecallInformationServicCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // The odometer reading is sent as 0 from here.
                    RecalInformationModel recalInformationModel = new RecalInformationModel
                    {
                          CurrentOdometerReading = 0
                    };
                     // Starts the post without awaiting it; Console.WriteLine receives the Task
                     // object, and the outcome arrives through
                     // RecalInformationServices_ServiceEvent.
                     Console.WriteLine(ServiceCallRecallInformationAsync(recalInformationModel));
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
             catch(Exception e)
            {
                Console.WriteLine(e.Message);
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        private async System.Threading.Tasks.Task ServiceCallRecallInformationAsync(RecalInformationModel recalInformationModel)
        {
            await _recalInformationServices.PostRecalInformation(recalInformationModel, AppConstant.SERVICE_TYPE);
        }

        private void RecalInformationServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
               // Cached so that RecalOrderServiceCallAsync can build the order from it.
               _recalInformationAPIResponse = _recalInformationServices.ApiResponse; 
              
              SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.RECAL_INFORMATION, _recalInformationAPIResponse);
        }

        #endregion

        #region Recall Order Service

         /// <summary>
         /// Needs RecallInformationServicCallAsync to have completed first: with no recall
         /// information cached, reading DATA throws and the catch reports result 2.
         /// </summary>
         public void RecalOrderServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                      RecalInformationResponseModel recalInformationResponse = _recalInformationAPIResponse.DATA;
                       // A cached response without DATA is also reported as result 2 with code -1,
                       // and nothing is posted.
                       if(recalInformationResponse != null)
                        {
                             RecalOrderModel recalOrderModel = new RecalOrderModel
                                           {
                                             CurrentOdometerReading = 0
                                           };
                              // Fills the order with the default shipping details from the recall
                              // information before it is posted.
                              RecallOderRequestBody(recalOrderModel, recalInformationResponse);
                               Console.WriteLine(ServiceCallReOrderAsync(recalOrderModel)); 
                         }
                         else
                         {
                             SetViewModelEventArg("", 2, -1, null);
                         }
                 }
                 else
                 {
                     SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                 }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        private void RecallOderRequestBody(RecalOrderModel recalOrder, RecalInformationResponseModel recalInformationResponseModel)
        {
              // The check is on the cached response while the values come from the DATA argument;
              // the only caller passes that same response's DATA.
              if(_recalInformationAPIResponse != null)
              {
                  recalOrder.ShipToName = recalInformationResponseModel.DefaultShipToName;
                  // Expedited-shipping availability becomes the order's expedited flag, and
                  // whether the address may change becomes IsShippingAddressChanged.
                  recalOrder.IsExpeditedShipping = recalInformationResponseModel.IsExpeditedShippingAvailable;
                  recalOrder.IsShippingAddressChanged = recalInformationResponseModel.CanChangeShippingAddress;
                  recalOrder.ShipToAddress1 = recalInformationResponseModel.DefaultShipToAddress1;
                  recalOrder.ShipToAddress2 = recalInformationResponseModel.DefaultShipToAddress2;
                  recalOrder.ShipToCity = recalInformationResponseModel.DefaultShipToCity;
                  recalOrder.ShipToState = recalInformationResponseModel.DefaultShipToState;
                  recalOrder.ShipToZip = recalInformationResponseModel.DefaultShipToZip;
             }

        }

        private async System.Threading.Tasks.Task ServiceCallReOrderAsync(RecalOrderModel recalOrderModel)
        {
            await _recalOrderServices.PostRecalOrder(recalOrderModel, AppConstant.SERVICE_TYPE);
        }

        /// <summary>
        /// The order response is not cached; it only travels in the event.
        /// </summary>
        private void RecalOrderServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
             Response<RecalOrderResponseModel> recalOrderAPIResponse = _recalOrderServices.ApiResponse;
              
              SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.RECAL_ORDER, recalOrderAPIResponse);
        }

        #endregion

        #region Sertifi Service
         /// <summary>
         /// Needs a cached customer lease response; without one, reading DATA throws and the catch
         /// reports result 2.
         /// </summary>
         public void ViewSignServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    SertifiLeaseModel sertifiLeaseModel = new SertifiLeaseModel();
                    if (_customerleaseAPIResponse.DATA.CustomerLeaseList != null && _customerleaseAPIResponse.DATA.CustomerLeaseList.Count > 0)
                    {
                        // The first lease with IsLeaseReceived false supplies the envelope and
                        // lease IDs.
                        var lease = _customerleaseAPIResponse.DATA.CustomerLeaseList.FirstOrDefault(rc => rc.IsLeaseReceived == false);
                        if (lease !=null)
                        {
                            sertifiLeaseModel.EnvelopeID = lease.EnvelopeID;
                            sertifiLeaseModel.CustomerLeaseID = lease.CustomerLeaseID;
                        }
                    }
                    // Posted even when the list is null, empty or holds no such lease; the IDs
                    // then keep their defaults.
                    Console.WriteLine(ServiceCallSertifiLeaseAsync(sertifiLeaseModel));

                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        private async System.Threading.Tasks.Task ServiceCallSertifiLeaseAsync(SertifiLeaseModel sertifiLeaseModel)
        {
            // Posted with AppConstant.GETTOKEN, unlike the other dashboard requests, which use
            // SERVICE_TYPE.
            await _sertifiLeaseServices.PostSertifiLease(sertifiLeaseModel, AppConstant.GETTOKEN);
        }
        private void SertifiLeaseServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Response<SertifiLeaseResponseModel> sertifiGetTokenResponse = _sertifiLeaseServices.ApiResponse;

            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.GET_TOKEN_SERTIFI, sertifiGetTokenResponse);
        }

        #endregion
         #region Customer Lockout
        public void LockoutServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // CalledFrom is fixed at 1 for every lockout request built here.
                    CustomerLockoutModel customerLockoutModel = new CustomerLockoutModel
                    {
                        CalledFrom = 1 // hardcoded since this will be only called from Dashboard
                    };
                   Console.WriteLine(ServiceCallCustomerLockoutAsync(customerLockoutModel));
                      
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }

            }
            catch (Exception)
            {
                // Unlike the lease and recall paths, the exception message is not written to the
                // console before reporting result 2.
                SetViewModelEventArg("", 2, -1, null);
            }

        }
         private async System.Threading.Tasks.Task ServiceCallCustomerLockoutAsync(CustomerLockoutModel customerLockoutModel)
        {
            await _customerLockoutServices.PostCustomerLockout(customerLockoutModel, AppConstant.SERVICE_TYPE);
        }

        private void CustomerLockoutServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Response<CustomerResetLockoutResponseModel> customerLockoutAPIResponse = _customerLockoutServices.ApiResponse;

            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.CUSTOMER_LOCKOUT, customerLockoutAPIResponse);
        }

        #endregion
         #region LockoutFee

         public void LockoutFeeServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // Uses the same fixed CalledFrom value of 1 as the lockout request.
                    LockoutFeeModel lockoutFeeModel = new LockoutFeeModel
                    {
                        CalledFrom = 1 // hardcoded since this will be only called from Dashboard
                    };
                     Console.WriteLine(ServiceCallLockoutFeeAsync(lockoutFeeModel));
                }
                else
                {
                  SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
             catch(Exception)
            {
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        private async System.Threading.Tasks.Task ServiceCallLockoutFeeAsync(LockoutFeeModel lockoutFeeModel)
        {
            await _lockoutFeeService.PostLockoutFee(lockoutFeeModel, AppConstant.SERVICE_TYPE);
        }

        private void LockoutFeeService_ServiceEvent(object sender, ServiceEventArgs e)
        {
             Response<LockoutFeeResponseModel> lockoutFeeAPIResponse = _lockoutFeeService.ApiResponse;

            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.LOCKOUT_FEE, lockoutFeeAPIResponse);
        }

        #endregion

        #region Reset Lockout Workorder

        public void ResetLockoutWorkorderServiceCallAsync()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // An empty model is posted; no request fields are set here.
                    ResetLockoutWorkorderModel resetLockoutWorkorderModel = new ResetLockoutWorkorderModel();
                    Console.WriteLine(ServiceResetLockoutWorkorderAsync(resetLockoutWorkorderModel));
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
            catch(Exception)
            {
                SetViewModelEventArg("", 2, -1, null);
            }
        }

           private async System.Threading.Tasks.Task ServiceResetLockoutWorkorderAsync(ResetLockoutWorkorderModel resetLockoutWorkorderModel)
        {
            await _resetLockoutWorkorderService.PostResetLockoutWorkorder(resetLockoutWorkorderModel, AppConstant.SERVICE_TYPE);
        }

        private void ResetLockoutWorkorderService_ServiceEvent(object sender, ServiceEventArgs e)
        {
             Response<ResetLockoutWorkorderResponseModel> resetLockoutWorkorderAPIResponse = _resetLockoutWorkorderService.ApiResponse;

            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.RESET_LOCKOUT_WORKORDER, resetLockoutWorkorderAPIResponse);
        }

        #endregion
        
        #region Info Tiles Service


        /// <summary>
        /// Returns the whole days since the relevant lease began, or -1 when it cannot tell. A
        /// lease whose description equals LEASE_ORIGNAL wins; otherwise the received
        /// LEASE_EXTENSION lease with the latest begin date is used.
        /// </summary>
        private int GetDays()
        {
            var days = -1;
            try
            {
                // Throws when no lease response is cached; the catch then leaves days at -1.
                var CustomerLeaseList = _customerleaseAPIResponse.DATA.CustomerLeaseList;
                if (CustomerLeaseList != null && CustomerLeaseList.Count > 0)
                {

                    // The original lease takes precedence even if an extension began later.
                    var lease = CustomerLeaseList.FirstOrDefault(rc => rc.LeaseDescription == AppConstant.LEASE_ORIGNAL);
                    if (lease != null)
                    {
                        var startDate = lease.LeaseBeginDate;
                        // TimeSpan.Days truncates, so a lease that began 10 days and 20 hours ago
                        // gives 10.
                        days = (DateTime.Now - startDate).Days;
                    }
                    else
                    {
                        // Sorting by begin date, newest first, before FirstOrDefault picks the
                        // most recent received extension.
                        var extensionLease = CustomerLeaseList.OrderByDescending(x => x.LeaseBeginDate).FirstOrDefault(rc => rc.IsLeaseReceived == true && rc.LeaseDescription == AppConstant.LEASE_EXTENSION);
                        if (extensionLease != null)
                        {
                            var startDate = extensionLease.LeaseBeginDate;
                            days = (DateTime.Now - startDate).Days;
                        }
                    }
                }
            }catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return days;
        }


        public void InfoTilesServiceCallAsync()
        {
            try
            {

                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    InfoTileModel infoTileModel = new InfoTileModel
                    {
                        Duration = GetDays()
                    };
                    Console.WriteLine(ServiceInfoTilesrAsync(infoTileModel));
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);
                }
            }
            catch (Exception)
            {
                SetViewModelEventArg("", 2, -1, null);
            }
        }

        private async System.Threading.Tasks.Task ServiceInfoTilesrAsync(InfoTileModel infoTileModel)
        {
            await _infoTilesServices.PostInfoTiles(infoTileModel, AppConstant.SERVICE_TYPE);
        }

        private void InfoTilesServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Response<InfoTileResponseModel> infoTileAPIResponse = _infoTilesServices.ApiResponse;

            SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.INFO_TILES, infoTileAPIResponse);

        }
         #endregion
        #region CalibrationMessage Service
        /// <summary>
        /// The request model comes from the caller, while the other requests here build their own.
        /// </summary>
        public void CalibrationMessageServiceCall(CalibrationMessageModel calibrationMessageModel)
        {
            try
            {
                if(Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // Starts the post without awaiting it; the outcome arrives through
                    // CalibrationMessageService_ServiceEvent.
                    Console.WriteLine(ServiceCalibrationMessageAsync(calibrationMessageModel));
                }
                else
                {
                    SetViewModelEventArg(AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 1, -1, null);    
                }
            }
            catch(Exception)
            {
                SetViewModelEventArg("", 2, -1, null);
            }
        }


        private async System.Threading.Tasks.Task ServiceCalibrationMessageAsync(CalibrationMessageModel calibrationMessageModel)
        {
            await _calibrationMessageService.PostCalibrationMessage(calibrationMessageModel, AppConstant.SERVICE_TYPE);
        }

        private void CalibrationMessageService_ServiceEvent(object sender, ServiceEventArgs e)
        {
             Response<CalibrationMessageResponseModel> calibrationMessageAPIResponse = _calibrationMessageService.ApiResponse;

           SetViewModelEventArg(e.Message, e.Result, (int)APIConstant.CALIBRATION_MESSAGE, calibrationMessageAPIResponse); 
        }

        #endregion

        /// <summary>
        /// ServiceResponse is typed object, so it carries whichever Response&lt;T&gt; the caller
        /// passed, or null for offline and error results.
        /// </summary>
        private void SetViewModelEventArg(string message, int result, int serviceNameCode, object dashboardResponse)
        {
            var operationEvent = new DashbordServiceOpeartaionEventArgs
            {
                Message = message,
                Result = result,
                ServiceNameCode = serviceNameCode,
                ServiceResponse = dashboardResponse
            };

            // Subscribers run synchronously on the thread that raised the service event or called
            // the public method.
            OpeartaionEvent(this, operationEvent);
        }
    }
}
