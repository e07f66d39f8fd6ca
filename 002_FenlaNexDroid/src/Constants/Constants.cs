namespace FenlaNex.Droid
{
    /// <summary>
    /// Keys and codes shared by the app's screens: shared-preference keys, intent and bundle
    /// argument keys, and the numbers the library uses for services, dashboard actions and device
    /// types. The key strings only have to be the same on the writing and the reading side.
    /// </summary>
    public static class Constants
    {
        //Preference keys

        public const string PrefEmail = "PrefEmail";
        public const string PrefPassword = "PrefPassword";
        public const string PrefDeviceID = "PrefDeviceID";
        /// <summary>
        /// Stored as an int.
        /// </summary>
        public const string PrefCustomerID = "PrefCustomerID";
        public const string PrefUserId = "PrefUserId";
        public const string PrefIsRemember = "PrefIsRemember";
        /// <summary>
        /// Read with a default of true, so a fresh install counts as logged out.
        /// </summary>
        public const string PrefIsLogout = "PrefIsLogout";
        public const string PrefIsTutorialShown = "PrefIsTutorialShown";
        public const string PrefIsTokenSynced = "PrefIsTokenSynced";
        public const string PrefFCMToken = "PrefFCMToken";
        /// <summary>
        /// Stored as an int.
        /// </summary>
        public const string PrefNotificationCount = "PrefNotificationCount";
        public const string PrefIsNotificationSubscribed = "PrefIsNotificationSubscribed";
        public const string PrefProfileName = "PrefProfileName";
        public const string PrefIsFingerRegistered = "PrefIsFingerRegistered";
        public const string PrefFingerBindedId = "PrefFingerBindedId";
        public const string PrefFingerBindedPassword = "PrefFingerBindedPassword";
        public const string IsFromDeInstall = "IsFromDeInstall";
        public const string FLAG_IS_CLOSE_COLD_WEATHER = "FLAG_IS_CLOSE_COLD_WEATHER";

        //Bundle and intent keys

        public const string PrefUrl = "PrefUrl";
        public const string PrefUserManual = "PrefUserManual";
        public const string ARG_IS_FROM_MENU = "ARG_IS_FROM_MENU";
        public const string ARG_MESSAGE = "ARG_MESSAGE";
        public const string ARG_SUB_MESSAGE = "ARG_SUB_MESSAGE";
        public const string ARG_REMOVAL_DATE = "ARG_REMOVAL_DATE";
        public const string ARG_CALIBRATION_DAYS = "ARG_CALIBRATION_DAYS";
        public const string ARG_IS_REVIEW = "ARG_IS_REVIEW";
        public const string ARG_CALIBRATION_DATE = "ARG_CALIBRATION_DATE";
        public const string ARG_IS_PAST_DUE = "ARG_IS_PAST_DUE";
        public const string ARG_CALIBRATION_AMOUNT = "ARG_CALIBRATION_AMOUNT";
        public const string ARG_CLEAR_ACTION_MESSAGE = "ARG_CLEAR_ACTION_MESSAGE";
        public const string ARG_SCHEDULE_CALIBRATION_MESSAGE = "ARG_SCHEDULE_CALIBRATION_MESSAGE";
        public const string ARG_COLD_WEATHER_TITLE = "ARG_COLD_WEATHER_TITLE";
        public const string ARG_COLD_WEATHER_TEXT = "ARG_COLD_WEATHER_TEXT";
        public const string ARG_COLD_WEATHER_IMAGE_URL = "ARG_COLD_WEATHER_IMAGE_URL";
        public const string ARG_UPDATE_ADDRESS_MESSAGE = "ARG_UPDATE_ADDRESS_MESSAGE";
        public const string ISLOCKOUT = "ISLOCKOUT";
        public const string LOCKOUT_STATUS = "LOCKOUT_STATUS";
        public const string NOTIFICATION_COUNT = "NOTIFICATION_COUNT";

        /// <summary>
        /// Service codes the dashboard view model reports in ServiceNameCode; the numbers are the
        /// library's APIConstant positions.
        /// </summary>
        public enum WebServices
        {
            DashboardLogin = (int)APIConstant.Login,
            DashboardInfoTiles = (int)APIConstant.INFO_TILES,
            DashboardRecallInformation = (int)APIConstant.RECAL_INFORMATION,
            DashboardRecalRequestOrder = (int)APIConstant.RECAL_ORDER,
            SertifiLease = (int)APIConstant.GET_TOKEN_SERTIFI,
            CustomerLockout = (int)APIConstant.CUSTOMER_LOCKOUT,
            DashboardLockoutFee = (int)APIConstant.LOCKOUT_FEE,
            DashboardResetLockoutWorkorder = (int)APIConstant.RESET_LOCKOUT_WORKORDER,
            DashboardLease = (int)APIConstant.CUSTOMER_LEASE,
            GetCalibrationDaysExpireMessage = (int)APIConstant.CALIBRATION_MESSAGE,
            DashboardFCMService = (int)APIConstant.FcmNotificationToken
        }

        /// <summary>
        /// DashboardActionModel.Id values as the dashboard view model sets them. SupportCall is the
        /// failed lockout reset card and CallSupport the overdue equipment card.
        /// </summary>
        public enum ActionName
        {
            Pay = 1,
            SignLease = 2,
            ResetLockout = 3,
            CalibrationNeeded = 4,
            ReviewCalibration = 5,
            Refresh = 6,
            SupportCall = 8,
            Schedule = 9,
            CalibrationOrderCloseToLockout = 10,
            ExtendLease = 11,
            RequestLockoutResetPastDue = 12,
            ScheduleInstallation = 13,
            CallSupport = 14
        }

        /// <summary>
        /// Server-side device type codes, the same as AppConstant.DeviceType.
        /// </summary>
        public enum DeviceType
        {
            Legacy = 812,
            Elert = 813
        }

        /// <summary>
        /// Results of ViewModelDashboard.CheckLegacyLockoutFlow; 0 means neither.
        /// </summary>
        public enum LegacyLockoutFlow
        {
            Scheduled = 1,
            InProcess = 2
        }

        /// <summary>
        /// Account.ResetLockoutEligibilityStatus codes. Any other value, including 0, is treated as
        /// neither and shows the restriction message.
        /// </summary>
        public enum LockoutEligibilityStatus
        {
            Eligible = 1,
            Ineligible = 2
        }

        /// <summary>
        /// GetLockoutDetailsResponse.LockoutStatus value of a finished reset, as in
        /// AppConstant.ResetLockoutStatus.ResetSuccess.
        /// </summary>
        public enum ResetLockoutStatus
        {
            Success = 2
        }
    }
}
