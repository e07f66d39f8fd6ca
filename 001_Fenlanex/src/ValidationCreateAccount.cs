/*
 * Validates new-account input and reports the outcome only by raising validationEvent, exactly
 * once per call. Each failing check raises and then returns at once, so a listener gets only the
 * first broken rule's message.
 */
using System;

namespace FenlaNex
{
    /// <summary>
    /// Checks account creation input, raising validationEvent with Result 1 on the first failure
    /// or 0 on success.
    /// </summary>
    public class ValidationCreateAccount
    {
        /// <summary>
        /// One args instance is reused for every raise, so a handler that keeps it will see its
        /// Message and Result overwritten by the next validation.
        /// </summary>
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationCreateAccount()
        {
            validationEventArg = new ValidationEventArgs();
        }

        /// <summary>
        /// Return value is always empty; the outcome is only in the raised event. Checked in
        /// order: e-mail, password, confirm password.
        /// </summary>
        public string CreateAccountValidation(CreateAccountModel createAccountModel)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(createAccountModel.EmailAddress))
            {
                SetValidationEventArg(AppConstant.EMAIL_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            if (!Validation.IsEmailValid(createAccountModel.EmailAddress))
            {
                SetValidationEventArg(AppConstant.VALID_EMAIL_MESSAGE, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(createAccountModel.Password))
            {
                SetValidationEventArg(AppConstant.PASSWORD_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            // A 7-character password such as "abc1234" stops here with the length message, before
            // the confirm field is looked at.
            if (!Validation.IsPasswordLengthValid(createAccountModel.Password))
            {
                SetValidationEventArg(AppConstant.VALID_PASSWORD_LENGHT_MESSAGE, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(createAccountModel.ConfirmPassword))
            {
                SetValidationEventArg(AppConstant.CONFIRM_PASSWORD_EMPTY_MESSAGE, 1);
                return errorMessage;
            }
            // The string comparison is ordinal and case-sensitive, so "Secret123" and "secret123"
            // do not match.
            if (createAccountModel.Password != createAccountModel.ConfirmPassword)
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
            // The event is raised without a null check, so a handler must be subscribed before
            // validation runs.
            validationEvent(this, validationEventArg);
        }
    }
}
