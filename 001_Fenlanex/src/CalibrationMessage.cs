/*
 * Classifies an account's calibration status as a numeric CalibrationType on
 * calibrationMessageModel, based on how today relates to the account's next calibration date and
 * on a recal information response. The constructor stores the response, loads the account from
 * AccountDB and prepares a resource manager. SetCalibrationMessageRequestModel must then be called
 * to fill the model. It copies device type, state and due date, then hands off to one of three
 * private methods that each set CalibrationType. When the account has no next calibration date,
 * only NextCalibrationMessage is set, from resources, and the model is left unfilled.
 */
namespace Fenlanex
{
    using System;
    using FenlaNex;
    using System.Resources;

	public class CalibrationMessage
    {
        #region Fields
        /// <summary>
        /// Loaded once in the constructor; every branch in this class reads this same instance.
        /// </summary>
        readonly Account _account;

		/// <summary>
        /// Next calibration message.
        /// </summary>
		public string NextCalibrationMessage;

        /// <summary>
        /// May be null; the within-window and passed-date branches then fall back to the lower
        /// type, 3 or 5.
        /// </summary>
        RecalInformationResponseModel _recalInformationResponse;
        #endregion

        #region Constructor
        /// <summary>
        /// Resolves strings from CalibrationMessageResource; here it is used only for the
        /// NullNextCalibration text.
        /// </summary>
        ResourceManager _resourceManager = null;

        /// <summary>
        /// Public result object; its fields stay at their defaults until
        /// SetCalibrationMessageRequestModel runs with a real due date.
        /// </summary>
        public CalibrationMessageModel calibrationMessageModel;

		/// <summary>
        /// Initializes a new instance of the <see cref="T:Fenlanex.CalibrationMessage"/> class.
        /// </summary>
        public CalibrationMessage(RecalInformationResponseModel response)
		{
            calibrationMessageModel = new CalibrationMessageModel();
            _recalInformationResponse = response;
            _resourceManager = new ResourceManager(typeof(CalibrationMessageResource));
			AccountDB objAccountDB = new AccountDB();
			_account = objAccountDB.Account;
		}
		#endregion

		#region Public Methods

		/// <summary>
        /// Sets the calibration message request model.
        /// </summary>
		public void SetCalibrationMessageRequestModel()
        {
            // DateTime.MinValue marks an account with no next calibration date; that case sets
            // only NextCalibrationMessage.
            if (_account.NextCalibrationDate != DateTime.MinValue)
			{
                calibrationMessageModel.DeviceType = _account.DeviceType;
				calibrationMessageModel.StateCode = _account.CustomerState; 
                calibrationMessageModel.NextCalibrationDate = _account.NextCalibrationDate;

                DateTime today = DateTime.Now;
                // Start of the reminder window: the due date minus the account's
                // DaysBeforeNextCal, whatever that value is.
                DateTime NextCalibrationDateBefore10Days = _account.NextCalibrationDate.AddDays(-_account.DaysBeforeNextCal);
                // Compares whole dates, so time of day is ignored. Example: due on the 20th,
                // DaysBeforeNextCal 10, today the 5th gives a window start on the 10th and calDays
                // 5, so the before-window branch runs.
                int calDays = (NextCalibrationDateBefore10Days.Date - today.Date).Days;
                // Uses full timestamps, and TimeSpan.Days truncates toward zero. A due time a few
                // hours in the past therefore yields 0 rather than -1 and still counts as inside
                // the window.
                int nextCalDays = (_account.NextCalibrationDate - today).Days;
                // Example: intervals "30" and "60" give "30 or 60", while "30" and "30" give "30".
                string calibrationInterval = CheckCalibrationDays(_account.FirstCalibration, _account.SecondCalibration);
                // Tested first, so any day before the window start gives type 1 or 2 whatever the
                // recal response says.
                if (calDays > 0)
                {
                    GetMsgForNextCalDateBefore10Days(_account, calibrationInterval);
                }
                else if (nextCalDays <= _account.DaysBeforeNextCal && nextCalDays >= 0)
                {
                    GetMsgForNextCalDateWithine10Days(_account, _recalInformationResponse, calibrationInterval);
                }
                else
                {
                    // Reached once the due date has passed, when nextCalDays is negative.
                    GetMsgForPassedCalDate(_recalInformationResponse, _account, calibrationInterval);
                }
			}
            else
            {
                NextCalibrationMessage = _resourceManager.GetString("NullNextCalibration");
            }
		}

        /// <summary>
        /// Joins two distinct non-empty values as "A or B". Otherwise it returns FirstCalibration
        /// unchanged, which may itself be null or empty.
        /// </summary>
        string CheckCalibrationDays(string FirstCalibration, string SecondCalibration)
        {
            string calibrationInterval;
            if (!string.IsNullOrEmpty(FirstCalibration) && !string.IsNullOrEmpty(SecondCalibration) && FirstCalibration != SecondCalibration)
            {
                calibrationInterval = FirstCalibration + " or " + SecondCalibration;
            }
            else
            {
                calibrationInterval = FirstCalibration;
            }

            return calibrationInterval;
        }
		/// <summary>
        /// Gets the message for next cal date before days.
        /// </summary>
        /// <param name="account">Account.</param>
        void GetMsgForNextCalDateBefore10Days(Account account,string calibrationInterval)
        {
            try
            {
                // Type 1 when the account has no stop-sign alert code, type 2 when it has one.
                if (string.IsNullOrEmpty(account.StopSignAlertsCode))
                {
                    calibrationMessageModel.CalibrationType = 1;
                }
                else
                {
                    calibrationMessageModel.CalibrationType = 2;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Gets the message for next cal date within 10 days.
        /// </summary>
        /// <param name="account">Account.</param>
        /// <param name="recalInformationResponse">Recal information response.</param>
        void GetMsgForNextCalDateWithine10Days(Account account, RecalInformationResponseModel recalInformationResponse,string calibrationInterval)
        {
            // The null test reads the field and the next test reads the parameter; the only caller
            // passes the field, so both are the same reference.
            if (_recalInformationResponse != null)
            {
                // Error codes 0 and 8 both count as an accepted recal response and give type 4.
                // Any other code, or a null response, gives 3.
                if (recalInformationResponse.ErrorCode == 0 || recalInformationResponse.ErrorCode == 8)
                {
                    calibrationMessageModel.CalibrationType = 4;
                    return;
                }
            }
            calibrationMessageModel.CalibrationType = 3;
        }

        /// <summary>
        /// Gets the message for passed cal date.
        /// </summary>
        /// <param name="recalInformationResponse">Recal information response.</param>
        /// <param name="account">Account.</param>
        void GetMsgForPassedCalDate(RecalInformationResponseModel recalInformationResponse, Account account,string calibrationInterval)
        {
            try
            {
                if (recalInformationResponse != null)
                {
                    // Same rule as inside the window: code 0 or 8 gives type 6, anything else or a
                    // null response gives 5.
                    if (recalInformationResponse.ErrorCode == 0 || recalInformationResponse.ErrorCode == 8)
                    {
                        calibrationMessageModel.CalibrationType = 6;
                        return;
                    }
                }
                calibrationMessageModel.CalibrationType = 5;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
    }
}
