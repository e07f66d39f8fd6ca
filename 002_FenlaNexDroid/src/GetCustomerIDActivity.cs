/*
 * Runs the screen where a user asks for their customer ID by email. OnCreate styles the window and
 * fills GetCustomerIDControl before it wires the handlers. Send hides the keyboard, shows
 * progress, remembers the trimmed email in _emailText and passes it to ViewModelGetCustomerID. On
 * success, OpeartaionEvent dismisses progress, fills the remembered email into the returned
 * message, shows a non-cancelable alert whose Ok opens SignUpActivity, and clears the field;
 * otherwise it writes the message to the error view. The sign-in and sign-up links navigate away
 * and finish this screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Fenlanex;

namespace FenlaNex.Droid
{
    [Activity(Label = "CustomerID", ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize, HardwareAccelerated = true)]
    public class GetCustomerIDActivity : Android.Support.V7.App.AppCompatActivity
    {
        VectoreDrawablePreLollipop _vectorDrawable;
        Fenlanex.ViewModelGetCustomerID _viewModelGetCustomerID;
        Progress _progress;
        GetCustomerIDControl _control;
        /// <summary>
        /// The builder is created on first use and reused for later alerts. Each call therefore
        /// overwrites its title, message and button before showing.
        /// </summary>
        private Android.Support.V7.App.AlertDialog.Builder alert;
        /// <summary>
        /// Holds the email exactly as it was sent. It is read back when the success message
        /// arrives, so the placeholder gets the address the request used even though the field is
        /// cleared or edited afterwards.
        /// </summary>
        private string _emailText;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetBackgroundDrawableResource(Resource.Drawable.main_theme_bg);
            SetContentView(Resource.Layout.activity_customerid);
            // Same status bar setup as the other screens: it applies only on Lollipop and later,
            // and it adds LightStatusBar while keeping the existing visibility flags.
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
            // Clears any error from an earlier attempt each time the screen returns, and reports
            // the screen to analytics.
            ResetErrorTextView();
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.CustomerID, null);
        }

        void SetRightAndReservedText()
        {
            _control.TextViewCopyRight.Text = AppConstant.FENLANEX_ALL_RIGHTS_RESERVED;
        }

        void UIReference()
        {
            LogEvent.SetContext(this);
            _progress = new Progress(this);
            _control = new GetCustomerIDControl(this);
            _control.SetReference();
            _vectorDrawable = new VectoreDrawablePreLollipop();
            _viewModelGetCustomerID = new Fenlanex.ViewModelGetCustomerID();
            // An email passed under Constants.PrefEmail pre-fills the field. Handlers are attached
            // afterwards in UIClickevent, so this does not trigger the validation icon.
            string email = Intent.GetStringExtra(Constants.PrefEmail);

            if (!string.IsNullOrEmpty(email))
            {
                _control.EditTextemail.Text = email;
            }
        }

        void UIClickevent()
        {

            _control.TextViewSignIn.Click += TextViewSignIn_Click;
            _control.TextViewSignUp.Click += TextViewSignUp_Click;
            _control.ButtonSend.Click += ButtonSend_Click;
            _control.EditTextemail.AfterTextChanged += EditTextEmail_AfterTextChanged;

            _viewModelGetCustomerID.OpeartaionEvent += ViewModelGetCustomerID_OpeartaionEvent;
        }

        void ViewModelGetCustomerID_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            try
            {
                var errorMessage = string.Empty;
                _progress.Dismiss();
                if (e.Result == 0 && _viewModelGetCustomerID.IsSuccess)
                {
                    string message = e.Message.Replace("@@", _emailText);

                    ShowOkAlert(message);

                    // The field is cleared once the alert is open; the address used remains in
                    // _emailText.
                    _control.EditTextemail.Text = string.Empty;
                }
                else
                {
                    errorMessage = e.Message;
                }

                // An empty failure message leaves the previous error text in place.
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

        void MDialog_ImageViewCloseClick(object sender, DialogEventArg e)
        {
            StartActivity(new Intent(this, typeof(LoginActivity)));
            Finish();
        }

        private void EditTextEmail_AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e)
        {
            try
            {
                // Runs after every edit. A valid address clears the error and shows the email
                // icon; anything else removes all four compound drawables.
                bool isMatch = Validation.IsEmailValid(_control.EditTextemail.Text);
                if (isMatch)
                {
                    ResetErrorTextView();
                    _vectorDrawable.SetVectorForPreLollipop(_control.EditTextemail, Resource.Drawable.ic_email_d, this, 2);
                }
                else
                {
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
                AppManager.getInstance().hideKeyBoard(this);
                _progress.Show();
                GetCustomerIDModel model =
                    new GetCustomerIDModel() { EmailAddress = _control.EditTextemail.Text.Trim() };
                // The trimmed text is read a second time for _emailText. Both reads happen before
                // the service call, so the model and the stored value match.
                _emailText = _control.EditTextemail.Text.Trim();
                _viewModelGetCustomerID.GetCustomerIDServiceCall(model);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);

            }
        }

        void TextViewSignUp_Click(object sender, EventArgs e)
        {
            // Uses the application context, then finishes, so Back from sign-up skips this screen.
            StartActivity(new Intent(Android.App.Application.Context, typeof(SignUpActivity)));
            Finish();
        }

        void TextViewSignIn_Click(object sender, EventArgs e)
        {
            // GotoLogin already calls Finish itself before this line runs.
            GotoLogin();
            Finish();
        }

        void ResetErrorTextView()
        {
            _control.TextViewError.Text = string.Empty;
        }


        private void ShowOkAlert(string message)
        {
            try
            {
                // A custom title view is built for the alert. It shows title_customeridsent
                // centered in 20-size bold black text, with padding of 10, 10, 10 and 5 pixels.
                TextView title = new TextView(this);
                title.SetText(Resource.String.title_customeridsent);
                title.Gravity = GravityFlags.Center;
                title.TextSize = 20;
                title.SetTextColor(Android.Graphics.Color.Black);
                title.SetPadding(10, 10, 10, 5);
                title.SetTypeface(title.Typeface, Android.Graphics.TypefaceStyle.Bold);


                if (alert == null)
                {
                    alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                }

                alert.SetCustomTitle(title);
                // SetTitle receives the same string that the custom title view displays.
                alert.SetTitle(GetString(Resource.String.title_customeridsent));
                alert.SetMessage(message);
                // The alert is not cancelable, so Back and outside taps leave it open. Ok is the
                // only button set, and it leads to SignUpActivity.
                alert.SetCancelable(false);
                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    GotoSignUp();
                });
                var dialog = alert.Show();
                // The message view is looked up under the platform id Android.Resource.Id.Message
                // after Show, once the dialog's views exist. It is centered to match the title.
                var messageText = dialog.FindViewById<TextView>(Android.Resource.Id.Message);
                messageText.Gravity = GravityFlags.Center;
            }
            catch (Exception e)
            {
                LogWrapper.Info(e.Message);
            }
        }

        public void GotoSignUp()
        {
            Intent i = new Intent(this, typeof(SignUpActivity));
            // ClearTop closes any activities above an existing SignUpActivity in the task, and
            // this screen finishes after starting it.
            i.SetFlags(ActivityFlags.ClearTop);
            StartActivity(i);
            Finish();

        }

        public void GotoLogin()
        {
            // Login uses the same pattern: ClearTop, start the activity, then finish this screen.
            Intent i = new Intent(this, typeof(LoginActivity));
            i.SetFlags(ActivityFlags.ClearTop);
            StartActivity(i);
            Finish();
        }
    }
}
