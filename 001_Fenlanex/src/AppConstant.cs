/*
 * Gathers the app's fixed values in one static class: user-facing messages, date format strings,
 * an email pattern, API credentials read from the environment, relative API paths, and nested
 * enums and string groups for dashboard actions, lockout states and permissions. The class has no
 * methods; every field gets its value from a static initializer, and these run once, in textual
 * order, before a field is first read. Most fields are static readonly, so they can't be
 * reassigned, but they also can't serve where a compile-time constant is required, such as a case
 * label or an attribute argument. One bool and three message strings stay writable and are shared
 * by the whole process.
 */
using System;
namespace FenlaNex
{
    /// <summary>
    /// Being static, it can't be instantiated; its members and nested types are reached through the
    /// class name, e.g. AppConstant.ActionType.ResetLockout.
    /// </summary>
    public static class AppConstant
    {
        /// <summary>
        /// It has no initializer, so it starts false; as a writable static field, it keeps the last
        /// value any caller assigned for the life of the process.
        /// </summary>
        public static bool IsSigneLeaseDeinstall;

        static readonly string year = DateTime.Now.Year.ToString();
        /// <summary>
        /// Built from the cached year, e.g. "© 2030 Fenlanex All Rights Reserved" when the class
        /// loads in 2030.
        /// </summary>
        public static readonly string FENLANEX_ALL_RIGHTS_RESERVED = "© "+year+" Fenlanex All Rights Reserved";
        /// <summary>
        /// A verbatim string, so the backslashes reach the regex engine as written. \A and \Z
        /// anchor the whole input, so any text around the address makes the match fail; \Z also
        /// accepts one trailing newline. The domain part needs at least one dot, so a domain made
        /// of a single label fails. The character classes list no upper-case letters, so an address
        /// with a capital letter matches only when RegexOptions.IgnoreCase is passed.
        /// </summary>
        public static readonly string EMAIL_VALIDATION_REGEX = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z";

        /// <summary>
        /// Quoting '/' makes the slash literal; an unquoted / is the culture's date separator and
        /// would print as a dot or a dash under some cultures. MM, dd and yyyy pad with zeros to
        /// two, two and four digits, so the output is always ten characters.
        /// </summary>
        public static readonly string DATEFORMAT_MMDDYYYY = "MM'/'dd'/'yyyy";
        /// <summary>
        /// Uses the same literal slash and gives seven characters: a two-digit month, then a
        /// four-digit year.
        /// </summary>
        public static readonly string DATEFORMAT_MMYYYY = "MM'/'yyyy";
        /// <summary>
        /// ddd and MMM are the abbreviated day and month names, so unlike the two patterns above,
        /// this text changes with the current culture's language.
        /// </summary>
        public static readonly string DATEFORMAT_DDDMMMDD = "ddd, MMM dd";

        public static readonly string DEFUAULT_SERVICES_MESSAGE = "Something went wrong!";
        public static readonly string INVALID_CUSTOMER = "Invalid Customer";
        public static readonly string INVALID_USER = "Invalid User";

        public static readonly string PLEASE_ENTER_BILLINGZIP_CODE = "Please enter billing zip code.";
        public static readonly string PLEASE_ENTER_SSN_NUMBER = "Please enter ssn number.";

        public static readonly string PLEASE_ENTER_CUSTOMER = "Please enter customer id ";

