/*
 * Runs the screen where a user types a new password twice and submits it. OnCreate inflates the
 * layout and styles the status bar. It then fills ChangePasswordControl's view fields before it
 * hooks the reset button, so those fields exist before any handler reads them. A click builds a
 * ChangePasswordModel and hands it to the view model. The view model's OpeartaionEvent comes back
 * here: the handler dismisses the progress indicator and, on a zero result, stores the password in
 * shared preferences and shows a dialog whose close action opens LoginActivity.
 */
using System;
using System.Drawing;
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Runtime;
using Fenlanex;
using Android.Content.PM;
using Android.Content;
using Android.Preferences;
using Android.Text;
using Android.Views;
using Android.Support.V4.Content.Res;

namespace FenlaNex.Droid
{
    [Activity(Label = "ActivityResetPassword", WindowSoftInputMode = Android.Views.SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangePasswordActivity : AppCompatActivity
    {
        ChangePasswordControl _control;
        Progress _progress;
        ChangePasswordViewModel _viewModelChangePassword;
        ViewModelDashboard _viewModelDashboard;
        ISharedPreferences _preferences;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetBackgroundDrawableResource(Resource.Drawable.main_theme_bg);
            SetContentView(Resource.Layout.activity_resetpassword);
            // The window paints its own status bar only from Lollipop on. Translucency is cleared
            // and system bar drawing is enabled so the white color takes effect. LightStatusBar is
            // OR-ed into the current visibility flags, which keeps any flags already set and makes
            // the icons draw dark on the white bar.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.ClearFlags(WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.White);
                var flags = Window.DecorView.SystemUiVisibility;
                flags |= (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                Window.DecorView.SystemUiVisibility = flags;
            }
            // Order matters: UIReference fills the control's view fields, and both UIClickevent
            // and SetRightAndReservedText dereference them.
            UIReference();
            UIClickevent();
            SetRightAndReservedText();
        }

        void UIReference()
        {
            _progress = new Progress(this);
            _control = new ChangePasswordControl(this);
            _control.SetReference();
            _preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            _viewModelDashboard = new ViewModelDashboard();
            _viewModelDashboard.SetDashboardData();
            _viewModelChangePassword = new ChangePasswordViewModel();
            // Results of ChangePasswordServiceCall arrive through this event. Its handler is where
            // the progress shown on a click is dismissed.
            _viewModelChangePassword.OpeartaionEvent += ViewModelChangePassword_OpeartaionEvent;
        }

        void SetRightAndReservedText()
        {
            _control.TextViewCopyRight.Text = AppConstant.FENLANEX_ALL_RIGHTS_RESERVED;
        }


        void UIClickevent()
        {

            _control.ButtonReset.Click += ButtonReset_Click;
        }

        void ButtonReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Progress stays visible until the view model raises OpeartaionEvent. Both entries
                // are trimmed, so "  abc " is sent as "abc". This activity does not compare the
                // two entries itself.
                _progress.Show();
                ChangePasswordModel model =
                    new ChangePasswordModel()
                    {
                        NewPassword = _control.EditTextNewPassword.Text.Trim(),
                        ConfirmPassword = _control.EditTextConfirmPassword.Text.Trim()
                    };
                _viewModelChangePassword.ChangePasswordServiceCall(model);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        void ViewModelChangePassword_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            try
            {
                var message = string.Empty;
                _progress.Dismiss();
                // A Result of 0 counts as success and takes its text from
                // SetChangePasswordResponse. Any other value shows the event's own Message. An
                // empty message leaves the previous error text unchanged rather than clearing it.
                if (e.Result == 0)
                {
                    message = SetChangePasswordResponse();
                }
                else {
                    message = e.Message;
                }

                if (!string.IsNullOrEmpty(message))
                {
                    _control.TextViewError.Text = message;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        string SetChangePasswordResponse()
        {
            string message = string.Empty;
            try
            {
                // The new password is read again from the edit text, not taken from the model that
                // was sent. It is trimmed, passed through PasswordCipher.Encrypt and stored under
                // Constants.PrefPassword, and Apply writes it to disk asynchronously. The dialog
                // opens only if storing does not throw, because both steps share one try block.
                _preferences.Edit().PutString(Constants.PrefPassword, PasswordCipher.Encrypt(_control.EditTextNewPassword.Text.Trim())).Apply();
                DialogFragmentAttention();
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            // The returned string stays empty, so the caller writes nothing to the error view on
            // success.
            return message;
        }

        private void DialogFragmentAttention()
        {
            var bundle = new Android.OS.Bundle();
            // The dialog's text travels in the fragment's Arguments bundle under
            // Constants.ARG_MESSAGE.
            bundle.PutString(Constants.ARG_MESSAGE, AppConstant.MSG_PASSWORD_RESET);
            var myDialogAttention = new DialogFragmentAttention
            {
                Arguments = bundle
            };
            // Tapping the dialog's close image raises imageViewCloseClick, which this activity
            // turns into navigation to the login screen.
            myDialogAttention.imageViewCloseClick += MyDialogAttention_imageViewCloseClick;
            myDialogAttention.Show(SupportFragmentManager, "");
        }

        void MyDialogAttention_imageViewCloseClick(object sender, DialogEventArg e)
        {
            // LoginActivity is started without finishing this activity, so this screen remains on
            // the back stack beneath it.
            StartActivity(new Intent(this, typeof(LoginActivity)));

        }

    }
}
