/*
 * Holds the fixed text used as analytics names: screen names, hamburger menu entries, modal names,
 * user property keys, parameter keys, event names, event categories and event actions, grouped
 * first by kind and then by app area in nested static classes. Every field is a public static
 * readonly string set once during type initialization, and callers reach a value through its
 * nested path, such as AnalyticsConst.Event.Login.FormSubmit. The few private methods only return
 * a literal to initialize one field each. Several values end in a separator such as "_", " > " or
 * " - ", so they read as the start of a name rather than a whole one.
 */
using System;

namespace FenlaNex
{
    /// <summary>
    /// Static container only: it cannot be instantiated, and its nested classes exist to give each
    /// string a path that shows its kind and area.
    /// </summary>
    public static class AnalyticsConst
    {

        /// <summary>
        /// Display-style screen names in title case with spaces, unlike the snake_case keys in
        /// Event, UserProperty and Param.
        /// </summary>
        public static class ScreenName
        {
            /// <summary>
            /// These are static readonly fields, not const, so their values are fixed at run time
            /// during type initialization and cannot appear in switch case labels or attribute
            /// arguments.
            /// </summary>
            public static readonly String SignUp = "Sign Up";
            public static readonly String CreateAccount = "Create Account";
            public static readonly String LogIn = "Log In";
            /// <summary>
            /// Set by calling GetForgotPasswordString during type initialization; the result is the
            /// same as assigning the literal directly and never changes afterwards.
            /// </summary>
            public static readonly String ForgotPassword = GetForgotPasswordString();
            public static readonly String CustomerID = "Customer ID";

            /// <summary>
            /// The welcome screen plus steps 1 to 9 give ten tutorial screen names, matching the
            /// nine numbered steps in Event.Tutorial and Action.Tutorial.
            /// </summary>
            public static readonly String TutorialWelcome = "Tutorial - Welcome";
            public static readonly String TutorialScreen1 = "Tutorial - Step 1";
            public static readonly String TutorialScreen2 = "Tutorial - Step 2";
            public static readonly String TutorialScreen3 = "Tutorial - Step 3";
            public static readonly String TutorialScreen4 = "Tutorial - Step 4";
            public static readonly String TutorialScreen5 = "Tutorial - Step 5";
            public static readonly String TutorialScreen6 = "Tutorial - Step 6";
            public static readonly String TutorialScreen7 = "Tutorial - Step 7";
            public static readonly String TutorialScreen8 = "Tutorial - Step 8";
            public static readonly String TutorialScreen9 = "Tutorial - Step 9";

            /// <summary>
            /// Both payment screens share the "Pay - " lead, while Category.Payment is the bare
            /// "Pay".
            /// </summary>
            public static readonly String PayMakePayment = "Pay - Make Payment";
            public static readonly String PayAccountActivity = "Pay - Account Activity";

            /// <summary>
            /// Same text as HamburgerMenuName.Home and Category.Home; the nested class path, not
            /// the string, is what tells them apart in code.
            /// </summary>
            public static readonly String Home = "Home";
            public static readonly String Profile = "Profile";
            /// <summary>
            /// Screen name is "Contact", whereas the menu entry and category both use "Contact Us".
            /// </summary>
            public static readonly String ContactUs = "Contact";
            public static readonly String Settings = "Settings";
            public static readonly String Privacy = "Privacy";
            public static readonly String Notifications = "Notifications";
            public static readonly String ServiceCenter = "Service Center";
            /// <summary>
            /// Field name starts lower case, and its value differs from
            /// HamburgerMenuName.LeaseAgreement in letter case, so a case-sensitive comparison
            /// treats them as different strings.
            /// </summary>
            public static readonly String leaseAgreement = "lease Agreement";
            public static readonly String SignLease = "Lease - Sign";
            public static readonly String ViewLease = "Lease - View";
            public static readonly String Learn = "Learn";
            /// <summary>
            /// Same text as Action.ExtendLease.ExtentLease.
            /// </summary>
            public static readonly String ExtentLease = "Extend Lease";
            public static readonly String DeviceRemoval = "Device Removal";
            public static readonly String UserManual = "User Manual";
            public static readonly String ReportMaintanance = "Report Maintenance";


            /// <summary>
            /// Returns a fixed literal; it is called once, when the ScreenName class is
            /// initialized.
            /// </summary>
            private static string GetForgotPasswordString()
            {
                return "Forgot Password";
            }
        }

