/*
 * Runs a password-reset request in three event-linked steps: a connectivity check, then
 * ValidationForgotPassword checks the submitted model and raises validationEvent, then a zero
 * result starts the post through ForgotPasswordServices, whose ServiceEvent brings the response
 * back. The submitted model is kept in _forgotPasswordModel between validation and the post. The
 * outcome reaches subscribers of OpeartaionEvent through EventInvoke, and failed validation or a
 * missing connection is reported the same way.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace FenlaNex
{
    public class ForgotPasswordViewModel
    {

        private readonly ValidationForgotPassword _validationForgotPassword;
        /// <summary>
        /// Holds the last submitted model so the validation callback can post it without receiving
        /// it as an argument.
        /// </summary>
        private ForgotPasswordModel _forgotPasswordModel;
        private readonly ForgotPasswordServices _forgotPasswordServices;

        public Response<ForgotPasswordResponseModel> ForgotPassWordAPIResponse { get; set; }
        public bool IsSuccess;

        public event EventHandler<OperationEventArgs> OpeartaionEvent;
        public ForgotPasswordViewModel()
        {
            _validationForgotPassword = new ValidationForgotPassword();
            _validationForgotPassword.validationEvent += ValidationForgotPassword_validationEventAsync;

            _forgotPasswordServices = new ForgotPasswordServices();
            _forgotPasswordServices.ServiceEvent += ForgotPasswordServices_serviceEvent;

        }
        

        public void ForgotPasswordServiceCall(ForgotPasswordModel forgotPasswordData)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                _forgotPasswordModel = forgotPasswordData;
                // Validation reports back through validationEvent, not through a return value.
                _validationForgotPassword.ForgotPasswordValiation(_forgotPasswordModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }
        private void ValidationForgotPassword_validationEventAsync(object sender, ValidationEventArgs e)
        {
            if (e.Result == 0)
            {
               // Starts the post without awaiting it; Console.WriteLine receives the Task object,
               // and the outcome arrives later through ForgotPasswordServices_serviceEvent.
               Console.WriteLine(ServiceCallAsync());
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 0, 1);
            }
        }

        public async Task ServiceCallAsync()
        {
            await _forgotPasswordServices.PostForgotPassword(_forgotPasswordModel, AppConstant.GETTOKEN);
        }

        private void ForgotPasswordServices_serviceEvent(object sender, ServiceEventArgs e)
        {
            // Stored before the success check and before the event is raised, so
            // ForgotPasswordSuccess and the event's subscribers both read this response.
            ForgotPassWordAPIResponse = _forgotPasswordServices.ApiResponse;

            ForgotPasswordSuccess(e.Result);

            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }

        private void ForgotPasswordSuccess(int Success)
        {
            // On a non-zero result IsSuccess keeps whatever value it had before.
            if (Success == 0)
            {
                IsSuccess = ForgotPassWordAPIResponse.DATA.IsSuccess == true ? true : false;

            }
        }
    }
}
