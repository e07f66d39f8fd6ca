using System;

namespace FenlaNex
{
    /// <summary>
    /// Checks the postal code of a service center search, raising validationEvent with Result 1
    /// on failure or 0 on success.
    /// </summary>
    public class ValidationChangeServiceCenter
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationChangeServiceCenter()
        {
            validationEventArg = new ValidationEventArgs();
        }

        /// <summary>
        /// Return value is always empty; the outcome is only in the raised event. Same postal
        /// code rule as ValidationProfileAddress.
        /// </summary>
        public string CahngeServiceCenterValidation(Fenlanex.ChangeServiceCenterModel changeServiceCenterModel)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(changeServiceCenterModel.PostalCode))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_ZIPCODE, 1);
                return errorMessage;
            }
            if (!Validation.IsZipCodeValid(changeServiceCenterModel.PostalCode))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_VALID_ZIP_CODE, 1);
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