        /// <summary>
        /// Labels for the hamburger menu entries, kept apart from ScreenName even where the text is
        /// the same.
        /// </summary>
        public static class HamburgerMenuName
        {
            public static readonly String Home = "Home";
            public static readonly String Profile = "Profile";
            public static readonly String Pay = "Pay";
            public static readonly String LeaseAgreement = "Lease Agreement";
            public static readonly String ReportMaintenance = "Report Maintenance";
            /// <summary>
            /// Differs from ScreenName.ServiceCenter, which is "Service Center" without "Change".
            /// </summary>
            public static readonly String ChangeServiceCenter = "Change Service Center";
            public static readonly String DeviceRemoval = "Device Removal";
            public static readonly String UserManual = "User Manual";
            public static readonly String Learn = "Learn";
            public static readonly String ContactUs = "Contact Us";
            public static readonly String AppTutorial = "App Tutorial";
            public static readonly String PrivacyPolicy = "Privacy Policy";
            public static readonly String Settings = "Settings";
            public static readonly String Chat = "Chat";
            /// <summary>
            /// "Logout" is one word here; Event.Logout.Logout_event uses the snake_case "log_out".
            /// </summary>
            public static readonly String LogOut = "Logout";

        }

        /// <summary>
        /// Names for modal popups; unlike ScreenName, several include the word "Modal" in their
        /// value and others do not.
        /// </summary>
        public static class ModelPopupName
	    {
            public static readonly String EmailVerification = "Email Verification";
            public static readonly String AccVerificationEmail = "Account Verification Email";
            /// <summary>
            /// Initialized through GetPasswordResetVerification during type initialization, giving
            /// the same fixed value as a literal.
            /// </summary>
            public static readonly String PasswordResetVerification = GetPasswordResetVerification();
            public static readonly String DashboardActionCalibration = "Home Screen Action Calibration";
            public static readonly String StateCalibrationDate = "State Calibration Date";
            public static readonly String CalibrationServiceOrdered ="Calibration Service Ordered";
            public static readonly String CalibrationServiceAppt = "Calibration Service Appt ";
            public static readonly String ContactSupportModal = "Contact Support Modal";
            public static readonly String OrderLockoutModal ="Order Lockout Modal";
            public static readonly String LockoutResetFeeModal = "Lockout Reset Fee Modal";
            public static readonly String LockoutResetComplete = "Lockout Reset Complete";
            public static readonly String ScheduledCalibration = "Scheduled Calibration";
            public static readonly String ScheduledInstallation = "Scheduled Installation";
            public static readonly String ZipCodeAlert = "Zip Code Alert";
            public static readonly String LegacyLockout = "Legacy Lockout";
            public static readonly String LegacyLockoutRefresh = "Legacy Lockout Refresh";
            public static readonly String ProfileVehicle = "Profile Vehicle";

            /// <summary>
            /// Outcome modals for payment and lease extension.
            /// </summary>
            public static readonly String PaymentSuccess = "Payment Success";
            public static readonly String LeaseExtFail =  "Lease Ext Fail";
            public static readonly String LeaseExtSuccess = "Lease Ext Success";


            /// <summary>
            /// ModalLockout and LegacyLockout are separate strings, so each lockout modal has its
            /// own name.
            /// </summary>
            public static readonly String ModalLockout = "Lockout Modal";
            public static readonly String NotActive = "Account Not Active";
            /// <summary>
            /// General-purpose modal name for popups that have no dedicated entry above.
            /// </summary>
            public static readonly String Generic_Name = "Generic Modal View";

            /// <summary>
            /// Returns a fixed literal for PasswordResetVerification.
            /// </summary>
            private static String GetPasswordResetVerification()
            {
                return "Password Reset Verification";
            }
        }

        /// <summary>
        /// Snake_case keys for user-level properties, distinct from the per-event keys in Param.
        /// </summary>
        public static class UserProperty 
        {
            public static readonly String AccountStatus = "account_status";
            public static readonly String UserActionItems = "user_action_items";

            /// <summary>
            /// Lease properties: status, agreement length and auto-pay enrolment.
            /// </summary>
            public static readonly String LeaseStatus = "lease_status";
            public static readonly String AgreementDuration = "agreement_duration";
            public static readonly String AutoPayEnroll = "autopay_enrolled_status";

