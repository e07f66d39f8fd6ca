/*
 * Forwards the app's analytics calls to one shared analytics wrapper held in a static field, which
 * SetContext creates from an Android Context. Every other method reads that field, so SetContext
 * must run before any of them; until then the field is null and each call throws a
 * NullReferenceException. Many user actions have two methods: a plain one logs a single constant
 * from the Event group, and a matching CE_ one logs a category, action and label triple. A few
 * methods build event or action names by joining caller strings with constants. A few others call
 * four- or seven-argument overloads of the wrapper's LogEvent.
 */
using Android.Content;
using Android.Support.V7.App;
using Android.OS;
using Android;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Static, so the whole process shares exactly one wrapper and callers never need an instance;
    /// every method here is a thin forwarder with no state of its own besides the field below.
    /// </summary>
    public static class LogEvent
    {
        /// <summary>
        /// Read by every method except SetContext and assigned only there. It stays null until the
        /// first SetContext call, and a later SetContext call replaces it, so all events logged
        /// after that go to the new wrapper.
        /// </summary>
        static IFirebaseAnalytics firebaseAnalytics;
        /// <summary>
        /// Builds a new MAFirebaseAnalytics around the given context and stores it, discarding any
        /// earlier wrapper. Call it early, before any logging or user-setting method, because none
        /// of them check for null.
        /// </summary>
        public static void SetContext(Context context)
        {
            // The context is handed to the wrapper's constructor; nothing here checks it for null.
            firebaseAnalytics = new MAFirebaseAnalytics(context);
        }

        /// <summary>
        /// Passes the identifier straight through with no check, so a null or empty value reaches
        /// the wrapper unchanged.
        /// </summary>
        public static void SetUserID(string userID)
        {
            firebaseAnalytics.SetUserID(userID);
        }

        /// <summary>
        /// Forwards one named user property; name and value go through as given, without trimming
        /// or validation.
        /// </summary>
        public static void SetUserProperty(string propertyName, string propertyValue)
        {
            firebaseAnalytics.SetUserProperty(propertyName, propertyValue);
        }

        /// <summary>
        /// Needs an AppCompatActivity rather than a plain Context. When the caller omits className,
        /// it defaults to null and is forwarded as null.
        /// </summary>
        public static void SetCurrentScreen(AppCompatActivity context, string screenName, string className = null)
        {
            firebaseAnalytics.SetCurrentScreenName(context, screenName, className);
        }

        // Login Screen

        public static void LoginFormSubmit()
        {
            // Plain-event form: one constant from the Event group, with no category or label.
            // CE_LoginFormSubmit records the same submit as a category-action triple, so a handler
            // that wants both records must call both methods.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Login.FormSubmit);
        }

        public static void CE_LoginFormSubmit()
        {
            // The three-argument form used by every CE_ method is category, action, label. Where
            // an action carries no detail, string.Empty is passed as the label rather than null.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.FormSubmit, string.Empty);
        }

        public static void LoginFormSubmitSuccess()
        {
            // Meant to follow a successful login. It pairs with CE_LoginFormSubmitSuccess, which
            // logs the same outcome under the LogIn category.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Login.FormSubmitSuccess);
        }

        public static void CE_LoginFormSubmitSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.FormSubmitSuccess, string.Empty);
        }

        public static void CE_ForgotPasswordClick()
        {
            // Logged under the LogIn category with a login action constant. The ForgotPassword
            // category is used only by the separate forgot-password methods below.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.ForgotPasswordLinkTap, string.Empty);
        }

        public static void CE_SignUpLinkClick()
        {
            // Sign-up link tap from the login group. It has no plain-event counterpart, so it
            // appears only in category-action form.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.SignUpLinkTap, string.Empty);
        }

        public static void CE_GetQuoteClick()
        {
            // Same shape as the other login link taps; only the action constant differs.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.GetQuoteLinkTap, string.Empty);
        }

        public static void CE_LoginFormSubmitError(string label)
        {
            // The label carries the caller's error detail beside the fixed action. It is passed
            // unchanged, so a null label reaches the wrapper as null.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.LoginFormSubmitError, label);
        }

        public static void CE_LoginFormFieldError(string label)
        {
            // Differs from CE_LoginFormSubmitError only in its action constant, which keeps
            // field-level errors apart from submit errors when both are logged for one attempt.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.LoginFormFieldError, label);
        }

        public static void CE_LoginModelEmailRequire()
        {
            // Logs the LoginModelEmailVerification action; despite the method name, no separate
            // "require" constant is used.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.LoginModelEmailVerification, string.Empty);
        }

        public static void CE_LoginModelResendTap()
        {
            // Follows the same verification action family as the method above, with the resend
            // variant of the constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.LogIn, AnalyticsConst.Action.Login.LoginModelEmailVerificationResendTap, string.Empty);
        }

        // Forgot Password Screen

        public static void ForgotPasswordFormSubmit()
        {
            // Plain event for the forgot-password submit. CE_ForgotPasswordFormSubmit logs the
            // same step under the ForgotPassword category.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.ForgotPassword.FormSubmit);
        }

        public static void CE_ForgotPasswordFormSubmit()
        {
            // Category and action both come from the ForgotPassword groups, keeping these events
            // apart from the login ones above.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ForgotPassword, AnalyticsConst.Action.ForgotPassword.FormSubmit, string.Empty);
        }

        public static void ForgotPasswordFormSubmitSuccess()
        {
            // Plain success event. It pairs with CE_ForgotPasswordFormSubmitSuccess.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.ForgotPassword.FormSubmitSuccess);
        }

        public static void CE_ForgotPasswordFormSubmitSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ForgotPassword, AnalyticsConst.Action.ForgotPassword.FormSubmitSuccess, string.Empty);
        }

        public static void CE_ForgotPasswordLogInLinkClick()
        {
            // Tap back to login from the forgot-password group. It has no plain-event counterpart.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ForgotPassword, AnalyticsConst.Action.ForgotPassword.LoginLinkTap, string.Empty);
        }

        public static void CE_ForgotPasswordSignUpLinkClick()
        {
            // Sign-up link tap recorded under ForgotPassword; the login group records its own tap
            // with a different category.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ForgotPassword, AnalyticsConst.Action.ForgotPassword.SignUpLinkTap, string.Empty);
        }

        public static void CE_ResetPasswordEmailSent()
        {
            // It has no plain-event counterpart. It is logged separately from the submit-success
            // action, so a caller can record both.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ForgotPassword, AnalyticsConst.Action.ForgotPassword.ResetPasswordEmailSent, string.Empty);
        }

        // SignUp Screen

        public static void SignUpFormSubmit()
        {
            // Plain sign-up submit event from the SignUp event group.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.SignUp.FormSubmit);
        }

        public static void CE_SignUpFormSubmit()
        {
            // Category-action form of the sign-up submit.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.SignUp.FormSubmit, string.Empty);
        }

        public static void SignUpFormSubmitSuccess()
        {
            // Plain success event; it pairs with the CE_ method below.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.SignUp.FormSubmitSuccess);
        }

        public static void CE_SignUpFormSubmitSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.SignUp.FormSubmitSuccess, string.Empty);
        }

        public static void CE_SignUpLoginLinkTap()
        {
            // Tap back to login from the sign-up group.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.SignUp.LoginLinkTap, string.Empty);
        }

        public static void CE_SignUpFormSubmitError(string label)
        {
            // This is the sign-up group's only error method. It takes a label, and unlike the
            // login and create-account groups, there is no separate field-error method.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.SignUp.FormSubmitError, label);
        }

        // Create Account Screen

        public static void CreateAccountFormSubmit()
        {
            // Plain events for this group come from their own CreateAccount event group.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.CreateAccount.FormSubmit);
        }

        public static void CE_CreateAccountFormSubmit()
        {
            // The create-account CE_ methods log under Category.SignUp while their actions come
            // from Action.CreateAccount. In reports they therefore fall inside the sign-up
            // category, told apart only by action.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.CreateAccount.FormSubmit, string.Empty);
        }

        public static void CreateAccountFormSubmitSuccess()
        {
            // Plain success event. It pairs with CE_CreateAccountFormSubmitSuccess, which also
            // uses the SignUp category.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.CreateAccount.FormSubmitSuccess);
        }

        public static void CE_CreateAccountFormSubmitSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.CreateAccount.FormSubmitSuccess, string.Empty);
        }

        public static void CE_CreateAccountStartOverLinkTap()
        {
            // Start-over tap. It uses the SignUp category with a create-account action, like the
            // rest of this group.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.CreateAccount.StartOverLinkTap, string.Empty);
        }

        public static void CE_CreateAccountFormFieldError(string label)
        {
            // The label carries the field error detail, passed unchanged.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.CreateAccount.FormFieldError, label);
        }

        public static void CE_CreateAccountFormSubmitError(string label)
        {
            // Submit-level error with the caller's label, kept apart from field errors by its
            // action constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.CreateAccount.FormSubmitError, label);
        }

        public static void CE_CreateAccountModelEventSent()
        {
            // Logs the ModelEmailSent action constant; the method name says EventSent but the
            // constant is used as it stands.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.SignUp, AnalyticsConst.Action.CreateAccount.ModelEmailSent, string.Empty);
        }

        // Hamburger Nav

        public static void HamburgerLinkTap(string optionName)
        {
            // Appends optionName directly to the HamburgerNavigation prefix with no separator.
            // Passing "Home" yields the prefix immediately followed by "Home", so the event name
            // changes with the exact option text. A null optionName concatenates as an empty
            // string and logs just the prefix.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.HamburgerNav.HamburgerNavigation + optionName);
        }

        public static void CE_HamburgerLinkTap(string optionName)
        {
            // Here the option name goes into the action, not the category. The action is
            // optionName, one space, then the MenuLinkTap constant; "Home" becomes "Home "
            // followed by that constant. The label is empty.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.HamburgerNav, optionName + " " + AnalyticsConst.Action.HamburgerNav.MenuLinkTap, string.Empty);
        }

        // Bottom Nav

        public static void BottomNavLinkTap(string optionName)
        {
            // Same prefix-plus-name scheme as HamburgerLinkTap, using the BottomNavigation prefix.
            // Callers should pass the same optionName spelling here and in CE_BottomNavLinkTap if
            // the two records are to line up.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.BottomNav.BottomNavigation + optionName);
        }

        public static void CE_BottomNavLinkTap(string optionName)
        {
            // Builds the action as optionName, a space, and the bottom-nav MenuLinkTap constant,
            // mirroring CE_HamburgerLinkTap.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.BottomNav, optionName + " " + AnalyticsConst.Action.BottomNav.MenuLinkTap, string.Empty);
        }

        // Tutorial Screen

        public static void TutorialWelcomeScreenView()
        {
            // Plain welcome-screen event. CE_TutorialWelcomeScreenView records the same view in
            // category-action form.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialWelcome);

        }

        public static void CE_TutorialWelcomeScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.WelcomeScreenView, string.Empty);
        }

        public static void CE_TutorialWelcomeGetStartedLinkTap()
        {
            // Welcome-screen tap actions have no plain-event counterparts.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.WelcomeGetStartedLinkTap, string.Empty);
        }

        public static void CE_TutorialWelcomeSkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.WelcomeSkipLinkTap, string.Empty);
        }

        public static void TutorialStart()
        {
            // Only the plain TutorialStart event exists; no CE_ method records a tutorial start.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStart);

        }

        public static void TutorialStep1ScreenView()
        {
            // Steps 1 through 9 follow one pattern: a plain screen-view event plus CE_
            // screen-view, skip and next actions. Adding a step means adding a constant in the
            // Event and Action tutorial groups and four methods here.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep1);
        }

        public static void CE_TutorialStep1ScreenView()
        {
            // Category-action form of the step 1 view; skip and next for the same step follow.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step1ScreenView, string.Empty);
        }

        public static void CE_TutorialStep1SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step1SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep1NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step1NextLinkTap, string.Empty);
        }

        public static void TutorialStep2ScreenView()
        {
            // Step 2 begins; from here to step 9 only the step number in the method and constant
            // names changes.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep2);
        }

        public static void CE_TutorialStep2ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step2ScreenView, string.Empty);
        }

        public static void CE_TutorialStep2SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step2SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep2NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step2NextLinkTap, string.Empty);
        }

        public static void TutorialStep3ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep3);
        }

        public static void CE_TutorialStep3ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step3ScreenView, string.Empty);
        }

        public static void CE_TutorialStep3SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step3SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep3NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step3NextLinkTap, string.Empty);
        }

        public static void TutorialStep4ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep4);
        }

        public static void CE_TutorialStep4ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step4ScreenView, string.Empty);
        }

        public static void CE_TutorialStep4SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step4SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep4NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step4NextLinkTap, string.Empty);
        }

        public static void TutorialStep5ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep5);
        }

        public static void CE_TutorialStep5ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step5ScreenView, string.Empty);
        }

        public static void CE_TutorialStep5SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step5SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep5NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step5NextLinkTap, string.Empty);
        }

        public static void TutorialStep6ScreenView()
        {
            // Step 6 follows the same four-method pattern as the earlier steps.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep6);
        }

        public static void CE_TutorialStep6ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step6ScreenView, string.Empty);
        }

        public static void CE_TutorialStep6SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step6SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep6NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step6NextLinkTap, string.Empty);
        }

        public static void TutorialStep7ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep7);
        }

        public static void CE_TutorialStep7ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step7ScreenView, string.Empty);
        }

        public static void CE_TutorialStep7SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step7SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep7NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step7NextLinkTap, string.Empty);
        }

        public static void TutorialStep8ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep8);
        }

        public static void CE_TutorialStep8ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step8ScreenView, string.Empty);
        }

        public static void CE_TutorialStep8SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step8SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep8NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step8NextLinkTap, string.Empty);
        }

        public static void TutorialStep9ScreenView()
        {
            // Step 9 is the last numbered step here; after it come TutorialComplete and the done
            // tap.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialStep9);
        }

        public static void CE_TutorialStep9ScreenView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step9ScreenView, string.Empty);
        }

        public static void CE_TutorialStep9SkipLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step9SkipLinkTap, string.Empty);
        }

        public static void CE_TutorialStep9NextLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.Step9NextLinkTap, string.Empty);
        }

        public static void TutorialComplete()
        {
            // Plain completion event. Its category-action counterpart is CE_TutorialDoneLinkTap,
            // which logs the StepDoneLinkTap action rather than a "complete" action.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Tutorial.TutorialComplete);
        }

        public static void CE_TutorialDoneLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Tutorial, AnalyticsConst.Action.Tutorial.StepDoneLinkTap, string.Empty);
        }

        // Header

        public static void CE_HamburgerMenuExpand()
        {
            // Header actions are logged only in category-action form, with no plain events.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Header, AnalyticsConst.Action.Header.HamburgerMenuExpand, string.Empty);
        }

        public static void CE_HamburgerNotificationExpand()
        {
            // Uses the NotificationPanelExpand action even though the method name mentions the
            // hamburger menu.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Header, AnalyticsConst.Action.Header.NotificationPanelExpand, string.Empty);
        }

        // Home Quick Links

        public static void HomeQuickLinksTileLinkTap(string eventTileName)
        {
            // Calls a four-argument overload: an event name built from the HomeQuickLinksTile
            // prefix plus eventTileName, then three empty strings. With "Pay" the name is the
            // prefix immediately followed by "Pay"; a null tile name leaves just the prefix.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Home.HomeQuickLinksTile + eventTileName, string.Empty, string.Empty, string.Empty);
        }

        public static void CE_QuickLinksTileLinkTap(string tileName)
        {
            // The action is the QuickLinkTile constant, then tileName, then the literal " Link -
            // tap"; with tileName "Pay" the action ends in "Pay Link - tap". This method and
            // HomeQuickLinksTileLinkTap take separate name arguments, so the two records match
            // only if callers pass the same text.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.QuickLinkTile + tileName + " Link - tap", string.Empty);
        }

        // Home Action Buttons

        public static void HomeActionTileLinkTap(string eventTileName)
        {
            // Same four-argument pattern as the quick-link tile, with the HomeActionTile prefix in
            // front of eventTileName.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Home.HomeActionTile + eventTileName, string.Empty, string.Empty, string.Empty);
        }

        public static void CE_ActionTileLinkTap(string actionTileName)
        {
            // Action built as the ActionTile constant, the tile name, and " Link - tap", exactly
            // as for quick-link tiles.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.ActionTile + actionTileName + " Link - tap", string.Empty);
        }

        // Home Direction Tile

        public static void DirectionTileLinkTap()
        {
            // Fixed event name with no caller text, passed with three empty strings to the
            // four-argument overload.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Home.HomeDirectionTile, string.Empty, string.Empty, string.Empty);
        }

        public static void CE_DirectionTileLinkTap()
        {
            // Category-action counterpart of the direction tile tap; the label is empty.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.DirectionLinkTap, string.Empty);
        }

        // Home Call Tile

        public static void CallTileLinkTap()
        {
            // Same four-argument form as the direction tile, using the HomeCallTile constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Home.HomeCallTile, string.Empty, string.Empty, string.Empty);
        }

        public static void CE_CallTileLinkTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.CallLinkTap, string.Empty);
        }

        // Home Learn Tile

        public static void LearnArticleLinkTap()
        {
            // Learn tile tap logged as a fixed name through the four-argument overload.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Home.HomeLearnTile, string.Empty, string.Empty, string.Empty);
        }

        public static void CE_LearnArticleLinkTap()
        {
            // Records the article tap under the Home category.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.LearnTileArticleLinkTap, string.Empty);
        }

        // Home Calibration Info Model

        public static void CE_CalibrationInfoModelView()
        {
            // Only the category-action form exists for this modal view.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.CalibrationInfoModalView, string.Empty);
        }

        // Logout

        public static void CE_LogoutModelView()
        {
            // Logs the modal view under the Home category. The actual sign-out is recorded
            // separately by Logout below.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.LogoutModalView, string.Empty);
        }

        public static void Logout()
        {
            // Plain Logout_event constant, with no category or label.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Logout.Logout_event);
        }

        // Notifications

        public static void CE_ReturnToHomeClick()
        {
            // The only Notifications method here, logged in category-action form.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Notifications, AnalyticsConst.Action.Notifications.ReturnToHomeClick, string.Empty);
        }

        // Payment

        public static void CE_MakePaymentTabClick()
        {
            // Payment tab switches are logged only in category-action form.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.MakePaymentClick, string.Empty);
        }

        public static void CE_AccountActivityTabClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.AccountActivityClick, string.Empty);
        }

        public static void CE_AmountOptionClick(string labelAmountOption)
        {
            // The label carries the chosen amount option as text. The plain-event side instead has
            // one method per option, so callers pick the one matching the choice.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.AmountOptionClick, labelAmountOption);
        }

        public static void PayAmountPastDueClick()
        {
            // One of three amount-option events: past due, balance due and custom. Each logs its
            // own constant with no label.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayAmountOptionPastDue);
        }

        public static void PayAmountBalanceDueClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayAmountOptionBalanceDue);
        }

        public static void PayAmountCustomClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayAmountOptionCustom);
        }
        public static void CE_CardOptionClick(string labelCardOption)
        {
            // Card choice passed as the label, mirroring CE_AmountOptionClick.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.CardOptionClick, labelCardOption);
        }

        public static void PayCardOptionExistingClick()
        {
            // One of four card-option events: existing card, autopay, one-time pay and change
            // card. Each has its own constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayCardOptionExisting);
        }

        public static void PayCardOptionAutoPayClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayCardOptionAutoPay);
        }

        public static void PayCardOptionOneTimePayClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayCardOptionOneTimePay);
        }

        public static void PayCardOptionChangeCardClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayCardOptionChangeCard);
        }

        public static void CE_PayNowClick()
        {
            // Pay-now tap has no plain-event counterpart.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.PayNowClick, string.Empty);
        }

        public static void PayFormSubmitClick()
        {
            // Despite the Click in its name, this logs the PayFormSubmit event. Its
            // category-action partner is CE_PayFormSubmit, which uses the PayFormSubmitClick
            // action.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayFormSubmit);
        }

        public static void CE_PayFormSubmit()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.PayFormSubmitClick, string.Empty);
        }

        public static void PayFormSubmitSuccess()
        {
            // Plain success event; the CE_ partner logs the PayFormSubmitSuccessClick action.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayFormSubmitSuccess);
        }

        public static void CE_PayFormSubmitSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.PayFormSubmitSuccessClick, string.Empty);
        }

        public static void CE_PayFormFieldError(string label)
        {
            // Field error detail goes into the label, passed unchanged.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.PayFormFieldError, label);
        }

        public static void CE_PayFormSubmitError(string label)
        {
            // Submit-level error with the caller's label, kept apart from field errors by action.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.PayFormSubmitError, label);
        }

        public static void PayEcommercePurchase()
        {
            // Logs only the EcommercePurchase constant, with no amount or transaction.
            // EcommercePurchase further down is the form that carries those values.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.EcommercePurchase);
        }

        public static void PayAutopayEnrollSuccess()
        {
            // Plain autopay-enrollment event. It pairs with CE_PayAutopayEnrollSuccess.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Payment.PayAutoPayEnrollSuccess);
        }

        public static void CE_PayAutopayEnrollSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.AutoPayEnrollSuccess, string.Empty);
        }

        public static void CE_AccountTimeFrame(string label)
        {
            // The selected time frame text is sent as the label under the payment category.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Payment, AnalyticsConst.Action.Payment.TimeFrame, label);
        }

        //Profile Screen

        public static void CE_InfoUpdateCancelClick()
        {
            // Cancel and save taps for profile info are logged only in category-action form; the
            // plain event comes from ProfileInfoUpdateSave.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.InfoUpdateCancelClick, string.Empty);
        }

        public static void CE_InfoUpdateSaveClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.InfoUpdateSaveClick, string.Empty);
        }

        public static void ProfileInfoUpdateSave()
        {
            // Plain event for a saved info update. It is separate from the save-click action, so
            // callers can log the tap and the save on their own.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Profile.ProfileInfoUpdateSave);
        }

        public static void CE_LeaseViewLinkClick(string leaseType)
        {
            // leaseType is passed unchanged as the label. ProfileLeaseViewClick lowercases it, so
            // the two records can differ in case.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.LeaseViewClick, leaseType);
        }

        public static void ProfileLeaseViewClick(string leaseType)
        {
            // Lowercases leaseType with ToLower, which follows the current culture, and appends it
            // to the ProfileLeaseView prefix; "Standard" becomes the prefix followed by
            // "standard". Unlike the other concatenations here, a null leaseType throws
            // NullReferenceException before anything is logged.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Profile.ProfileLeaseView + leaseType.ToLower());
        }

        public static void CE_ContactsUpdateCancelClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.ContactsUpdateCancelClick, string.Empty);
        }

        public static void CE_ContactsUpdateSaveClick()
        {
            // Contacts save tap; the plain event for a completed save is
            // ProfileContactsUpdateSave.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.ContactsUpdateSaveClick, string.Empty);
        }

        public static void ProfileContactsUpdateSave()
        {
            // Plain event for saved contacts, following the same split as the info update.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Profile.ProfileContactsUpdateSave);
        }

        public static void CE_PasswordUpdateCancelClick()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.PasswordUpdateCancelClick, string.Empty);
        }

        public static void CE_PasswordUpdateSaveClick()
        {
            // Password save tap; ProfilePasswordUpdateSave logs the plain event.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Profile, AnalyticsConst.Action.Profile.PasswordUpdateSaveClick, string.Empty);
        }

        public static void ProfilePasswordUpdateSave()
        {
            // Plain event for a saved password change.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Profile.ProfilePasswordUpdateSave);
        }

        // ContactUs Screen

        public static void CE_ContactFormSubmit()
        {
            // Contact form submit, logged only in category-action form.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ContactUs, AnalyticsConst.Action.ContactUs.ContactFormSubmit, string.Empty);
        }

        public static void CE_ContactFormSubmitSuccess()
        {
            // Category-action success. ContactFormSubmitSuccess below logs the plain event for the
            // same outcome.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ContactUs, AnalyticsConst.Action.ContactUs.ContactFormSubmitSuccess, string.Empty);
        }

        public static void CE_ContactFormFieldError()
        {
            // Takes no label, unlike the field-error methods of other groups, so which field
            // failed is not recorded.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ContactUs, AnalyticsConst.Action.ContactUs.ContactFormFieldErrror, string.Empty);
        }

        public static void CE_ContactFormError()
        {
            // Generic contact form error with an empty label.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ContactUs, AnalyticsConst.Action.ContactUs.ContactFormError, string.Empty);
        }

        public static void ContactFormSubmitSuccess()
        {
            // This group's only plain event is the success; no plain submit event exists here.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.ContactUs.ContactFormSubmitSuccess);
        }

        //Settings

        public static void CE_SettingsPushNotificationToggle(string status)
        {
            // The caller's status is appended straight after the PushNotificationToggle constant
            // to form the action; "On" gives the constant followed by "On". A null status leaves
            // the bare constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Settings, AnalyticsConst.Action.Settings.PushNotificationToggle + status, string.Empty);
        }

        public static void SettingsPushNotificationToggle(string status)
        {
            // Same appending onto the SettingsPushNotification event prefix. Callers should pass
            // the same status to both toggle methods so the records agree.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Settings.SettingsPushNotification + status);
        }

        //Privacy

        public static void CE_PrivacyLinkTap(string link)
        {
            // The caller's link text comes first and the LinkTap constant follows, the reverse of
            // the settings toggle order. A null link logs only the constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Privacy, link + AnalyticsConst.Action.Privacy.LinkTap, string.Empty);
        }

        //Lease Agreement
        public static void CE_AgreementView()
        {
            // Agreement view in category-action form. LeaseAgreementView logs the plain event.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lease, AnalyticsConst.Action.Lease.AgreementView, string.Empty);
        }

        public static void LeaseAgreementView()
        {
            // Plain agreement view event from the Lease event group.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Lease.AgreementView);
        }

        public static void CE_AgreementDownloadLinkTap()
        {
            // Download tap; the plain event comes from LeaseAgreementDownload.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lease, AnalyticsConst.Action.Lease.AgreementDownloadLink, string.Empty);
        }

        public static void LeaseAgreementDownload()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Lease.AgreementDownload);
        }

        public static void CE_AgreementDownloadModal()
        {
            // Logs the DownloadSuccessModal action. It has no plain-event counterpart.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lease, AnalyticsConst.Action.Lease.DownloadSuccessModal, string.Empty);
        }

        public static void CE_AgreementSignView()
        {
            // Signing-screen view; the plain counterpart is AgreementSignView below.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lease, AnalyticsConst.Action.Lease.AgreementSignView, string.Empty);
        }

        public static void AgreementSignView()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Lease.AgreementSignView);
        }

        public static void CE_AgreementSignSuccess()
        {
            // Successful signing in category-action form; it pairs with AgreementSignSuccess.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lease, AnalyticsConst.Action.Lease.AgreementSignSuccess, string.Empty);
        }

        public static void AgreementSignSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Lease.AgreementSignSuccess);
        }

        //Full Version Requirement

        public static void EcommercePurchase(string value, string transactionID, string tax = "")
        {
            // Calls a seven-argument overload: three empty strings, a literal "$", then value,
            // transactionID and tax in that order. All are strings and none is parsed or checked
            // here. tax defaults to an empty string, not null.
            firebaseAnalytics.LogEvent("", "", "", "$", value, transactionID, tax);
        }

        // Generic Modal

        public static void CE_GenericModelView(string action, string label)
        {
            // The category slot holds the fixed Generic_Name constant from ModelPopupName instead
            // of a Category constant. Both action and label come from the caller, so any popup can
            // be recorded without a dedicated method.
            firebaseAnalytics.LogEvent(AnalyticsConst.ModelPopupName.Generic_Name, action, label);
        }

        //Schedule Installation

        public static void CE_ScheduleInstallationView()
        {
            // Installation scheduling is logged under the Home category, in category-action form
            // only.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.ScheduleInstallationModalView, string.Empty);
        }

        public static void CE_ScheduleInstallationLinkTap()
        {
            // Link tap from the same installation scheduling flow, also under Home.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.ScheduleInstallationLinkTap, string.Empty);
        }

        //Schedule Calibration

        public static void CE_CalibrationServiceOrderedView()
        {
            // Calibration views use the Home category; no plain events exist for them.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.CalibrationServiceOrderedView, string.Empty);
        }

        public static void CE_ScheduleCalibrationView()
        {
            // Schedule-calibration view, distinct from the service-ordered view above by action
            // constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.ScheduleCalibrationView, string.Empty);
        }
        
        //Report Maintenance

        public static void ReportMaintenanceFormSubmit()
        {
            // Plain submit event from the ReportMaintenance event group.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.ReportMaintenance.FormSubmit);
        }

        public static void CE_ReportMaintenanceFormSubmit()
        {
            // Category-action form of the same submit.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ReportMaintenance, AnalyticsConst.Action.ReportMaintenance.FormSubmit, string.Empty);
        }

        public static void ReportMaintenanceFormSubmitSuccess()
        {
            // Plain success event; it pairs with the CE_ method below.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.ReportMaintenance.FormSubmitSuccess);
        }

        public static void CE_ReportMaintenanceFormSubmitSuccess()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ReportMaintenance, AnalyticsConst.Action.ReportMaintenance.FormSubmitSuccess, string.Empty);
        }

        // Lockout

        public static void LockoutAccept()
        {
            // Logs the LockoutSubmit event, while CE_LockoutAccept uses the LockoutAccept action,
            // so the two records carry different names for one accept.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Lockout.LockoutSubmit);
        }

        public static void CE_LockoutAccept()
        {
            // Category-action form of the lockout accept.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lockout, AnalyticsConst.Action.Lockout.LockoutAccept, string.Empty);
        }

        public static void LockoutCancel()
        {
            // Plain cancel event; here the event and action constants share the LockoutCancel
            // name.
            firebaseAnalytics.LogEvent(AnalyticsConst.Event.Lockout.LockoutCancel);
        }

        public static void CE_LockoutCancel()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Lockout, AnalyticsConst.Action.Lockout.LockoutCancel, string.Empty);
        }

        // Service Center

        public static void CE_ServiceCenterSearchTap()
        {
            // Service-center taps are logged only in category-action form with empty labels.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ServiceCenter, AnalyticsConst.Action.ServiceCenter.SearchClick, string.Empty);
        }

        public static void CE_ServiceCenterDirectionTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ServiceCenter, AnalyticsConst.Action.ServiceCenter.DirectionClick, string.Empty);
        }

        public static void CE_ServiceCenterChangeTap()
        {
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ServiceCenter, AnalyticsConst.Action.ServiceCenter.ChangeClick, string.Empty);
        }

        public static void CE_ServiceCenterChangeDirectionTap()
        {
            // Direction tap from the change flow, kept apart from the plain direction tap by its
            // action constant.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ServiceCenter, AnalyticsConst.Action.ServiceCenter.ChangeDirectionClick, string.Empty);
        }

        public static void CE_ServiceCenterChangeSubmitTap()
        {
            // Submit tap ending the change flow.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.ServiceCenter, AnalyticsConst.Action.ServiceCenter.ChangeSubmitClick, string.Empty);
        }

        public static void CE_ServiceCenterFindLinkTap()
        {
            // Logged under the Home category with the Home.FindLinkTap action, not under
            // ServiceCenter, even though it sits with the service-center methods.
            firebaseAnalytics.LogEvent(AnalyticsConst.Category.Home, AnalyticsConst.Action.Home.FindLinkTap, string.Empty);
        }


    }
}
