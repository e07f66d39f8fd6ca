using System;

namespace FenlaNex
{
    /// <summary>
    /// Checks a contact-us message, raising validationEvent with Result 1 on the first failure or
    /// 0 on success.
    /// </summary>
    public class ValidationContactUs
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationContactUs()
        {
            validationEventArg = new ValidationEventArgs();
        }

        /// <summary>
        /// Return value is always empty; the outcome is only in the raised event. The subject must
        /// be chosen (not the "Select Subject" prompt of ViewModelContactUs.GetSubjectList), and the
        /// message must have at least 10 characters.
        /// </summary>
        public string ValidationContactUS(ContactUsModel contactUsModel)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(contactUsModel.Subject) || contactUsModel.Subject == "Select Subject")
            {
                SetValidationEventArg(AppConstant.PLEASE_SELECT_SUBJECT, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(contactUsModel.Message))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_MESSAGE, 1);
                return errorMessage;
            }
            if (contactUsModel.Message.Length < 10)
            {
                SetValidationEventArg(AppConstant.PLEASE_CONTACT_US_ENTER_MESSAGE, 1);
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
