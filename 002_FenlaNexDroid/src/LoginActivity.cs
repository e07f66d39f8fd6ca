/*
 * Runs the login screen. It wires view events from LoginControl, sends credentials through
 * SignInViewModel, and routes the user when that model raises its completion event. A successful
 * sign-in with a validated email stores the customer and user IDs, then opens the change-password
 * screen or, depending on the tutorial flag, the main or get-started screen. An unvalidated email
 * opens a verify dialog whose resend request goes through ViewModelResendEmailValidation. Each
 * OnResume clears the form, then either refills remembered credentials or skips the form when the
 * logout flag is false.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Opengl;
using Android.OS;
using Android.Provider;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using static Android.Widget.CompoundButton;
using Uri = Android.Net.Uri;
using static Android.Views.View;
using Android.Preferences;


namespace FenlaNex.Droid
{
    [Activity(Label = "LoginActivity", ScreenOrientation = ScreenOrientation.Portrait, HardwareAccelerated = true, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class LoginActivity : AppCompatActivity, FingerprintAuthenticationDialogFragment.IOnAuthenticateResponse
    {
        #region - Class members: -
        /// <summary>
        /// Holds the view references. It is created in ObjectInitialize, but its views are only
        /// filled by SetReference in UIReference, so that order must hold.
        /// </summary>
        private LoginControl _control;
        private Progress _progress;
        private ISharedPreferences _preferences;
        private ViewModelResendEmailValidation _viewModelResendEmailValidation;
        private SignInViewModel _viewModelSignIn;
        /// <summary>
        /// Used to clear the OAuthToken table before each login attempt.
        /// </summary>
        private DataLayer _dataLayer;
        private TextView _textViewCopyRight;
        #endregion - end Class members: -

        #region - Override method: -
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Any setup exception is logged and swallowed, and the activity keeps whatever was
            // initialised before the failure.
            try
            {
                System.Console.WriteLine("Second call OnResume");
                base.OnCreate(savedInstanceState);

                Window.SetBackgroundDrawableResource(Resource.Drawable.background);
                SetContentView(Resource.Layout.login_layout);
                // Same status-bar setup as the welcome screen, but with a white status bar and
                // dark icons, and without the light navigation bar bit.
                if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
                {
                    Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
                    Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                    Window.SetStatusBarColor(Android.Graphics.Color.White);
                    var decor = Window.DecorView;
                    var flags = (int)decor.SystemUiVisibility;
                    flags |= (int)Android.Views.SystemUiFlags.LightStatusBar;
                    decor.SystemUiVisibility = (Android.Views.StatusBarVisibility)flags;
                }
                ObjectInitialize();
                UIReference();
            }
            catch (Exception e)
            {
                LogWrapper.Info(e.Message);
            }
        }
        protected override void OnResume()
        {
            base.OnResume();
            // ResetUI must run before RememberPreference; in the other order, the remembered email
            // and password would be wiped right after being filled in.
            ResetUI();
            RememberPreference();
        }

        #endregion - end: Override method -

        #region -  Private methods  -
        private void ObjectInitialize()
        {
            LogEvent.SetContext(this);
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.LogIn);
            _preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            _progress = new Progress(this);
            _control = new LoginControl(this);
            _dataLayer = new DataLayer();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _viewModelSignIn = new SignInViewModel();
            _viewModelSignIn.OpeartaionEvent += ViewModelSignIn_opeartaionEvent;
            _viewModelResendEmailValidation = new ViewModelResendEmailValidation();
            _viewModelResendEmailValidation.OperationEvent += ViewModelResendEmailValidation_opeartaionEvent;

        }

        private void UIReference()
        {
            _control.SetReference();
            _control.SignUpTextView.Click += TextViewSignUp_Click;
            _control.ForgotPasswordTextView.Click += TextViewForgotPassword_Click;
            _control.LoginButton.Click += ButtonLogin_Click;
            _control.RememberMeCheckBox.CheckedChange += ActionRememberMeCheckBoxCheckedChange;
            _control.PasswordEditText.FocusChange += EditTextPassword_FocusChange;
            _control.GetQuoteTextView.Click += TextViewGetQuote_Click;
            _textViewCopyRight = FindViewById<TextView>(Resource.Id.btnSignup);
            SetRightAndReservedText();
        }

        private void SetRightAndReservedText()
        {
            _textViewCopyRight.Text = AppConstant.FENLANEX_ALL_RIGHTS_RESERVED;
        }
        private void ActionRememberMeCheckBoxCheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            try
            {
                // Unchecking also blanks the saved email and password, so RememberPreference has
                // nothing to restore. Checking only sets the flag; the credentials themselves are
                // written by SetPrefrencedata on each login tap.
                _preferences.Edit().PutBoolean(Constants.PrefIsRemember, e.IsChecked).Apply();
                if (!e.IsChecked)
                {
                    _preferences.Edit().PutString(Constants.PrefEmail, string.Empty).Apply();
                    _preferences.Edit().PutString(Constants.PrefPassword, string.Empty).Apply();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        private void TextViewGetQuote_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.CE_GetQuoteClick();
                var uri = Uri.Parse("https://www.quote-portal.example/mobileapp-quote/");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void EditTextPassword_FocusChange(object sender, FocusChangeEventArgs e)
        {
            // The email is checked when focus moves into the password field, so a bad address is
            // flagged before submit.
            if (e.HasFocus)
            {
                SetEmailAlert();
            }
        }
        private void SetEmailAlert()
        {
            try
            {
                // A non-empty result from CheckValidEmail is an error message and marks the field
                // with the error background. A null or empty result counts as valid here and
                // restores the normal background.
                string emailError = _viewModelSignIn.CheckValidEmail(_control.UserNameEditText.Text.Trim());
                if (!string.IsNullOrEmpty(emailError))
                {
                    _control.ErrorTextView.Text = emailError;
                    _control.UserNameEditText.SetBackgroundResource(Resource.Drawable.background_rounded_error);
                }
                else
                {
                    _control.ErrorTextView.Text = string.Empty;
                    _control.UserNameEditText.SetBackgroundResource(Resource.Drawable.background_rounded);
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
        private void ViewModelResendEmailValidation_opeartaionEvent(object sender, OperationEventArgs e)
        {
            try
            {
                // Dismisses the progress shown by MDialog_EventSendResponse. Only a non-empty
                // message is shown, in the same error view used for login failures.
                _progress.Dismiss();
                if (!string.IsNullOrEmpty(e.Message))
                {
                    _control.ErrorTextView.Text = e.Message;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Opeartaions the event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ViewModelSignIn_opeartaionEvent(object sender, OperationEventArgs e)
        {
            string strError = string.Empty;
            try
            {
                _progress.Dismiss();
                // There are three outcomes. ERROR with a message is logged as a field error, OK
                // continues to SetSignInResponse, and anything else is logged as a submit error.
                // Example: Result ERROR with Message "" fails the first test and the OK test, so
                // it falls to the else branch, where strError stays empty and the error view keeps
                // its old text.
                if (!string.IsNullOrEmpty(e.Message) && e.Result == (int)RequestManager.Results.ERROR)
                {
                    strError = e.Message;
                    LogEvent.CE_LoginFormFieldError(strError);
                }
                else if (e.Result == (int)RequestManager.Results.OK)
                {
                    SetSignInResponse();
                }
                else
                {
                    strError = e.Message;
                    LogEvent.CE_LoginFormSubmitError(strError);
                }
                // Only a non-empty error replaces the view text; the OK path leaves the error view
                // unchanged.
                if (!string.IsNullOrEmpty(strError))
                {
                    _control.ErrorTextView.Text = strError;
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Sets the sign in response.
        /// </summary>
        private void SetSignInResponse()
        {
            try
            {
                // IsEmailValidated is read from the view model after an OK result; false opens the
                // verify-email dialog instead of logging in.
                if (_viewModelSignIn.IsEmailValidated)
                {
                    AuthenticateUserResponse();
                }
                else
                {
                    FragmentVerifyEmailDialog();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Authenticates the user response.
        /// </summary>
        private void AuthenticateUserResponse()
        {
            try
            {
                LogEvent.LoginFormSubmitSuccess();
                LogEvent.CE_LoginFormSubmitSuccess();
                // The IDs and the remember flag are written before any navigation, so they are in
                // preferences when the next screen starts.
                AuthenticateUserPrefrences();
                // The change-password path does not call Finish, so login stays on the back stack;
                // the main-screen paths finish it.
                if (_viewModelSignIn.IsPasswordChangeRequired)
                {
                    GotoChangePasswordActivity();
                }
                else
                {
                    GotoMainActivity();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// Authenticates the user prefrences.
        /// </summary>
        private void AuthenticateUserPrefrences()
        {
            _preferences.Edit().PutInt(Constants.PrefCustomerID, _viewModelSignIn.CustomerID).Apply();
            _preferences.Edit().PutString(Constants.PrefUserId, _viewModelSignIn.UserID).Apply();
            _preferences.Edit().PutBoolean(Constants.PrefIsRemember, _control.RememberMeCheckBox.Checked).Apply();
        }

        /// <summary>
        /// Texts the view forgot password click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void TextViewForgotPassword_Click(object sender, EventArgs e)
        {
            LogEvent.CE_ForgotPasswordClick();
            var intent = new Intent(this, typeof(ForgotPasswordActivity));
            // The username is passed only when CheckValidEmail returns exactly null. The check
            // uses the untrimmed text, while the trimmed value is what is sent.
            if (_viewModelSignIn.CheckValidEmail(_control.UserNameEditText.Text) == null)
            {
                intent.PutExtra(Constants.PrefEmail, _control.UserNameEditText.Text.Trim());
            }

            StartActivity(intent);
        }


        /// <summary>
        /// Texts the view sign up click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void TextViewSignUp_Click(object sender, EventArgs e)
        {
            LogEvent.CE_SignUpLinkClick();
            StartActivity(new Intent(this, typeof(SignUpActivity)));
        }

        /// <summary>
        /// Buttons the login click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ButtonLogin_Click(object sender, EventArgs e)
        {
            try
            {
                SetAnaliticEventForLoginButton();

                // Removes any stored OAuth token rows before a new attempt.
                _dataLayer.ClearTable(new ClearTabel(), "OAuthToken");
                // The Android ID is both saved to preferences and sent as the login DeviceID.
                string androidId = Android.Provider.Settings.Secure.GetString(this.ContentResolver,
                                                        Android.Provider.Settings.Secure.AndroidId);
                // The email, the ciphered password and the device ID are written on every tap,
                // before the result is known and whether or not Remember me is checked.
                // RememberPreference reads them back only when the remember flag is set.
                SetPrefrencedata(androidId);
                _progress.Show();
                // Shows any email error, but its result does not stop the request that follows.
                SetEmailAlert();
                // Both fields are trimmed, so leading or trailing spaces typed in a password are
                // not sent.
                LoginModel loginModelRequest = new LoginModel
                {
                    UserName = _control.UserNameEditText.Text.Trim(),
                    Password = _control.PasswordEditText.Text.Trim(),
                    DeviceID = androidId
                };
                _viewModelSignIn.SingInServiceCall(loginModelRequest);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        private void SetPrefrencedata(string androidId)
        {
            _preferences.Edit().PutString(Constants.PrefEmail, _control.UserNameEditText.Text.Trim()).Apply();
            _preferences.Edit().PutString(Constants.PrefPassword, PasswordCipher.Encrypt(_control.PasswordEditText.Text.Trim())).Apply();
            _preferences.Edit().PutString(Constants.PrefDeviceID, androidId).Apply();
        }
        private void SetAnaliticEventForLoginButton()
        {
            LogEvent.LoginFormSubmit();
            LogEvent.CE_LoginFormSubmit();
            AppManager.getInstance().hideKeyBoard(this);
        }
        private void FragmentVerifyEmailDialog()
        {
            LogEvent.CE_LoginModelEmailRequire();
            var dialog = new DialogFragmentVerifyEmail();
            dialog.EventSendResponse += MDialog_EventSendResponse;
            // The dialog is shown with an empty tag; its response triggers a resend of the
            // validation email.
            dialog.Show(SupportFragmentManager, "");
        }

        /// <summary>
        /// M dialog event send response.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void MDialog_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
            try
            {
                LogEvent.CE_LoginModelResendTap();
                _progress.Show();
                // Built from the field text as it stands when the dialog responds.
                ResendEmailValidationModel model = new ResendEmailValidationModel
                {
                    EmailAddress = _control.UserNameEditText.Text.Trim(),
                    Password = _control.PasswordEditText.Text.Trim(),
                };
                _viewModelResendEmailValidation.ResendEmailValidationServiceCall(model);
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
        /// <summary>
        /// Gotoes the main activity.
        /// </summary>
        private void GotoMainActivity()
        {
            try
            {
                // Defaults to false, so a user who has never seen ActivityGetStarted is sent there
                // first.
                if (_preferences.GetBoolean(Constants.PrefIsTutorialShown, false))
                {
                    GotoActivityMain();
                }
                else {
                    GotoActivityGetStarted();
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }
        private void GotoActivityMain()
        {
            var intent = this.Intent;
            Intent act = new Intent(this, typeof(ActivityMain));
            // Notification IDs from the launching intent are forwarded to ActivityMain.
            // GetStringExtra yields null for a missing key, so null values are forwarded in that
            // case.
            if (intent != null && intent.Extras != null)
            {
                var notificationTemplateId = intent.GetStringExtra("NotificationTemplateId");
                act.PutExtra("NotificationTemplateId", notificationTemplateId);
                var notificationId = intent.GetStringExtra("NotificationId");
                act.PutExtra("NotificationId", notificationId);
            }
            // ClearTop followed by Finish keeps the login screen out of the back stack after
            // routing.
            act.SetFlags(ActivityFlags.ClearTop);
            StartActivity(act);
            Finish();
        }

        private void GotoActivityGetStarted()
        {
            var act = new Intent(this, typeof(ActivityGetStarted));
            act.SetFlags(ActivityFlags.ClearTop);
            StartActivity(act);
            Finish();
        }

        /// <summary>
        /// Gotoes the change password activity.
        /// </summary>
        private void GotoChangePasswordActivity()
        {
            var intent = new Intent(this, typeof(ChangePasswordActivity));
            StartActivity(intent);
        }
        /// <summary>
        /// Fingerprint success callback. It stores the current fields as the bound credentials,
        /// with the password passed through PasswordCipher, then reads them back into the fields.
        /// It then clicks the login button, so the normal ButtonLogin_Click flow runs.
        /// </summary>
        public void OnSuccess()
        {
            _preferences.Edit().PutBoolean(Constants.PrefIsFingerRegistered, true).Apply();
            _preferences.Edit().PutString(Constants.PrefFingerBindedId, _control.UserNameEditText.Text.Trim()).Apply();
            _preferences.Edit().PutString(Constants.PrefFingerBindedPassword, PasswordCipher.Encrypt(_control.PasswordEditText.Text.Trim())).Apply();
            _control.UserNameEditText.Text = _preferences.GetString(Constants.PrefFingerBindedId, string.Empty);
            _control.PasswordEditText.Text = PasswordCipher.Decrypt(_preferences.GetString(Constants.PrefFingerBindedPassword, string.Empty));
            _control.LoginButton.PerformClick();
        }

        #endregion - end: Private methods -

        #region - Utility methods: -
        private void ResetUI()
        {
            // Clears stale errors and both credential fields on every resume; RememberPreference
            // refills them afterwards when needed.
            _control.ErrorTextView.Text = string.Empty;
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.LogIn);
            _control.UserNameEditText.Text = string.Empty;
            _control.PasswordEditText.Text = string.Empty;
            _control.UserNameEditText.SetBackgroundResource(Resource.Drawable.background_rounded);
        }
        /// <summary>
        /// Reference the remember preference.
        /// </summary>
        private void RememberPreference()
        {
            // The default is true, so a missing flag counts as logged out. Only an explicit false
            // skips the form, and the return skips the refill.
            if (!_preferences.GetBoolean(Constants.PrefIsLogout, true))
            {
                GotoMainActivity();
                return;
            }
            if (_preferences.GetBoolean(Constants.PrefIsRemember, false))
            {
                _control.UserNameEditText.Text = _preferences.GetString(Constants.PrefEmail, string.Empty);
                // Decrypt reverses the Encrypt applied when SetPrefrencedata saved the password.
                _control.PasswordEditText.Text = PasswordCipher.Decrypt(_preferences.GetString(Constants.PrefPassword, string.Empty));
                _control.RememberMeCheckBox.Checked = true;
            }
        }
        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {

        }
        #endregion - Utility methods: -
    }
}
