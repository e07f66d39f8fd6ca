/*
 * Checks a device removal confirmation form and reports the outcome through validationEvent
 * instead of a return value. DeviceRemovalValidation tests the fields in a fixed order and raises
 * the event at most once, with Result 1 and a message for the first failure or Result 0 and an
 * empty message when everything passes. A single ValidationEventArgs object is created in the
 * constructor and reused on every call, so a handler that keeps it sees its fields overwritten by
 * the next validation.
 */
using System;

namespace Fenlanex
{
    public class ValidationDeviceRemoval
    {
        readonly FenlaNex.ValidationEventArgs validationEventArg;

        public event EventHandler<FenlaNex.ValidationEventArgs> validationEvent;

        public ValidationDeviceRemoval()
        {
            validationEventArg = new FenlaNex.ValidationEventArgs();
        }

        /// <summary>
        /// Both dates are checked before contact details; IsPhone is tested before IsEmail, so when
        /// both flags are true only the phone rules run.
        /// </summary>
        public void DeviceRemovalValidation(DeviceRemovalConfirmationModel deviceRemovalConfirmationModel, bool IsPhone, bool IsEmail)
        {
            try
            {
                if (string.IsNullOrEmpty(deviceRemovalConfirmationModel.FirstAvailableDate))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_SELECT_FIRST_AVAILABLE_DATE, 1);
                    return;
                }
                else if (string.IsNullOrEmpty(deviceRemovalConfirmationModel.SecondAvailableDate))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_SELECT_SECOND_AVAILABLE_DATE, 1);
                    return;
                }
                else if (IsPhone)
                {
                    if (string.IsNullOrEmpty(deviceRemovalConfirmationModel.ContactCustomer))
                    {
                        SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_PHONE_NUMBER, 1);
                        return;
                    }
                    else if (!string.IsNullOrEmpty(deviceRemovalConfirmationModel.ContactCustomer) && deviceRemovalConfirmationModel.ContactCustomer.Length != 14)
                    {
                        SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_VALID_PHONE_NUMBER, 1);
                        return;
                    }
                    else
                    {
                        SetValidationEventArg(string.Empty, 0);
                    }
                }
                else if (IsEmail)
                {
                    if (string.IsNullOrEmpty(deviceRemovalConfirmationModel.ContactCustomer))
                    {
                        SetValidationEventArg(FenlaNex.AppConstant.EMAIL_EMPTY_MESSAGE, 1);
                        return;
                    }
                    else if (!string.IsNullOrEmpty(deviceRemovalConfirmationModel.ContactCustomer) && !FenlaNex.Validation.IsEmailValid(deviceRemovalConfirmationModel.ContactCustomer))
                    {
                        SetValidationEventArg(FenlaNex.AppConstant.VALID_EMAIL_MESSAGE, 1);
                        return;
                    }
                    else
                    {
                        SetValidationEventArg(string.Empty, 0);
                    }
                }
                else
                {
                    // Reached when neither flag is set; this message is a literal rather than an
                    // AppConstant value.
                    SetValidationEventArg("Please select contact type", 1);
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Overwrites the shared args object and invokes validationEvent directly, so a handler
        /// must be subscribed before validating.
        /// </summary>
        private void SetValidationEventArg(string message, int result)
        {
            validationEventArg.Message = message;
            validationEventArg.Result = result;
            validationEvent(this, validationEventArg);
        }
    }
}
