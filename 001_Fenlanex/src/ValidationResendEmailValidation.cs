/*
 * Checks an email address and password in the same order, and with the same rule helpers and
 * messages, as ValidateSignIn, but reports through validationEvent. Each call raises it once:
 * result 1 with the first failing message, or result 0 with an empty one. The returned string is
 * always empty.
 */
using System;

namespace FenlaNex
{
    public class ValidationResendEmailValidation
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationResendEmailValidation()
        {
            validationEventArg = new ValidationEventArgs();
        }

        public string ResendEmailValidationValidation(ResendEmailValidationModel resendEmailValidationModel)
        {
            string errorMessage = string.Empty;

            if (string.IsNullOrEmpty(resendEmailValidationModel.EmailAddress))
            {
                SetValidationEventArg(AppConstant.EMAIL_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            // Format is checked only after emptiness, so an empty address always gets the
            // empty-email message.
            if (!Validation.IsEmailValid(resendEmailValidationModel.EmailAddress))
            {
                SetValidationEventArg(AppConstant.VALID_EMAIL_MESSAGE, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(resendEmailValidationModel.Password))
            {
                SetValidationEventArg(AppConstant.PASSWORD_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            if (!Validation.IsPasswordLengthValid(resendEmailValidationModel.Password))
            {
                SetValidationEventArg(AppConstant.VALID_PASSWORD_LENGHT_MESSAGE, 1);
                return errorMessage;
            }
            SetValidationEventArg(string.Empty, 0);
            return errorMessage;
        }

        private void SetValidationEventArg(string message, int result)
        {
            validationEventArg.Message = message;
            validationEventArg.Result = result;
            // A handler must be attached first; a null event throws here and nothing in this class
            // catches it.
            validationEvent(this, validationEventArg);
        }
    }
}