            /// <summary>
            /// Stands alone as the only location-style property key.
            /// </summary>
            public static readonly String CustomerState = "customer_state";

        }

        /// <summary>
        /// Snake_case parameter keys, to be paired with values such as Category, Action and label
        /// text.
        /// </summary>
        public static class Param
        {
            /// <summary>
            /// Category, action and label keys form a set that lines up with the Category and
            /// Action classes below.
            /// </summary>
            public static readonly String EventCategory = "event_category";
            public static readonly String EventAction = "event_action";
            public static readonly String EventLabel = "event_label";
            /// <summary>
            /// Its key text begins the same way as Event.CustomEvent, "custom_event".
            /// </summary>
            public static readonly String CustomEventSummary = "custom_event_summary";


            /// <summary>
            /// Keys for amount and transaction details, kept apart from the category, action and
            /// label keys.
            /// </summary>
            public static readonly String Currency = "currency";

            public static readonly String Value = "value";
            public static readonly String TransactionId = "transaction_id";
            public static readonly String Tax = "tax";
        }

        /// <summary>
        /// Snake_case event names grouped by app area; most areas pair a form submit with a submit
        /// success.
        /// </summary>
        public static class Event
        {
            /// <summary>
            /// A single shared event name; Param.CustomEventSummary is a separate key.
            /// </summary>
            public static readonly String CustomEvent = "custom_event";

			/// <summary>
			/// Each FormSubmitSuccess value is its FormSubmit value with "_success" added, a
			/// pattern repeated in CreateAccount, Login, ForgotPassword, CustomerID and
			/// ReportMaintenance.
			/// </summary>
			public static class SignUp
			{
                public static readonly String FormSubmit = "sign_up_form_submit";
                public static readonly String FormSubmitSuccess = "sign_up_form_submit_success";
            }

			public static class CreateAccount
			{
                public static readonly String FormSubmit = "create_account_form_submit";
                public static readonly String FormSubmitSuccess = "create_account_form_submit_success";
            }

            /// <summary>
            /// Uses "log_in" with an underscore, while Logout below uses "log_out".
            /// </summary>
            public static class Login
            {
                public static readonly String FormSubmit = "log_in_form_submit";
                public static readonly String FormSubmitSuccess = "log_in_form_submit_success";
            }

			public static class ForgotPassword
			{
                public static readonly String FormSubmit = "forgot_password_form_submit";
                public static readonly String FormSubmitSuccess = "forgot_password_form_submit_success";
            }

			public static class CustomerID
			{
                public static readonly String FormSubmit = "customer_id_form_submit";
                public static readonly String FormSubmitSuccess = "customer_id_form_submit_success";
            }

			/// <summary>
			/// Holds one value that, unlike the complete event names around it, ends in an
			/// underscore.
			/// </summary>
			public static class HamburgerNav
			{
				/// <summary>
				/// Reads as a prefix, not a full event name; nothing in this class adds a suffix to
				/// it.
				/// </summary>
				public static readonly String HamburgerNavigation = "hamburger_nav_";
			}

			/// <summary>
			/// Mirrors HamburgerNav: a single value ending in an underscore.
			/// </summary>
			public static class BottomNav
			{
				public static readonly String BottomNavigation = "bottom_nav_";
			}
            /// <summary>
            /// Only class here whose field name carries an "_event" suffix.
            /// </summary>
            public static class Logout
            {
                public static readonly String Logout_event = "log_out";
            }

			/// <summary>
			/// Screen-view names for the welcome screen and steps 1 to 9, plus separate start and
			/// complete events that mark the ends of the flow.
			/// </summary>
			public static class Tutorial
			{
                public static readonly String TutorialWelcome = "tutorial_welcome_screen_view";
                /// <summary>
                /// A start event, separate from the welcome screen view that comes before it in the
                /// list.
                /// </summary>
                public static readonly String TutorialStart = "tutorial_start";
                public static readonly String TutorialStep1 = "tutorial_step_1_screen_view";
                public static readonly String TutorialStep2 = "tutorial_step_2_screen_view";
                public static readonly String TutorialStep3 = "tutorial_step_3_screen_view";
                public static readonly String TutorialStep4 = "tutorial_step_4_screen_view";
                public static readonly String TutorialStep5 = "tutorial_step_5_screen_view";
                public static readonly String TutorialStep6 = "tutorial_step_6_screen_view";
                public static readonly String TutorialStep7 = "tutorial_step_7_screen_view";
                public static readonly String TutorialStep8 = "tutorial_step_8_screen_view";
                public static readonly String TutorialStep9 = "tutorial_step_9_screen_view";
                /// <summary>
                /// Pairs with TutorialStart to bracket the numbered step views.
                /// </summary>
                public static readonly String TutorialComplete = "tutorial_complete";
            }