        public static readonly string PLEASE_ENTER_VALID_CUSTOMER_ID = "Please enter valid customer id.";
        public static readonly string PLEASE_ENTER_VALID_SSN_NUMBER = "Please enter valid SSN number";
        public static readonly string PLEASE_ENTER_VALID_ZIP_CODE = "Please enter valid zip code.";
        public static readonly string PLEASE_SELECT_DATE_OF_BIRTH = "Please select date of birth.";
        public static readonly string PLEASE_SELECT_VALID_DATE = "Please select valid date of birth.";
        public static readonly string PLEASE_SELECT_FIRST_AVAILABLE_DATE = "Please select first available date.";
        public static readonly string PLEASE_SELECT_SECOND_AVAILABLE_DATE = "Please select second available date.";
        public static readonly string MSG_POST_SIGN_UP_SERRVICE = "Customer data is successfully created.";
        public static readonly string MSG_POST_SIGN_IN_SERRVICE = "Customer successfully sign in.";
        public static readonly string MSG_POST_FORGOT_PASSWORD_SERRVICE = "Password reset successful.";
        public static readonly string MSG_POST_CREATE_ACCOUNT_SERRVICE = "Account created successfully.";
        public static readonly string MSG_SERVICE_UNAVAILABLE = "Internal Server Error";
        public static readonly string CUSTOMER_ALREADY_SIGNUP = "Customer already signup.";
        public static readonly string GOOD_CONNECTED_TO_INTERNET = "Good! Connected to Internet.";
        public static readonly string SORRY_NOT_CONNECTED_TO_INTERNET = "Not connected to internet";
        /// <summary>
        /// The seven-day wait exists only in this text; nothing in this class computes or enforces
        /// it.
        /// </summary>
        public static readonly string MSG_DISABLE_PAYMENT = "You will be able to make payments through the app 7 days after your installation is completed";

        /// <summary>
        /// Sent with the user name below as API credentials; changing either must match the server.
        /// Settings: the environment variables FENLANEX_API_PASSWORD and FENLANEX_API_USER_NAME, else
        /// the values below.
        /// </summary>
        public static readonly string API_AUTHENTICATION_PASSWORD = Environment.GetEnvironmentVariable("FENLANEX_API_PASSWORD") ?? "YOUR_API_PASSWORD";
        /// <summary>
        /// Both credentials are read once during type initialization, so setting either variable
        /// later in the running process has no effect. The ?? fallback applies only when
        /// GetEnvironmentVariable returns null, that is, when the variable is not set.
        /// </summary>
        public static readonly string API_AUTHENTICATION_USER_NAME = Environment.GetEnvironmentVariable("FENLANEX_API_USER_NAME") ?? "admin";
        /// <summary>
        /// The standard JSON media type string, as used in Content-Type and Accept headers.
        /// </summary>
        public static readonly string APP_JSON = "application/json";

        /// <summary>
        /// Token calling types passed to every Post method: GETTOKEN (1) before sign-in gets an
        /// app-level access token on a 401, SERVICE_TYPE (2) after sign-in refreshes the user's.
        /// </summary>
        public static readonly int GETTOKEN = 1;
        /// <summary>
        /// These are static readonly rather than const, so neither value can be a switch case
        /// label; compare them with == or an if chain instead.
        /// </summary>
        public static readonly int SERVICE_TYPE = 2;
        //Messages

        public static readonly string EMAIL_OR_PASSWORD_EMPTY_MESSAGE = "Email or Password can not be empty.";
        public static readonly string EMAIL_EMPTY_MESSAGE = "Email can not be empty.";
        public static readonly string PASSWORD_EMPTY_MESSAGE = "Password can not be empty.";
        public static readonly string TEMP_PASSWORD_EMPTY_MESSAGE = "Temp password can not be empty.";
        public static readonly string NEW_PASSWORD_EMPTY_MESSAGE = "New password can not be empty.";
        public static readonly string CONFIRM_PASSWORD_EMPTY_MESSAGE = "Confirm password can not be empty.";
        public static readonly string VALID_EMAIL_MESSAGE = "Please enter a valid email address.";
        /// <summary>
        /// The 8-to-40 bounds live only in this text; any length check has to use the same bounds,
        /// or the message will contradict it.
        /// </summary>
        public static readonly string VALID_PASSWORD_LENGHT_MESSAGE = "Password must be 8 to 40 characters long.";
        public static readonly string VALID_CONFIRM_PASSWORD_LENGHT_MESSAGE = "Please enter valid confirm password.";
        public static readonly string CONFIRM_PASSWORD_DOESNT_MATCH_MESSAGE = "Password does not match the confirm password!";
        public static readonly string PASSWORD_NOT_RESET = "Password not reset.";
        public static readonly string CUSTOMER_NOT_EXIST = "Customer not exist.";

