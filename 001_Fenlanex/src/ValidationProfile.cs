/*
 * Reports a profile validation through validationEvent. Validation ignores the model, always
 * raises result 1 with the customer-id message, and returns an empty string.
 */
using System;

namespace FenlaNex
{
    public class ValidationProfile
    {
        private readonly ValidationEventArgs validationEventArg;
        public event EventHandler<ValidationEventArgs> validationEvent;
        public ValidationProfile()
        {
            validationEventArg = new ValidationEventArgs();
        }
        public string Validation(ProfileModel profileModel)
        {
            string errorMessage = string.Empty;
            try
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_VALID_CUSTOMER_ID, 1);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return errorMessage;
        }
        private void SetValidationEventArg(string message, int result)
        {
            validationEventArg.Message = message;
            validationEventArg.Result = result;
            validationEvent(this, validationEventArg);
        }
    }
}