			/// <summary>
			/// Mixes prefix values ending in "_" with complete names for the service center and
			/// learn tiles.
			/// </summary>
			public static class Home
			{
                /// <summary>
                /// Quick link and action tile names end in an underscore, so each is only the start
                /// of a name.
                /// </summary>
                public static readonly String HomeQuickLinksTile = "home_quick_links_tile_";
                public static readonly String HomeActionTile = "home_action_tile_";
                /// <summary>
                /// The three service center tile names share the lead "home_service_center_tile_"
                /// and differ only in the last word.
                /// </summary>
                public static readonly String HomeDirectionTile = "home_service_center_tile_directions";
                public static readonly String HomeFindTile = "home_service_center_tile_find";
                public static readonly String HomeCallTile = "home_service_center_tile_call";
                public static readonly String HomeLearnTile = "home_learn_tile_article";
			}

			/// <summary>
			/// Event names for choosing an amount, choosing a card, submitting payment and
			/// enrolling in auto pay.
			/// </summary>
			public static class Payment
			{
                /// <summary>
                /// The three amount options share the lead "pay_amount_option_", and the four card
                /// options below share "pay_card_option_".
                /// </summary>
                public static readonly String PayAmountOptionPastDue = "pay_amount_option_past_due";
                public static readonly String PayAmountOptionBalanceDue = "pay_amount_option_balance_due";
                public static readonly String PayAmountOptionCustom = "pay_amount_option_custom";
                public static readonly String PayCardOptionExisting = "pay_card_option_existing";
                public static readonly String PayCardOptionAutoPay = "pay_card_option_auto_pay";
                public static readonly String PayCardOptionOneTimePay = "pay_card_option_one_time_pay";
                public static readonly String PayCardOptionChangeCard = "pay_card_option_change_card";
                public static readonly String PayFormSubmit = "pay_form_submit";
                public static readonly String PayFormSubmitSuccess = "pay_form_submit_success";
                /// <summary>
                /// Only payment name without the "pay_" lead.
                /// </summary>
                public static readonly String EcommercePurchase = "ecommerce_purchase";
                public static readonly String PayAutoPayEnrollSuccess = "pay_auto_pay_enroll_success";
			}

			/// <summary>
			/// Profile saves for info, contacts and password, plus a lease view name that ends in
			/// an underscore.
			/// </summary>
			public static class Profile
			{
                public static readonly String ProfileInfoUpdateSave = "profile_info_update_save";
                /// <summary>
                /// Ends in an underscore, so it reads as a prefix rather than a complete event
                /// name.
                /// </summary>
                public static readonly String ProfileLeaseView = "profile_lease_view_";
                public static readonly String ProfileContactsUpdateSave = "profile_contacts_update_save";
                /// <summary>
                /// Set from GetProfilePasswordUpdateSave during type initialization; the value is
                /// fixed thereafter.
                /// </summary>
                public static readonly String ProfilePasswordUpdateSave = GetProfilePasswordUpdateSave();

                /// <summary>
                /// Returns a fixed literal for ProfilePasswordUpdateSave.
                /// </summary>
                private static String GetProfilePasswordUpdateSave()
                {
                    return "profile_password_update_save";
                }
			}

			/// <summary>
			/// Holds only a success name; no contact form submit event is defined here.
			/// </summary>
			public static class ContactUs
			{
                public static readonly String ContactFormSubmitSuccess = "contact_form_submit_success";
			}

			public static class Settings
			{
                /// <summary>
                /// Ends in an underscore, so it reads as the start of a push notification event
                /// name.
                /// </summary>
                public static readonly String SettingsPushNotification = "settings_push_notification_";
			}