        public static readonly string CUSTOMER_ALREDY_EXIST = "Customer alredy exist.";

        public static readonly string PLEASE_ENTER_ADDRESS = "Please enter address";
        public static readonly string PLEASE_ENTER_CITY = "Please enter city";
        public static readonly string PLEASE_ENTER_STATE = "Please enter state code";
        public static readonly string PLEASE_ENTER_ZIPCODE = "Please enter zip code";
        public static readonly string PLEASE_ENTER_MESSAGE = "Please enter message";
        public static readonly string PLEASE_SELECT_SUBJECT = "Please select subject";
        /// <summary>
        /// The ten-character minimum likewise appears only in the message text.
        /// </summary>
        public static readonly string PLEASE_CONTACT_US_ENTER_MESSAGE = "Please enter atleast 10 characters";
        public static readonly string PLEASE_ENTER_VALID_AMOUNT = "Please enter valid amount";
        public static readonly string PLEASE_SELECT_CORRECT_AMOUNT = "Please select the correct amount to proceed further";
        public static readonly string PLEASE_ENTER_AMOUNT = "Please enter amount";

        public static readonly string PLEASE_SELECT_PAYMENT_AMOUNT_AND_OPTION = "Please select payment amount and option.";
        public static readonly string PLEASE_SELECT_PAYMENT_OPTION = "Please select payment option.";

        public static readonly string PLEASE_SELECT_OPTION_FOR_PAY_WITH_A_DIFFRENT_CARD = "Please select option for pay with a diffrent card.";

        public static readonly string PLEASE_SELECT_OPTION_FOR_PAY_WITH_A_CARD = "Please select option for pay with a card.";

        public static readonly string PAYMENT_WAS_SUCCESSFULLY = "Payment was successful.";
        /// <summary>
        /// These are exact-case words, and string == is ordinal and case-sensitive, so a value of
        /// "original" would not equal LEASE_ORIGNAL.
        /// </summary>
        public static readonly string LEASE_ORIGNAL = "Original";
        public static readonly string LEASE_EXTENSION = "Extension";

        public static readonly string RESET_LOCKOUT_INPROGRESS = "Your lockout reset request is in progress.";
        public static readonly string RESET_LOCKOUT_INPROGRESS_LEGACY = "Your lockout reset has already been requested. The next step is to schedule an appointment with your service center. Your account status will remain in red until the lockout is completed at the service center.";
        public static readonly string CALIBRATION_EXIST = "You have already requested calibration order, please schedule an appointment with your service center.";
 
        /// <summary>
        /// It ends with a space, so it reads as a prefix for a value appended right after it;
        /// PAYMENT_CYCLE and NeedAction.NEEDACTION_COMPLETE_CALIBRATION end the same way.
        /// </summary>
        public static readonly string RESET_LOCKOUT_PLEASE_WAIT = "Please wait for ";

        public static readonly string MSG_PASSWORD_RESET = "Your password reset is successful.";

        public static readonly string INVALID_CUSTOMER_LEASE_ID = "invalid customer lease ID";

        public static readonly string FILE_SUCCESSFULLY_DOWNLOADED = "File successfully downloaded.";

        public static readonly string PAYMENT_DETAILS_HAVE_BEEN_UPDATED = "The payment details have been updated.";

        public static readonly string PAYMENT_HAS_BEEN_CANCELLED = "Payment has been cancelled.";

        /// <summary>
        /// URL_SUCCESS through URL_UPDATED are short fragments, either a word or a page name, not
        /// full addresses.
        /// </summary>
        public static readonly string URL_SUCCESS = "successfully";

        public static readonly string URL_CANCELED = "cancelled";

        public static readonly string URL_DOCUMENT = "home.aspx";

        public static readonly string URL_LOGIN_DOCUMENT = "login.aspx";

        public static readonly string URL_UPDATED = "updated";

