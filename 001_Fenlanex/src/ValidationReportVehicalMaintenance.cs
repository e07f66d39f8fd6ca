/*
 * Checks a vehicle maintenance report form in a fixed order and reports the first failing field
 * through validationEvent with Result 1 and a message, or Result 0 with an empty message once
 * every check passes. VehicalMaintenanceValidation returns alertMessageString on every path, but
 * that string stays empty, so callers must read the outcome from the event. One
 * ValidationEventArgs object is created in the constructor and reused, with SetValidationEventArg
 * overwriting its Message and Result before each raise.
 */
using System;
using System.Linq;


using FenlaNex;
using Fenlanex;

namespace Fenlanex
{
    public class ValidationReportVehicalMaintenance
    {
        readonly  FenlaNex.ValidationEventArgs validationEventArg;

        public event EventHandler<FenlaNex.ValidationEventArgs> validationEvent;

        public ValidationReportVehicalMaintenance()
        {
            validationEventArg = new ValidationEventArgs();
        }

        public String VehicalMaintenanceValidation(ReportVehicleMaintenanceModel reportVehicleMaintenanceModel)
        {
            String alertMessageString = string.Empty;
           
                // Name, phone and description are trimmed first, so whitespace-only input counts
                // as empty; a null value throws, and nothing here catches it.
                if (string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairCenterName.Trim()))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_REPAIRCENTER_NAME, 1);
                    return alertMessageString;
                }
                else if (string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairCenterPhone.Trim()))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_REPAIRCENTER_PHONE, 1);
                    return alertMessageString;
                }
                else if (!string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairCenterPhone) && reportVehicleMaintenanceModel.RepairCenterPhone.Length != 14)
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_VALID_REPAIRCENTER_PHONE_NO, 1);
                    return alertMessageString;
                }
                else if (!string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairCenterPhone) && HasSpecialChar(reportVehicleMaintenanceModel.RepairCenterPhone))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_VALID_REPAIRCENTER_PHONE_NO, 1);
                    return alertMessageString;
                }

                else if (string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairStartDate))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_SELECT_START_DATE, 1);
                    return alertMessageString;
                }
                else if (string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairEndDate))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_SELECT_END_DATE, 1);
                    return alertMessageString;
                }
                else if (string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairType))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_SELECT_REPAIR_TYPE, 1);
                    return alertMessageString;
                }
                else if (string.IsNullOrEmpty(reportVehicleMaintenanceModel.RepairDescription.Trim()))
                {
                    SetValidationEventArg(FenlaNex.AppConstant.PLEASE_ENTER_DESCRIPTION, 1);
                    return alertMessageString;
                }
                else
                {
                    SetValidationEventArg(string.Empty, 0);
                }
            
            return alertMessageString;
        }
        /// <summary>
        /// Returns true on the first listed character found in input; digits, spaces, parentheses
        /// and hyphens are not in the list, so a formatted phone passes.
        /// </summary>
        public bool HasSpecialChar(string input)
        {
            // Verbatim string, so the leading backslash is a literal character to match.
            string specialChar = @"\|!#$%&/=?»«@£§€{}.*;'<>_,";
            foreach (var item in specialChar)
            {
                if (input.Contains(item)) return true;
            }

            return false;
        }

        /// <summary>
        /// Invokes validationEvent directly, so a handler must be subscribed before
        /// VehicalMaintenanceValidation is called.
        /// </summary>
        private void SetValidationEventArg(string message, int result)
        {
            validationEventArg.Message = message;
            validationEventArg.Result = result;
            validationEvent(this, validationEventArg);
        }

    }
}
