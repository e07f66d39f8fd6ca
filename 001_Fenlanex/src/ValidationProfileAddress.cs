/*
 * Checks an address update in a fixed order: address line, city, state, then postal code. It
 * raises validationEvent once, for the first failure with result 1, or with result 0 and an empty
 * message when all checks pass. The returned string is always empty, so callers read the outcome
 * from the event args.
 */
using System;

namespace FenlaNex
{
    public class ValidationProfileAddress
    {
        private readonly ValidationEventArgs validationEventArg;

        public event EventHandler<ValidationEventArgs> validationEvent;

        public ValidationProfileAddress()
        {
            validationEventArg = new ValidationEventArgs();
        }

		/// <summary>
		/// A null model throws on the first property read.
		/// </summary>
		public string ProfileAddressValidation(UpdateProfileAddressModel updateProfileAddressData)
        {
            string errorMessage = string.Empty;
            if (string.IsNullOrEmpty(updateProfileAddressData.AddressLine1))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_ADDRESS, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(updateProfileAddressData.City))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_CITY, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(updateProfileAddressData.StateCd))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_STATE, 1);
                return errorMessage;
            }
            if (string.IsNullOrEmpty(updateProfileAddressData.PostalCode))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_ZIPCODE, 1);
                return errorMessage;
            }
            // Only length is checked here, so "12345-6789" fails, while "1234a" passes on to the
            // digit check below.
            if (!(string.IsNullOrEmpty(updateProfileAddressData.PostalCode)) && (updateProfileAddressData.PostalCode.Length != 5))
            {
                SetValidationEventArg(AppConstant.PLEASE_ENTER_VALID_ZIP_CODE, 1);
                return errorMessage;
            }
            // The five characters must be digits and not all zero, so "12a45", "-1234" and "00000"
            // are rejected.
            if (!Validation.IsZipCodeValid(updateProfileAddressData.PostalCode))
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
            // There is no null check and ProfileAddressValidation has no catch, so with no handler
            // attached the exception reaches the caller.
            validationEvent(this, validationEventArg);
        }
    }
}