        public static readonly string TRANSACTION_HAS_BEEN_CANCELLED = "The transaction has been cancelled.";

        public static readonly string TAKINGYOU_PAYMENT = "We are currently taking you to a secure terminal to process your payment.";

        public static readonly string TAKINGYOU_UPDATE_PAYMENT = "We are currently taking you to a secure terminal to process your request.";

        public static readonly string TAKINGYOU_SIGN_LEASE = "We are currently taking you to a secure terminal to sign your lease.";
        public static readonly string SUCCESS_SIGN_LEASE = "Thank you for signing lease.";

        public static readonly string SUCCESS_PASSWORD_CHANGE = "Password has been changed successfully.";

        public static readonly string SUCCESS_DUI_CHANGE = "DUI contacts has been updated successfully.";

        public static readonly string SUCCESS_ADDRESS_CHANGE = "Address has been updated successfully.";

        public static readonly string PLEASE_ENTER_PHONE_NUMBER = "Please enter phone number";

        public static readonly string PLEASE_ENTER_VALID_PHONE_NUMBER = "Please enter valid phone number";

        public static readonly string PLEASE_ENTER_VALID_ATTORNEY_PHONE_NUMBER = "Please enter valid Attorney phone number";

        public static readonly string PLEASE_ENTER_VALID_SR22INSURANCE_AGENT_PHONE_NUMBER = "Please enter valid SR22InsuranceAgent phone number";

        public static readonly string PLEASE_ENTER_VALID_DUI_ASSESMENT_CENTER_PHONE_NUMBER = "Please enter valid DUIAssessmentCenterPhoneNumber phone number";

        public static readonly string PLEASE_ENTER_VALID_OTHER_PHONE_NUMBER = "Please enter valid Other Phone Number ";

        /// <summary>
        /// This is a regular string, not a verbatim one, so \n is a real line break and the message
        /// shows on two lines wherever the view renders newlines.
        /// </summary>
        public static readonly string SUCCESS_LEASE_EXTENDED = "Your lease has been extended. \n Please sign the new lease.";

        public static readonly string PLEASE_ENTER_VALID_ATTORNEY_EMAIL = "Please enter valid Attorney email ";

        public static readonly string PLEASE_ENTER_VALID_SR22INSURANCE_AGENT_EMAIL = "Please enter valid SR22Insurance Company email ";

        public static readonly string PLEASE_ENTER_VALID_DUI_ASSSESSMENT_CENTER_EMAIL = "Please enter valid DUIAssessmentCentre email ";

        public static readonly string PLEASE_ENTER_VALID_OTER_EMAIL = "Please enter valid other email";

        public static readonly string PAYMENT_CYCLE = "Your payment cycle is ";

        /// <summary>
        /// These are upper-case two-letter codes, so an ordinal comparison with a lower-case code
        /// fails.
        /// </summary>
        public static readonly string STATE_CODE_FL = "FL";

        public static readonly string STATE_CODE_WA = "WA";

        /// <summary>
        /// These are key strings; code that stores a value under one of them and code that reads it
        /// back must both use the same field, since a misspelled literal would silently miss.
        /// </summary>
        public static readonly string JD_CUSTOMER_ID = "customerid";

        public static readonly string JD_CALLED_FROM = "called_from";

        public static readonly string KEY_SIGN_LEASE = "signlease";


        public static readonly string DEINSTALL_SIGNLEASE = "deinstall_signlease";

        /// <summary>
        /// It is phrased as a yes-or-no question, so the text expects a dialog that offers the user
        /// a choice.
        /// </summary>
        public static readonly string MESSAGE_CHANGE_CARD_ALERT = "This will only update your auto-pay card on file. No payment will be made using this option. Would you like to continue?";
    

        public static readonly string EMPTY_ATTORNEY_EMAIL = "Attorney Email should not be empty";

        public static readonly string EMPTY_SR22INSURANCE_AGENT_EMAIL = "SR22 Insurance Agent Email should not be empty";

        public static readonly string EMPTY_DUI_ASSESMENT_CENTER_EMAIL = "DUI Assessment Center Email should not be empty";

