using System;

namespace FenlaNex
{
    /// <summary>
    /// Checks the DUI contacts, raising validationEvent with Result 1 on the first failure or 0 on
    /// success.
    /// </summary>
    public class ValidationDuiContact
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationDuiContact()
        {
            validationEventArg = new ValidationEventArgs();
        }

        /// <summary>
        /// Return value is always empty; the outcome is only in the raised event. Every field is
        /// optional; a phone number given must have 14 characters, "(555) 555-5555", and an
        /// e-mail given must be valid. Checked in order: attorney, SR22 insurance agent, DUI
        /// assessment center, other; phone before e-mail.
        /// </summary>
        public string DUIContactValidation(UpdateDuiContactModel updateDuiContactModel)
        {
            string errorMessage = string.Empty;
            string message =
                CheckContact(updateDuiContactModel.AttorneyPhoneNumber, AppConstant.PLEASE_ENTER_VALID_ATTORNEY_PHONE_NUMBER,
                    updateDuiContactModel.AttorneyEmailAddress, AppConstant.PLEASE_ENTER_VALID_ATTORNEY_EMAIL)
                ?? CheckContact(updateDuiContactModel.SR22InsuranceAgentPhoneNumber, AppConstant.PLEASE_ENTER_VALID_SR22INSURANCE_AGENT_PHONE_NUMBER,
                    updateDuiContactModel.SR22InsuranceAgentEmailAddress, AppConstant.PLEASE_ENTER_VALID_SR22INSURANCE_AGENT_EMAIL)
                ?? CheckContact(updateDuiContactModel.DUIAssessmentCenterPhoneNumber, AppConstant.PLEASE_ENTER_VALID_DUI_ASSESMENT_CENTER_PHONE_NUMBER,
                    updateDuiContactModel.DUIAssessmentCenterEmailAddress, AppConstant.PLEASE_ENTER_VALID_DUI_ASSSESSMENT_CENTER_EMAIL)
                ?? CheckContact(updateDuiContactModel.OtherPhoneNumber, AppConstant.PLEASE_ENTER_VALID_OTHER_PHONE_NUMBER,
                    updateDuiContactModel.OtherEmailAddress, AppConstant.PLEASE_ENTER_VALID_OTER_EMAIL);
            if (message != null)
            {
                SetValidationEventArg(message, 1);
                return errorMessage;
            }
            SetValidationEventArg(string.Empty, 0);
            return errorMessage;
        }

        /// <summary>
        /// The message for one contact's first bad field, or null when both are fine.
        /// </summary>
        private string CheckContact(string phoneNumber, string phoneMessage, string email, string emailMessage)
        {
            if (!string.IsNullOrEmpty(phoneNumber) && phoneNumber.Length != 14)
            {
                return phoneMessage;
            }
            if (!string.IsNullOrEmpty(email) && !Validation.IsEmailValid(email))
            {
                return emailMessage;
            }
            return null;
        }

        private void SetValidationEventArg(string message, int result)
        {
            validationEventArg.Message = message;
            validationEventArg.Result = result;
            validationEvent(this, validationEventArg);
        }
    }
}
