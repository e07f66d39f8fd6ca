/*
 * Resends an email-validation request after checking its input, and reports the outcome on
 * OperationEvent. ResendEmailValidationServiceCall checks connectivity, stores the model and
 * passes it to ValidationResendEmailValidation. The validator's event either reports a validation
 * message with operation value 0 or runs ServiceCallAsync, which posts the stored model. The
 * service's ServiceEvent handler stores ApiResponse in ResendEmailValidationAPIResponse and raises
 * OperationEvent with operation value 1 and the service's result.
 */
using System;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelResendEmailValidation
    {
        //fields
        private ResendEmailValidationModel _resendEmailValidationModel;
        private ResendEmailValidationServices _resendEmailValidationServices;
        private ValidationResendEmailValidation _validationResendEmailValidation;

        //properties
        public Response<ResendEmailValidationResponseModel> ResendEmailValidationAPIResponse;
        //events
        public event EventHandler<OperationEventArgs> OperationEvent;

        //constructor
        public ViewModelResendEmailValidation()
        {
            _validationResendEmailValidation = new ValidationResendEmailValidation();
            // This subscription is what carries the flow from validation on to the post.
            _validationResendEmailValidation.validationEvent += ValidationResendEmailValidation_validationEventAsync;
            _resendEmailValidationServices = new ResendEmailValidationServices();
            _resendEmailValidationServices.ServiceEvent += ResendEmailValidationServices_serviceEvent;
        }
        /// <summary>
        /// ValidationResendEmailValidation_validationEventAsync
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ValidationResendEmailValidation_validationEventAsync(object sender, ValidationEventArgs e)
        {
            // Result 0 from validation is the only path to the post.
            if (e.Result == 0)
            {
                await ServiceCallAsync();
            }
            else
            {
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 0, 1);
            }
        }

        /// <summary>
        /// ServiceCallAsync
        /// </summary>
        /// <returns></returns>
        public async Task ServiceCallAsync()
        {
            // Posts the model stored by ResendEmailValidationServiceCall; if called before that,
            // it passes null. The second argument here is AppConstant.GETTOKEN.
            await _resendEmailValidationServices.PostResendEmailValidation(_resendEmailValidationModel, AppConstant.GETTOKEN);
        }

        /// <summary>
        /// ResendEmailValidationServices_serviceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ResendEmailValidationServices_serviceEvent(object sender, ServiceEventArgs e)
        {
            ResendEmailValidationAPIResponse = _resendEmailValidationServices.ApiResponse;
            // The service's result is forwarded unchanged, with operation value 1 marking a
            // service reply.
            EventInvoke.Instance.SetViewModelEventArg(OperationEvent, e.Message, 1, e.Result);
        }

        /// <summary>
        /// ResendEmailValidationServiceCall
        /// </summary>
        /// <param name="resendEmailValidationModelData"></param>
        public void ResendEmailValidationServiceCall(ResendEmailValidationModel resendEmailValidationModelData)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Stored before validation because ServiceCallAsync reads this field, not the
                // argument.
                _resendEmailValidationModel = resendEmailValidationModelData;
                _validationResendEmailValidation.ResendEmailValidationValidation(resendEmailValidationModelData);
            }
            else
            {
                // Offline is reported with operation value 3 and result 1, and no validation runs.
                EventInvoke.Instance.SetViewModelEventArg(OperationEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }
    }
}