        public static readonly string EMPTY_OTHER_EMAIL = "Other Email should not be empty";





        public static readonly string UPDATE_AVAILABLE = "Update Available";

        public static readonly string UPDATE_REQUIRED = "Update Required";

        /// <summary>
        /// It ends with 'url=', so the document address is appended directly as the value of that
        /// query parameter.
        /// </summary>
        public static readonly string GOOGLE_DOCVIEW_URL = "http://docs.google.com/gview?embedded=true&url=";

        /// <summary>
        /// Unlike the API paths below, this value carries its own scheme and host.
        /// </summary>
        public static readonly string LivePersonURL = "https://knowledgedev.example/livepersonchat";

        public static readonly string PLEASE_ENTER_REPAIRCENTER_NAME = "Please enter repair center name.";

        public static readonly string PLEASE_ENTER_REPAIRCENTER_PHONE = "Please enter repair center phone no.";

        public static readonly string PLEASE_ENTER_VALID_REPAIRCENTER_PHONE_NO = "Please enter valid phone no.";

        public static readonly string PLEASE_SELECT_REPAIR_TYPE = "Please select repair type.";

        public static readonly string PLEASE_SELECT_START_DATE = "Please select start date.";
        public static readonly string PLEASE_SELECT_END_DATE = "Please select end date.";
        public static readonly string PLEASE_ENTER_DESCRIPTION = "Please enter description.";
        public static readonly string ACCOUNT_DATA_NOT_FOUND = "Account data not found";

        public static readonly string NO_SERVICE_CENTER_FOUND = "No Service Center found with postal code you searched.";

        public static readonly string YOU_CANNOT_SET_YOUR_SERVICE_CENTER = "You cannot set your service center to a different state. Please contact Fenlanex for this change";

        /// <summary>
        /// These three are static but not readonly, so any code can replace the text at runtime,
        /// and the change is seen everywhere for the rest of the process.
        /// </summary>
        public static string User_Is_Not_Active_Message = "User is not active";
        public static string Dialog_User_Is_Not_Active = "This account is no longer active. Certain features and functionality may not be available to be performed.";
        public static string Dialog_entered_is_out_of_state = "The zip code you have entered is out of state. We will update your records but also recommend that you confirm your ability to complete out-of-state services, such as calibrations and lockouts, with your monitoring authority.";
        //APIS

        public static readonly string LOOKUP_USERSERVICES = "/Signup";

        /// <summary>
        /// Like LOOKUP_USERSERVICES above, each path through DEVICE_REMOVAL_CONFIRMATION starts
        /// with '/' and carries no host. Names and paths don't always agree: this one is /Dashboard
        /// and the sign-up lookup is /Signup, so search by value when tracing a request.
        /// </summary>
        public static readonly string SIGN_IN_SERVICES = "/Dashboard";

        public static readonly string FORGOT_PASSWOD_SERVICES = "/ForgotPassword";

        public static readonly string CREATE_ACCOUNT_SERVICES = "/CreateAccount";

        public static readonly string CUSTOMER_PROFILE_SERVICES = "/Profile";

        public static readonly string UPDATE_CUSTOMER_PROFILE_SERVICES = "/UpdateCustomerAddress";

        public static readonly string RESEND_EMAIL_VALIDATION = "/ResendEmailValidation";

        public static readonly string ACCOUNT_STATEMENT_SERVICES = "/AccountStatement";

        public static readonly string CONTACTUS_SERVICES = "/ContactUs";

        public static readonly string PAYMENT_SERVICES = "/Payment";

        public static readonly string UPDATE_PAYMENT_SERVICES = "/UpdatePayment";

        public static readonly string CUSTOMER_LEASE = "/CustomerLease";

        public static readonly string LEASE_DOCUMENT = "/LeaseDocument";

        public static readonly string SERTIFI_LEASE_URL = "/SertifiLeaseURL";

        public static readonly string RECALINFORMATION = "/RecalInformation";

