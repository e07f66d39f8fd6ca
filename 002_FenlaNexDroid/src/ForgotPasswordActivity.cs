using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Fenlanex;

namespace FenlaNex.Droid
{
    [Activity(Label = "Forgot Password", ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize, HardwareAccelerated = true)]
    public class ForgotPasswordActivity : Android.Support.V7.App.AppCompatActivity
    {
        VectoreDrawablePreLollipop _vectorDrawable;
        ForgotPasswordViewModel _viewModelForgotPassword;
        Progress _progress;
        ForgotPasswordControl _control;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetBackgroundDrawableResource(Resource.Drawable.main_theme_bg);
            SetContentView(Resource.Layout.activity_forgotpassword);
            // From Lollipop on, the white status bar needs translucency off and system bar drawing
            // on. LightStatusBar is OR-ed into the current flags so the icons stay readable
            // without dropping flags already set.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.White);
                var flags = Window.DecorView.SystemUiVisibility;
                flags |= (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = flags;
            }
            UIReference();
            UIClickevent();
            SetRightAndReservedText();
        }


        protected override void OnResume()
        {
            base.OnResume();
            // The error view is cleared on every resume, so a message from an earlier attempt is
            // gone when the user comes back. The screen name is also reported to analytics each
            // time.
            ResetErrorTextView();
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.ForgotPassword, null);
        }

        void UIReference()
        {
            // LogEvent gets this activity as its context before any of this screen's handlers call
            // LogEvent.
            LogEvent.SetContext(this);
            _progress = new Progress(this);
            _control = new ForgotPasswordControl(this);
            _control.SetReference();
            _vectorDrawable = new VectoreDrawablePreLollipop();
            _viewModelForgotPassword = new ForgotPasswordViewModel();

            // A caller may pass an email under Constants.PrefEmail, and a non-empty value
            // pre-fills the field. The AfterTextChanged handler is attached later in UIClickevent,
            // so pre-filling here does not run the validation icon logic.
            string email = Intent.GetStringExtra(Constants.PrefEmail);

            if (!string.IsNullOrEmpty(email))
            {
                _control.EditTextemail.Text = email;
            }
        }

        void SetRightAndReservedText()
        {
            _control.TextViewCopyRight.Text = AppConstant.FENLANEX_ALL_RIGHTS_RESERVED;
        }


        void UIClickevent()
        {

            _control.TextViewSignIn.Click += TextViewSignIn_Click;
            _control.TextViewSignUp.Click += TextViewSignUp_Click;
            _control.ButtonSend.Click += ButtonSend_Click;
            _control.EditTextemail.AfterTextChanged += EditTextEmail_AfterTextChanged;

            _viewModelForgotPassword.OpeartaionEvent += ViewModelForgotPassword_opeartaionEvent;
        }

        void ViewModelForgotPassword_opeartaionEvent(object sender, OperationEventArgs e)
        {
            try
            {
                var errorMessage = string.Empty;
                _progress.Dismiss();
                // A zero Result goes to ForgotPasswordResponse, which returns an empty string, so
                // nothing is written to the error view. A non-zero Result shows e.Message, and an
                // empty Message leaves the old error text in place.
                if (e.Result == 0)
                {
                    errorMessage = ForgotPasswordResponse();
                }
                else
                {
                    errorMessage = e.Message;
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    _control.TextViewError.Text = errorMessage;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        string ForgotPasswordResponse()
        {
            string message = string.Empty;
            try
            {
                // A zero Result alone does not open the dialog; IsSuccess must also be true.
                // Otherwise no dialog appears and no success events are logged.
                if (_viewModelForgotPassword.IsSuccess)
                {
                    LogEvent.ForgotPasswordFormSubmitSuccess();
                    LogEvent.CE_ForgotPasswordFormSubmitSuccess();
                    LogEvent.CE_ResetPasswordEmailSent();

                    // The dialog is created with an empty bundle and shown under an empty tag on
                    // the support fragment manager.
                    var mDialog = DialogFragmentEmailSent.NewInstance(new Bundle());
                    mDialog.ImageViewCloseClick += MDialog_ImageViewCloseClick;
                    mDialog.Show(SupportFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return message;
        }

        void MDialog_ImageViewCloseClick(object sender, DialogEventArg e)
        {
            StartActivity(new Intent(this, typeof(LoginActivity)));
            // Finishing removes this form, so pressing Back from login does not return to it.
            Finish();
        }

        private void EditTextEmail_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            try
            {
                // Runs after every edit. A valid address clears the error and puts the email icon
                // on the field through VectoreDrawablePreLollipop; anything else removes the icon.
                bool isMatch = Validation.IsEmailValid(_control.EditTextemail.Text);
                if (isMatch)
                {
                    ResetErrorTextView();
                    _vectorDrawable.SetVectorForPreLollipop(_control.EditTextemail, Resource.Drawable.ic_email_d, this, 2);
                }
                else {
                    // Zero ids on all four sides clear every compound drawable on the field, not
                    // just the email icon.
                    _control.EditTextemail.SetCompoundDrawablesWithIntrinsicBounds(0, 0, 0, 0);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void ButtonSend_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.ForgotPasswordFormSubmit();
                LogEvent.CE_ForgotPasswordFormSubmit();
                // The keyboard is hidden and progress shown before the service call. Progress is
                // dismissed in ViewModelForgotPassword_opeartaionEvent when the view model reports
                // back.
                AppManager.getInstance().hideKeyBoard(this);
                _progress.Show();
                ForgotPasswordModel model = new ForgotPasswordModel() { EmailAddress = _control.EditTextemail.Text.Trim() };
                _viewModelForgotPassword.ForgotPasswordServiceCall(model);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void TextViewSignUp_Click(object sender, EventArgs e)
        {
            LogEvent.CE_ForgotPasswordSignUpLinkClick();
            // Sign-up is started with the application context rather than this activity. Finishing
            // here means Back from sign-up does not return to this screen.
            StartActivity(new Intent(Android.App.Application.Context, typeof(SignUpActivity)));
            Finish();
        }

        void TextViewSignIn_Click(object sender, EventArgs e)
        {
            LogEvent.CE_ForgotPasswordLogInLinkClick();
            // Only finishes, so the user returns to whichever activity sits below this one on the
            // back stack.
            Finish();
        }

        void ResetErrorTextView()
        {
            _control.TextViewError.Text = string.Empty;
        }
    }
}