			/// <summary>
			/// Four lease agreement names sharing the lead "lease_agreement_".
			/// </summary>
			public static class Lease
			{
                public static readonly String AgreementView = "lease_agreement_view";
                public static readonly String AgreementDownload = "lease_agreement_download";
                public static readonly String AgreementSignView = "lease_agreement_sign_view";
                public static readonly String AgreementSignSuccess = "lease_agreement_sign_success";
			}

			public static class ReportMaintenance
			{
                public static readonly String FormSubmit = "report_maintenance_form_submit";
                public static readonly String FormSubmitSuccess = "report_maintenance_form_submit_success";
			}

			/// <summary>
			/// FormSubmitSuccess here does not equal FormSubmit plus "_success", because the two
			/// values differ in the case of "submit".
			/// </summary>
			public static class ServiceCenter
			{
                public static readonly String FormSubmit = "service_center_change_form_Submit";
                public static readonly String FormSubmitSuccess = "service_center_change_form_submit_success";
			}

            /// <summary>
            /// Submit and cancel names for the lockout flow.
            /// </summary>
            public static class Lockout
            {
                public static readonly String LockoutSubmit = "lockout_submit";
                public static readonly String LockoutCancel = "lockout_cancel";
            }

        }

        /// <summary>
        /// Display-style event category names in title case; many match a ScreenName value word for
        /// word.
        /// </summary>
        public static class Category
        {
            public static readonly String SignUp = "Sign Up";
            public static readonly String LogIn = "Log In";
            /// <summary>
            /// Set through GetForgotPassword, which returns the same text as
            /// ScreenName.ForgotPassword.
            /// </summary>
            public static readonly String ForgotPassword = GetForgotPassword();
            public static readonly String CustomerID = "Customer ID";
            public static readonly String HamburgerNav = "Hamburger Nav";
            public static readonly String BottomNav = "Bottom Nav";
            public static readonly String Tutorial = "Tutorial";
            /// <summary>
            /// Header and Notifications have categories here but no class in Event.
            /// </summary>
            public static readonly String Header = "Header";
            public static readonly String Home = "Home";
            public static readonly String Notifications = "Notifications";
            /// <summary>
            /// Category text is "Pay", not "Payment", though the field is named Payment.
            /// </summary>
            public static readonly String Payment = "Pay";
            public static readonly String Profile = "Profile";
            public static readonly String ContactUs = "Contact Us";
            public static readonly String Settings = "Settings";
            public static readonly String Privacy = "Privacy";
            public static readonly String Lease = "Lease";
            public static readonly String ReportMaintenance = "Report Maintenance";
            public static readonly String Lockout = "Lockout";
            public static readonly String ServiceCenter = "Service Center";

            /// <summary>
            /// Returns a fixed literal for ForgotPassword.
            /// </summary>
            private static String GetForgotPassword()
            {
                return "Forgot Password";
            }

        }

        /// <summary>
        /// Action labels in the form "Item - verb", such as "Log In Form - submit", grouped by the
        /// same areas as Category.
        /// </summary>
        public static class Action
		{
			/// <summary>
			/// Covers the login form, its links, its errors and the email verification modal.
			/// </summary>
			public static class Login
			{
                public static readonly String FormSubmit = "Log In Form - submit";
                public static readonly String FormSubmitSuccess = "Log In Form - submit success";
                /// <summary>
                /// Initialized by GetForgotPasswordLinkTap during type initialization.
                /// </summary>
                public static readonly String ForgotPasswordLinkTap = GetForgotPasswordLinkTap();
                /// <summary>
                /// Identical text to the SignUpLinkTap values in ForgotPassword, CustomerID and
                /// SignUp, so the string alone does not show which screen it came from.
                /// </summary>
                public static readonly String SignUpLinkTap = "Sign Up Link - tap";
                public static readonly String GetQuoteLinkTap = "Get Quote Link - tap";
                public static readonly String ForgotCustomerIDLinkTap = "Forgot Customer ID Link - tap";
                public static readonly String LoginFormSubmitError = "Log In Form - submit error";
                public static readonly String LoginFormFieldError = "Log In Form Field - error";
                /// <summary>
                /// Uses "view" as the verb, marking a modal being shown rather than a tap.
                /// </summary>
                public static readonly String LoginModelEmailVerification = "Email Verification Required Modal - view";
                public static readonly String LoginModelEmailVerificationResendTap = "Email Verification Required > Resend Link - tap";