        public static readonly string RECALORDER = "/RecalOrder";

        /// <summary>
        /// It holds the same path as SERTIFI_LEASE_URL; editing one without the other would send
        /// the two names to different endpoints.
        /// </summary>
        public static readonly string SERTIFI_LEASSE_URL = "/SertifiLeaseURL";

        public static readonly string UPDTAE_DUI_CONTACT_INFORMATION = "/UpdateDUIInformation";

        public static readonly string GET_CUSTOMER_LOCKOUT = "/GetCustomerLockout";
        public static readonly string UPDATE_CUSTOMER_LOCKOUT = "/UpdateCustomerLockout:";
        public static readonly string FCM_PUSH_NOTIFICATION_TOKEN = "/FcmPushNotificationToken";
        public static readonly string NOTIFICATION_SUBSCRIBE = "/NotificationSubscribe";
        public static readonly string NOTIFICATION_STATUS = "/NotificationStatus";

        public static readonly string GET_LOCKOUT_FEE = "/LockoutFee";
        public static readonly string CHANGE_PASSWORD = "/ChangePassword";

        public static readonly string EXTEND_LEASE = "/ExtendLease";

        public static readonly string GET_CALIBRATION_DAYS = "/GetCalibrationDays";
        public static readonly string CREATE_RESET_LOCKOUT_WORK_ORDER = "/CreateResetLockoutWorkorder";

        public static readonly string OAUTH_TOKEN = "/OAuthToken";


        public static readonly string OAUTH_AUTHORIZE = "/OAuth/Authorize";

        public static readonly string USER_MANUAL = "/UserManual";

        public static readonly string APP_VERSION = "/AppVersion";

        public static readonly string GET_CUSTOMER_PREFRENCE = "/GetCustomerPreference";
        public static readonly string NOTIFICATION_LIST = "/NotificationList";

        public static readonly string InfoTile = "/InfoTile";

        public static readonly string REPORT_VEHICALE_MAINTENANCE = "/ReportVehicleMaintenance";

        public static readonly string CHANGE_SERVICE_CENTER = "/GetServiceCenters";
        public static readonly string INSERT_SERVICE_CENTER = "/InsertServiceCenter";
        public static readonly string CALIBRATION_MESSAGE = "/CalibrationMessage";
        public static readonly string GET_CUSTOMER_INFO = "/GetCustomerInfo";

        public static readonly string DEINSTALL = "/DeInstall";
        public static readonly string UPLOAD_DOCUMENTS = "/UploadDocuments";
        public static readonly string LAST_SHIPPING_INFO = "/LastShippingInfo";
        public static readonly string DEVICE_REMOVAL_CONFIRMATION = "/DeviceRemovalConfirmation";

        /// <summary>
        /// Platform names with exact casing, e.g. "iOS" with a lower-case i; comparisons with ==
        /// are case-sensitive.
        /// </summary>
        public static readonly string _android = "Android";
        public static readonly string _iOS = "iOS";

        /// <summary>
        /// The values are set explicitly, so a cast from int gives Legacy only for 812 and Elert
        /// only for 813; any other number casts without error to an unnamed value.
        /// </summary>
        public enum DeviceType
        {
            Legacy = 812,
            Elert = 813

        }


