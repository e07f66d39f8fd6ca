/*
 * Signs a user in through a two-stage chain and reports the outcome on OpeartaionEvent.
 * SingInServiceCall checks connectivity, stores the login data and validates it. Valid input goes
 * to the token manager, whose OperationEvent with result 0 triggers a dashboard post carrying the
 * stored device ID. The dashboard reply fills SignInAPIResponse, the first account's CustomerID,
 * the UserID, and the email and password-change flags before the final event is raised. Exceptions
 * caught along the way are only written to the console and raise no event.
 */
using System;

namespace FenlaNex
{
    public class SignInViewModel
    {
        //fields
        private LoginModel _loginModel;
        private Fenlanex.TokenManagerService _tokenManagerService;
        private DashboardServices _dashboardServices;
        private ValidateSignIn _validateSign;

        //Public properties
        public Response<DashboardResponseModel> SignInAPIResponse { get; set; }
        //Public Fields
        public int CustomerID;
        /// <summary>
        /// Set together with CustomerID only when the dashboard reply contains at least one
        /// account; otherwise both keep their earlier values.
        /// </summary>
        public string UserID;
        /// <summary>
        /// Both flags are reset and refilled from each dashboard reply that carries account data,
        /// so read them after OpeartaionEvent reports result 0.
        /// </summary>
        public bool IsEmailValidated = false;
        public bool IsPasswordChangeRequired = false;

        //Event
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        /// <summary>
        /// Constructor
        /// </summary>
        public SignInViewModel()
        {
            //Call Method
            InitializationClass();
        }

        /// <summary>
        /// Initialization of class and events.
        /// </summary>
        private void InitializationClass()
        {
            //Initialization
            _validateSign = new ValidateSignIn();
            _tokenManagerService = new Fenlanex.TokenManagerService();
            // The token manager's OperationEvent is the hand-off to the dashboard stage handled in
            // TokenManagerService_OperationEvent.
            _tokenManagerService.OperationEvent += TokenManagerService_OperationEvent;

            //Initialization
            _dashboardServices = new DashboardServices();
            _dashboardServices.ServiceEvent += DashboardServices_ServiceEvent;
        }

        /// <summary>
        /// Sign in service call
        /// </summary>
        /// <param name="loginData">loginData</param>
        public void SingInServiceCall(LoginModel loginData)
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // Stored before validation because DashboardServiceCall later reads DeviceID
                    // from this field, after the token stage has finished.
                    _loginModel = loginData;

                    // Failed validation is reported with operation value 0 and the validator's
                    // Message, and no token request is made.
                    if (_validateSign.Validate(loginData))
                    {
                        _tokenManagerService.TokenServiceCall(_loginModel.UserName, _loginModel.Password);
                    }
                    else
                    {
                        EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, _validateSign.Message, 0, 1);
                    }
                }
                else
                {
                    EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// TokenManagerService_OperationEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TokenManagerService_OperationEvent(object sender, OperationEventArgs e)
        {
            try
            {
                // Only result 0 continues to the dashboard call; any other result is reported with
                // operation value 1 and result 1, using the token manager's message.
                if (e.Result == 0)
                {
                    // This async void call is not awaited, so the handler returns while the
                    // dashboard post is still running.
                    DashboardServiceCall();
                }
                else
                {
                    EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, 1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Dashboard Service Call 
        /// </summary>
        public async void DashboardServiceCall()
        {
            // Precondition: _loginModel must already be set by SingInServiceCall, otherwise
            // reading DeviceID below throws.
            DashboardModel dashboardModel = new DashboardModel();
            dashboardModel.DeviceID = _loginModel.DeviceID;
            await _dashboardServices.PostDashboard(dashboardModel, AppConstant.SERVICE_TYPE);
        }


        /// <summary>
        /// DashboardServices_ServiceEvent
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DashboardServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Stored first because IsAccountDataAvailable and SetSignInResponse both read this
            // property rather than the event arguments.
            SignInAPIResponse = _dashboardServices.ApiResponse;

            // Without at least one account, sign-in is reported as a failure even if the service
            // returned success. A failed call keeps the service's own message.
            if (IsAccountDataAvailable())
            {
                // Called for the two flags it sets.
                SetSignInResponse();
                // The service's own result is forwarded here, so a reply that has accounts but a
                // nonzero result still reports failure.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
            }
            else
            {
                // For example, result 1 with message "Timeout" sends "Timeout". Result 1 with an
                // empty message, or result 0 with no accounts, sends
                // AppConstant.ACCOUNT_DATA_NOT_FOUND.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Result != 0 && !string.IsNullOrEmpty(e.Message) ? e.Message : AppConstant.ACCOUNT_DATA_NOT_FOUND, 1, 1);
            }
        }

        /// <summary>
        /// Is Account Data Available
        /// </summary>
        /// <returns></returns>
        private bool IsAccountDataAvailable()
        {
            bool isAccountData = false;
            try
            {
                // If SignInAPIResponse itself is null this line throws, and the catch returns
                // false.
                var sigInApiResponseData = SignInAPIResponse.DATA;
                if (sigInApiResponseData != null && sigInApiResponseData.AuthenticateUserResponse != null && sigInApiResponseData.AuthenticateUserResponse.Accounts != null && sigInApiResponseData.AuthenticateUserResponse.Accounts.Count > 0)
                {
                    // Only the first account supplies CustomerID; any further accounts are ignored
                    // here.
                    CustomerID = sigInApiResponseData.AuthenticateUserResponse.Accounts[0].CustomerID;
                    UserID = sigInApiResponseData.AuthenticateUserResponse.UserID;
                    isAccountData = true;
                }
                return isAccountData;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return isAccountData;
            }
        }

        /// <summary>
        /// SetSignInResponse
        /// </summary>
        /// <returns></returns>
        private string SetSignInResponse()
        {
            string displayMessage = string.Empty;
            // Reset first, so a reused instance does not keep an earlier sign-in's values.
            IsEmailValidated = false;
            IsPasswordChangeRequired = false;
            try
            {
                // A null AuthenticateUserResponse throws inside this block, and the catch then
                // leaves both flags false.
                if (SignInAPIResponse.DATA != null)
                {
                    if (SignInAPIResponse.DATA.AuthenticateUserResponse.IsEmailValidated == true)
                    {
                        IsEmailValidated = true;
                    }
                    if (SignInAPIResponse.DATA.AuthenticateUserResponse.IsPasswordChangeRequired == true)
                    {
                        IsPasswordChangeRequired = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return displayMessage;
        }

        /// <summary>
        /// CheckValidEmail
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public string CheckValidEmail(string email)
        {
            // Null, empty and whitespace-only input all get the empty-email message before the
            // format is checked. Null is returned only for an address that passes
            // Validation.IsEmailValid.
            if (string.IsNullOrWhiteSpace(email))
            {
                return AppConstant.EMAIL_EMPTY_MESSAGE;
            }
            if (!Validation.IsEmailValid(email))
            {
                return AppConstant.VALID_EMAIL_MESSAGE;
            }
            return null;
        }
    }
}