                /// <summary>
                /// Returns a fixed literal for ForgotPasswordLinkTap.
                /// </summary>
                private static String GetForgotPasswordLinkTap()
                {
                    return "Forgot Password Link - tap";
                }
			}

			/// <summary>
			/// LoginLinkTap and SignUpLinkTap here hold the same text as the matching fields in
			/// CustomerID and SignUp.
			/// </summary>
			public static class ForgotPassword
			{
                public static readonly String FormSubmit = "Forgot Password Form - submit";
                public static readonly String FormSubmitSuccess = "Forgot Password Form - submit success";
                public static readonly String LoginLinkTap = "Log In Link - tap";
                public static readonly String SignUpLinkTap = "Sign Up Link - tap";
                /// <summary>
                /// Initialized through GetResetPasswordEmailSent, yielding a fixed modal-view
                /// label.
                /// </summary>
                public static readonly String ResetPasswordEmailSent = GetResetPasswordEmailSent();

                private static String GetResetPasswordEmailSent()
                {
                    return "Reset Password Email Sent Modal - view";
                }
			}

			/// <summary>
			/// Mirrors ForgotPassword: submit, success, two link taps and an email-sent modal view.
			/// </summary>
			public static class CustomerID
			{
                public static readonly String FormSubmit = "Customer ID Form - submit";
                public static readonly String FormSubmitSuccess = "Customer ID Form - submit success";
                public static readonly String LoginLinkTap = "Log In Link - tap";
                public static readonly String SignUpLinkTap = "Sign Up Link - tap";
                public static readonly String CustomerIDEmailSent = GetCustomerIDEmailSent();

                /// <summary>
                /// Returns a fixed literal for CustomerIDEmailSent.
                /// </summary>
                private static String GetCustomerIDEmailSent()
                {
                    return "Customer ID Email Sent Modal - view";
                }
			}

			/// <summary>
			/// Includes a SignUpLinkTap even though this is the sign up area itself.
			/// </summary>
			public static class SignUp
			{
                public static readonly String FormSubmit = "Sign Up Form - submit";
                public static readonly String FormSubmitSuccess = "Sign Up Form - submit success";
                public static readonly String LoginLinkTap = "Log In Link - tap";
                public static readonly String SignUpLinkTap = "Sign Up Link - tap";
                public static readonly String FormSubmitError = "Sign Up Form - submit error";
			}

			/// <summary>
			/// Adds a field error and a submit error alongside submit and success.
			/// </summary>
			public static class CreateAccount
			{
                public static readonly String FormSubmit = "Create Account Form - submit";
                public static readonly String FormSubmitSuccess = "Create Account Form - submit success";
                public static readonly String StartOverLinkTap = "Start Over Link - tap";
                public static readonly String FormFieldError = "Create Account Form Field - error";
                public static readonly String FormSubmitError = "Create Account Form - submit error";
                public static readonly String ModelEmailSent = "Activation Email Sent Modal - view";
			}

			/// <summary>
			/// The value is only "Link - tap"; which menu entry was tapped is not part of this
			/// string.
			/// </summary>
			public static class HamburgerNav
			{
                /// <summary>
                /// Same text as BottomNav.MenuLinkTap and Privacy.LinkTap.
                /// </summary>
                public static readonly String MenuLinkTap = "Link - tap";
			}

			public static class BottomNav
			{
                public static readonly String MenuLinkTap = "Link - tap";
			}

