using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    /// <summary>
    /// Validates the sign-up input and posts it only when validation passes; both stages report
    /// through OpeartaionEvent (operation 0 validation, 1 service, 3 no connection).
    /// </summary>
    public class SignUpViewModel
    {
        //fields
        private readonly ValidationSignUp _validationSignUp;
        private SignUpModel _signUpModel;
        private readonly SignUpServices _signUpServices;

        //properties
        public Response<SignUpResponseModel> SignUpAPIResponse { get; set; }

        //Event
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        public SignUpViewModel()
        {
            _validationSignUp = new ValidationSignUp();
            _validationSignUp.validationEvent += ValidationSignUp_validationEventAsync;
            _signUpServices = new SignUpServices();
            _signUpServices.ServiceEvent += SignUpServices_ServiceEvent;
        }

        /// <summary>
        /// Checks the connection, then validates; the validation handler posts the model.
        /// </summary>
        /// <param name="signUpModelData">Sign up model data.</param>
        public void SingUpServiceCall(SignUpModel signUpModelData)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Stored before validation because the validation handler posts this field.
                _signUpModel = signUpModelData;
                _validationSignUp.Validation(_signUpModel);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        private async void ValidationSignUp_validationEventAsync(object sender, ValidationEventArgs e)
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
            // Sign-up comes before sign-in, so the app-level token type is passed.
            await _signUpServices.PostSignUp(_signUpModel, AppConstant.GETTOKEN);
        }

        private void SignUpServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            SignUpAPIResponse = _signUpServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
