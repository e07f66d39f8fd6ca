/*
 * Validates a new-account model and, when validation passes, posts it through
 * CreateAccountServices, reporting outcomes through OpeartaionEvent. Control goes from
 * CreateAccountServicecall to the validator, back through validationEvent, then to the service,
 * and finally to CreateAccountServices_serviceEvent, which copies ApiResponse before forwarding
 * the message.
 */
using System;
using Plugin.Connectivity;

namespace FenlaNex
{
    public class CreateAccountViewModel
    {
        readonly ValidationCreateAccount _validationCreateAccount;
        CreateAccountModel _createAccountModel;
        readonly CreateAccountServices _createAccountServices;
        public Response<CreateAccountResponseModel> CreateAccountAPIResponse { get; set; }
        public event EventHandler<OperationEventArgs> OpeartaionEvent;

        public CreateAccountViewModel()
        {
            _validationCreateAccount = new ValidationCreateAccount();
            _validationCreateAccount.validationEvent += ValidationCreateAccount_validationEventAsync;
            _createAccountServices = new CreateAccountServices();
            _createAccountServices.ServiceEvent += CreateAccountServices_serviceEvent;
        }

        public void CreateAccountServicecall(CreateAccountModel createAccountModelData)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                // Stored before validation starts because the validation handler posts this field,
                // not the argument.
                _createAccountModel = createAccountModelData;
                _validationCreateAccount.CreateAccountValidation(_createAccountModel);

            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        async void ValidationCreateAccount_validationEventAsync(object sender, ValidationEventArgs e)
        {
            if (e.Result == 0)
            {
                // Posts with AppConstant.GETTOKEN as the token calling type, whereas the
                // change-password flow passes AppConstant.SERVICE_TYPE.
                await _createAccountServices.PostCreateAccount(_createAccountModel, AppConstant.GETTOKEN);
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 0, 1);
            }
        }

        /// <summary>
        /// Reads ApiResponse before forwarding, so subscribers reacting to the event find
        /// CreateAccountAPIResponse already set.
        /// </summary>
        void CreateAccountServices_serviceEvent(object sender, ServiceEventArgs e)
        {
            CreateAccountAPIResponse = _createAccountServices.ApiResponse;
            EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
        }
    }
}