			/// <summary>
			/// For each step from 1 to 9 there is a view, a skip tap and a next tap, plus welcome
			/// labels and one Done tap at the end.
			/// </summary>
			public static class Tutorial
			{
                public static readonly String WelcomeScreenView = "Welcome Screen - view";
                public static readonly String WelcomeGetStartedLinkTap = "Welcome Get Started Link - tap";
                public static readonly String WelcomeSkipLinkTap = "Welcome Skip Link - tap";
                public static readonly String Step1ScreenView = "Step 1 Screen - view";
                public static readonly String Step1SkipLinkTap = "Step 1 Skip Link - tap";
                public static readonly String Step1NextLinkTap = "Step 1 Next Link - tap";
                public static readonly String Step2ScreenView = "Step 2 Screen - view";
                public static readonly String Step2SkipLinkTap = "Step 2 Skip Link - tap";
                public static readonly String Step2NextLinkTap = "Step 2 Next Link - tap";
                public static readonly String Step3ScreenView = "Step 3 Screen - view";
                public static readonly String Step3SkipLinkTap = "Step 3 Skip Link - tap";
                public static readonly String Step3NextLinkTap = "Step 3 Next Link - tap";
                public static readonly String Step4ScreenView = "Step 4 Screen - view";
                public static readonly String Step4SkipLinkTap = "Step 4 Skip Link - tap";
                public static readonly String Step4NextLinkTap = "Step 4 Next Link - tap";
                public static readonly String Step5ScreenView = "Step 5 Screen - view";
                public static readonly String Step5SkipLinkTap = "Step 5 Skip Link - tap";
                public static readonly String Step5NextLinkTap = "Step 5 Next Link - tap";
                public static readonly String Step6ScreenView = "Step 6 Screen - view";
                public static readonly String Step6SkipLinkTap = "Step 6 Skip Link - tap";
                public static readonly String Step6NextLinkTap = "Step 6 Next Link - tap";
                public static readonly String Step7ScreenView = "Step 7 Screen - view";
                public static readonly String Step7SkipLinkTap = "Step 7 Skip Link - tap";
                public static readonly String Step7NextLinkTap = "Step 7 Next Link - tap";
                public static readonly String Step8ScreenView = "Step 8 Screen - view";
                public static readonly String Step8SkipLinkTap = "Step 8 Skip Link - tap";
                public static readonly String Step8NextLinkTap = "Step 8 Next Link - tap";
                public static readonly String Step9ScreenView = "Step 9 Screen - view";
                public static readonly String Step9SkipLinkTap = "Step 9 Skip Link - tap";
                public static readonly String Step9NextLinkTap = "Step 9 Next Link - tap";
                /// <summary>
                /// Single finishing tap shared by the whole tutorial, not tied to a step number.
                /// </summary>
                public static readonly String StepDoneLinkTap = "Done Link - tap";
			}

			/// <summary>
			/// Header actions: expanding the hamburger menu and the notifications panel.
			/// </summary>
			public static class Header
			{
                public static readonly String HamburgerMenuExpand = "Hamburger Menu - expand";
                public static readonly String NotificationPanelExpand = "Notifications Panel - expand";
			}

			/// <summary>
			/// QuickLinkTile and ActionTile end in " &gt; ", so each reads as the first part of a
			/// path-style label, as in "Service Center Tile &gt; Directions Link - tap".
			/// </summary>
			public static class Home
			{
                public static readonly String QuickLinkTile = "Quick Links Tile > ";
                public static readonly String ActionTile = "Action Tile > ";
                public static readonly String DirectionLinkTap = "Service Center Tile > Directions Link - tap";
                public static readonly String FindLinkTap = "Service Center Tile > Find Link - tap";
                public static readonly String CallLinkTap = "Service Center Tile > Call Link - tap";
                public static readonly String LearnTileArticleLinkTap = "Learn Tile > Article Link - tap";
                public static readonly String CalibrationInfoModalView = "Calibration Info Modal - view";
                public static readonly String LogoutModalView = "Log Out Modal - view";
                public static readonly String ScheduleInstallationModalView = "Schedule Install Modal - view";
                public static readonly String ScheduleInstallationLinkTap = "Schedule Install > Schedule Install Link – tap";
                public static readonly String CalibrationServiceOrderedView = "Calibration Service Ordered Modal - view";
                public static readonly String ScheduleCalibrationView = "Schedule Calibration Modal - view";
			}

			/// <summary>
			/// Holds one action: the return-to-home tap.
			/// </summary>
			public static class Notifications
			{
                public static readonly String ReturnToHomeClick = "Return To Home Link - tap";
			}

			/// <summary>
			/// Tab taps, option taps, submit outcomes, field errors and the activity timeframe
			/// choice.
			/// </summary>
			public static class Payment
			{
                public static readonly String MakePaymentClick = "Make Payment Tab - tap";
                public static readonly String AccountActivityClick = "Account Activity Tab - tap";
                public static readonly String AmountOptionClick = "Amount Option - tap";
                public static readonly String CardOptionClick = "Card Option - tap";
                public static readonly String PayNowClick = "Pay Now Link - tap";
                public static readonly String PayFormSubmitClick = "Pay Form - submit";
                public static readonly String PayFormSubmitSuccessClick = "Pay Form - submit success";
                public static readonly String PayFormFieldError = "Pay Form Field - error";
                public static readonly String PayFormSubmitError = "Pay Form - submit error";
                public static readonly String AutoPayEnrollSuccess = "Auto Pay Enroll - success";
                public static readonly String TimeFrame = "Activity Timeframe Option - tap";
			}

