using System;

namespace FenlaNex
{
    /// <summary>
    /// Checks the forgot-password e-mail, raising validationEvent with Result 1 on the first
    /// failure or 0 on success.
    /// </summary>
    public class ValidationForgotPassword
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationForgotPassword()
        {
            validationEventArg = new ValidationEventArgs();
        }

        /// <summary>
        /// Return value is always empty; the outcome is only in the raised event.
        /// </summary>
        public string ForgotPasswordValiation(ForgotPasswordModel forgotPasswordModel)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(forgotPasswordModel.EmailAddress))
            {
                SetValidationEventArg(AppConstant.EMAIL_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            if (!Validation.IsEmailValid(forgotPasswordModel.EmailAddress))
            {
                SetValidationEventArg(AppConstant.VALID_EMAIL_MESSAGE, 1);
                return errorMessage;
            }
            SetValidationEventArg(string.Empty, 0);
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
