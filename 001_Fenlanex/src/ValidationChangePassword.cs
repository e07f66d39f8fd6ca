using System;

namespace FenlaNex
{
    /// <summary>
    /// Checks a password change, raising validationEvent with Result 1 on the first failure or 0
    /// on success.
    /// </summary>
    public class ValidationChangePassword
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationChangePassword()
        {
            validationEventArg = new ValidationEventArgs();
        }

        /// <summary>
        /// Return value is always empty; the outcome is only in the raised event. Checked in
        /// order: new password, then confirm password.
        /// </summary>
        public string ResetPasswordValidation(ChangePasswordModel changePasswordModel)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(changePasswordModel.NewPassword))
            {
                SetValidationEventArg(AppConstant.NEW_PASSWORD_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            if (!Validation.IsPasswordLengthValid(changePasswordModel.NewPassword))
            {
                SetValidationEventArg(AppConstant.VALID_PASSWORD_LENGHT_MESSAGE, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(changePasswordModel.ConfirmPassword))
            {
                SetValidationEventArg(AppConstant.CONFIRM_PASSWORD_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            if (changePasswordModel.NewPassword != changePasswordModel.ConfirmPassword)
            {
                SetValidationEventArg(AppConstant.CONFIRM_PASSWORD_DOESNT_MATCH_MESSAGE, 1);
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