			/// <summary>
			/// Cancel and save taps for info, contacts and password, plus the lease view tap.
			/// </summary>
			public static class Profile
			{
                public static readonly String InfoUpdateCancelClick = "Info Update Cancel Link - tap";
                public static readonly String InfoUpdateSaveClick = "Info Update Save Link - tap";
                public static readonly String LeaseViewClick = "Lease View Link - tap";
                public static readonly String ContactsUpdateCancelClick = "Contacts Update Cancel Link - tap";
                public static readonly String ContactsUpdateSaveClick = "Contacts Update Save Link - tap";
                /// <summary>
                /// Both password labels come from private methods called during type
                /// initialization; their values are fixed literals.
                /// </summary>
                public static readonly String PasswordUpdateCancelClick = GetPasswordUpdateCancelClick();
                public static readonly String PasswordUpdateSaveClick = GetPasswordUpdateSaveClick();


                /// <summary>
                /// Returns a fixed literal for PasswordUpdateSaveClick.
                /// </summary>
                private static String GetPasswordUpdateSaveClick()
                {
                    return "Password Update Save Link - tap";
                }

                /// <summary>
                /// Returns a fixed literal for PasswordUpdateCancelClick.
                /// </summary>
                private static String GetPasswordUpdateCancelClick()
                {
                    return "Password Update Cancel Link - tap";
                }
			}

			/// <summary>
			/// Has both a field-level error and a whole-form error label.
			/// </summary>
			public static class ContactUs
			{
                public static readonly String ContactFormSubmit = "Contact Form - submit";
                public static readonly String ContactFormSubmitSuccess = "Contact Form - submit success";
                public static readonly String ContactFormFieldErrror = "Contact Form Field - error";
                public static readonly String ContactFormError = "Contact Form - error";
			}

			public static class Settings
			{
                /// <summary>
                /// Ends in " - ", so the toggle state or other detail is expected after it; this
                /// class adds none.
                /// </summary>
                public static readonly String PushNotificationToggle = "Push Notification Toggle - ";
			}

			/// <summary>
			/// The one value has no verb part, unlike the "Item - verb" labels elsewhere in Action.
			/// </summary>
			public static class ExtendLease
			{
                public static readonly String ExtentLease = "Extend Lease";
			}

			/// <summary>
			/// Same "Link - tap" text as the hamburger and bottom navigation actions.
			/// </summary>
			public static class Privacy
			{
                public static readonly String LinkTap = "Link - tap";
			}

			/// <summary>
			/// View, download, download success and sign labels for the lease agreement.
			/// </summary>
			public static class Lease
			{
                public static readonly String AgreementView = "Agreement - view";
                public static readonly String AgreementDownloadLink = "Agreement Download Link - tap";
                public static readonly String DownloadSuccessModal = "Download Success Modal - view";
                public static readonly String AgreementSignView = "Agreement Sign - view";
                public static readonly String AgreementSignSuccess = "Agreement Sign - success";
			}

			/// <summary>
			/// Submit and submit success only; no error labels are defined for this form.
			/// </summary>
			public static class ReportMaintenance
			{
                public static readonly String FormSubmit = "Report Maintenance Form - submit";
                public static readonly String FormSubmitSuccess = "Report Maintenance Form - submit success";
			}

			/// <summary>
			/// Search, directions, change and change-directions taps, plus a change submit.
			/// </summary>
			public static class ServiceCenter
			{
                public static readonly String SearchClick = "Service Center Search - tap";
                public static readonly String DirectionClick = "Service Center Directions - tap";
                public static readonly String ChangeClick = "Service Center Change - tap";
                public static readonly String ChangeDirectionClick = "Service Center Change Directions - tap";
                public static readonly String ChangeSubmitClick = "Service Center Change- submit";
			}

			/// <summary>
			/// Accept is a submit; cancel is labelled "submit fail".
			/// </summary>
			public static class Lockout
			{
                public static readonly String LockoutAccept = "Lockout Accept - submit";
                public static readonly String LockoutCancel = "Lockout Cancel - submit fail";
			}
        }

    }
}