        /// <summary>
        /// Groups status texts under AppConstant.NeedAction; each one is a static readonly string,
        /// not an enum member, so matching works by exact text.
        /// </summary>
        public static class NeedAction
        {
            public static readonly string NEEDACTION_PAYMENT_OVERDUE = "Payment Overdue";
            public static readonly string NEEDACTION_LEASE_NOT_SIGNED = "Lease Not Signed";
            public static readonly string NEEDACTION_RESET_LOCKOUT = "Reset Lockout";
            public static readonly string NEEDACTION_ORDER_CALIBERATION = "Order Calibration";
            public static readonly string NEEDACTION_RESCHEDULE_CALIBRATION = "Reschedule Calibration";
            public static readonly string NEEDACTION_RESET_ORDERED = "Reset Ordered";
            public static readonly string NEEDACTION_RESET_FAILED = "Lockout Reset Failed";
            public static readonly string NEEDACTION_COMPLETE_CALIBRATION = "Complete Calibration by ";
            public static readonly string NEEDACTION_CALIBRATION_PAST_DUE = "Calibration Past Due";
            public static readonly string NEEDACTION_RESET_IN_PROGRESS = "Reset lockout in progress";
            public static readonly string NEEDACTION_LEASE_EXPIRED = "Lease Expired";
            public static readonly string NEEDACTION_SCHEDULE_YOUR_RESET_LOCKOUT = "Schedule your lockout reset";
            public static readonly string NEEDACTION_SCHEDULE_INSTALLATION = "Schedule Installation";
            public static readonly string NEEDACTION_OVERDUE_EQUIPMENT = "Overdue Equipment";



        }

        /// <summary>
        /// Button texts in upper case; as with NeedAction, these are strings, so a mismatch in
        /// spelling or spacing still compiles but never matches.
        /// </summary>
        public static class NeedActionButtons
        {
            public static readonly string PAY = "PAY";
            public static readonly string SIGN = "SIGN";
            public static readonly string ORDER = "ORDER";
            public static readonly string CALL = "CALL";
            public static readonly string SCHEDULE = "SCHEDULE";
            public static readonly string REFRESH = "REFRESH";
            public static readonly string RESET = "RESET";
            public static readonly string CALL_CUSTOMER_SERVICE = "CALL CUSTOMER SERVICE";
            public static readonly string SUPPORT = "SUPPORT";
            public static readonly string EXTEND = "EXTEND";
            public static readonly string REVIEW = "REVIEW";
        }

        /// <summary>
        /// Numbered from 1, so default(ActionType), the value of an unset field, is 0 and has no
        /// name. Casting an int outside 1 to 14 also yields an unnamed value without error, and
        /// Enum.IsDefined tells the two cases apart. Example: (ActionType)3 is ResetLockout, while
        /// (ActionType)15 prints as "15".
        /// </summary>
        public enum ActionType
        {
            PaymentOverDue = 1,
            LeaseNotSigned = 2,
            ResetLockout = 3,
            OrderCalibration = 4,
            RescheduleCalibration = 5,
            ResetInProgress = 6,
            ResetWasSuccesful = 7,
            LockoutResetFailed = 8,
            CompleteCalibration = 9,
            CalibrationPastDue = 10,
            LeaseExpired = 11,
            ResetInProgressForLegacyDevice = 12,
            ScheduleInstallation = 13,
            OverdueEquipment = 14
        }


        /// <summary>
        /// This enum also starts at 1, so an unset WebViewType field is 0 and matches none of the
        /// four members.
        /// </summary>
        public enum WebViewType   // Web View Type
        {
            Payment = 1,
            UpdatePayment = 2,
            Learn = 3,
            ViewSignLease = 4

        }

        /// <summary>
        /// InLockout is 0, so default(ResetLockoutStatus) and any unset field of this type read as
        /// InLockout, not CustomerNotInLockout; code that must tell "not set" from "in lockout"
        /// can't rely on the default.
        /// </summary>
        public enum ResetLockoutStatus
        {
            CustomerNotInLockout = -1,
            InLockout = 0,
            Pending = 1,
            ResetSuccess = 2,
            Cancelled = 3,
            ConnectedToDevice = 4,
           
        }

        /// <summary>
        /// Runtime permission groups the app can ask for; the number doubles as the request code.
        /// </summary>
        public enum Permission
        {
            /// <summary>
            /// The values are implicit, starting at 0 and counting up in declaration order:
            /// CALENDAR is 0, LOCATION is 3 and INTERNET is 8. Inserting a member in the middle
            /// renumbers every member after it, which changes their request codes.
            /// </summary>
            CALENDAR,
            CAMERA,
            CONTACT,
            LOCATION,
            MICROPHONE,
            PHONE,
            SMS,
            STORAGE,
            INTERNET
        }
    }
}
