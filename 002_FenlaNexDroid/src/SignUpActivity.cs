/*
 * Runs the sign-up screen. It collects customer ID, last four SSN, billing zip and date of birth,
 * and submits them as a SignUpModel through SignUpViewModel. The date is validated only when a
 * customer ID is also entered. When the view model raises its operation event, progress is
 * dismissed and either an error is shown or, when the response carries data, the model and
 * returned email go into SingletonSession and CreateAccountActivity opens. A DateEntryTextWatcher
 * is attached to the birth-date field with this activity as its listener.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Text;
using Android.Widget;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    [Activity(Label = "Sign Up", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, HardwareAccelerated = true, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize )]
    public class SignUpActivity : AppCompatActivity, DateEntryTextWatcher.IDateEntryTextWatcherListener
    {
        #region - Class members:
        
        SignUpViewModel _viewModelSignUp;
        Progress _progress;
        SignUpModel _signUpModel;
        SignUpControl _control;
        #endregion - end Class members: -

        #region - Override methods: -

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Setup order matters: SetRightAndReservedText and UIClickEvents use _control, which
            // ObjectInitialization creates and binds. Exceptions are logged and swallowed.
            try
            {
                base.OnCreate(savedInstanceState);
                Window.SetBackgroundDrawableResource(Resource.Drawable.background_new);
                SetContentView(Resource.Layout.SignUpLayout);
                SetStatusBar();
                ObjectInitialization();
                UIClickEvents();
                SetRightAndReservedText();
            }
            catch (Exception e)
            {
                LogWrapper.Info(e.Message);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Clears an error left from an earlier attempt when the user returns, for example from
            // CreateAccountActivity.
            _control.TextViewError.Text = string.Empty;
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.SignUp);
        }

        #endregion - end Override methods: -

        #region -  Private methods  -
        
        private void SetRightAndReservedText()
        {
            _control.TextViewCopyRight.Text = AppConstant.FENLANEX_ALL_RIGHTS_RESERVED;
        }
        private void SetStatusBar()
        {
            try
            {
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
            }
            catch (Exception e)
            {
                LogWrapper.Info(e.Message);
            }
        }

        /// <summary>
        /// Objects the initialization.
        /// </summary>
        private void ObjectInitialization()
        {
            // SetReference must run before any _control view is touched.
            _control = new SignUpControl(this);
            _control.SetReference();
            _progress = new Progress(this);
            LogEvent.SetContext(this);
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.SignUp);
            // One model instance is reused for every submit. Its fields are overwritten each time,
            // and this same instance is stored in SingletonSession on success.
            _signUpModel = new SignUpModel();
        }

        /// <summary>
        /// Uies the click events.
        /// </summary>
        private void UIClickEvents()
        {
            _control.EditTextDob.AddTextChangedListener(new DateEntryTextWatcher(_control.EditTextDob, this));
            _control.TextViewSignIN.Click += MTextViewSignIN_Click;
            _control.ButtonSignUp.Click += ButtonSignUp_Click;
            _control.ButtonGetCustomerID.Click += ButtonGetCustomerID_Click;
            // The view model is created here, before any tap can reach SingUpServiceCall.
            _viewModelSignUp = new SignUpViewModel();
            _viewModelSignUp.OpeartaionEvent += ViewModelSignUp_opeartaionEvent;

        }

        private void ButtonGetCustomerID_Click(object sender, EventArgs e)
        {
            GotoGetCustomerIDActivity();
        }

        private void GotoGetCustomerIDActivity()
        {
            var intent = new Intent (this, typeof(GetCustomerIDActivity));
            StartActivity(intent);
            // Finish removes sign-up from the back stack, so returning from GetCustomerIDActivity
            // does not land here.
            this.Finish();
        }
        private bool IsValidDate(string datestring)
        {
            // The date must exactly match one of these slash or dash patterns, parsed with the
            // en-US culture whatever the device locale.
            string[] formats = { "M/d/yyyy", "M/d/yyyy", "MM/dd/yyyy", "M/d/yyyy", "M/d/yyyy", "M/d/yyyy", "M/d/yyyy", "M/d/yyyy", "MM/dd/yyyy", "M/dd/yyyy",
                     "M-d-yyyy","M-d-yyyy", "MM-dd-yyyy", "M-d-yyyy", "M-d-yyyy", "M-d-yyyy", "M-d-yyyy", "M-d-yyyy", "MM-dd-yyyy", "M-dd-yyyy"};

            DateTime parsedDt;
            if (DateTime.TryParseExact(datestring, formats, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out parsedDt))
            {
                // Today or a future date is rejected. Example: "1/15/1990" parses and returns
                // true, while today's date returns false.
                if (parsedDt.Date >= DateTime.Now.Date)
                {
                    return false;
                }
                else
                {
                    Console.WriteLine("Converted '{0}' to {1}.", datestring, parsedDt);
                    return true;
                }

            }
            else
            {
                Console.WriteLine("Unable to convert '{0}' to a date.", datestring);
                return false;
            }
        }

        #endregion - end: Private methods -

        #region - Other event methods: -


        /// <summary>
        /// Opeartaions the event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        void ViewModelSignUp_opeartaionEvent(object sender, OperationEventArgs e)
        {
            string strError = string.Empty;
            try
            {
                _progress.Dismiss();
                // SHOWALERT is tested before Result, so an alert is shown as an error even when
                // Result is OK.
                if (e.Opeartaion == (int)VerbTypes.SHOWALERT)
                {
                    strError = e.Message;
                    LogEvent.CE_SignUpFormSubmitError(strError);
                }
                else if (e.Result == (int)RequestManager.Results.OK)
                {
                    ServiceSuccess();
                }
                else
                {
                    // Other results show their message without logging an analytics error.
                    strError = e.Message;
                }

                if (!string.IsNullOrEmpty(strError))
                {
                    _control.TextViewError.Text = strError;
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Services the success.
        /// </summary>
        private void ServiceSuccess()
        {
            try
            {
                // Both ApiResponse and DATA must be non-null to continue. A null ApiResponse does
                // nothing, and null DATA shows the API message.
                if (_viewModelSignUp.SignUpAPIResponse.ApiResponse != null)
                {
                    if (_viewModelSignUp.SignUpAPIResponse.DATA != null)
                    {
                        LogEvent.SignUpFormSubmitSuccess();
                        LogEvent.CE_SignUpFormSubmitSuccess();
                        // The same _signUpModel that was submitted is stored, together with the
                        // email returned in DATA, before CreateAccountActivity starts.
                        SingletonSession.Instance.SessionSignUpModel = _signUpModel;
                        SingletonSession.Instance.EmailAddress = _viewModelSignUp.SignUpAPIResponse.DATA.EmailAddress;
                        // This activity is not finished, so Back from CreateAccountActivity
                        // returns here.
                        StartActivity(new Intent(Application.Context, typeof(CreateAccountActivity)));
                    }
                    else
                    {
                        _control.TextViewError.Text = _viewModelSignUp.SignUpAPIResponse.ApiResponse.Message;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Buttons the sign up click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void ButtonSignUp_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckValidation())
                {
                    LogEvent.SignUpFormSubmit();
                    LogEvent.CE_SignUpFormSubmit();
                    AppManager.getInstance().hideKeyBoard(this);
                    _progress.Show();
                    // Example: "12345" gives 12345, while blank or non-numeric text gives -1.
                    _signUpModel.CustomerID = int.TryParse(_control.EditTextCustomerId.Text, out int customerId) ? customerId : -1;
                    // A blank SSN is sent as "0000".
                    _signUpModel.Last4SSN = !string.IsNullOrEmpty(_control.EditTextSSN.Text) ? _control.EditTextSSN.Text : "0000";
                    _signUpModel.PostalCode = _control.EditTextBillingZipCode.Text;
                    _signUpModel.DOB = _control.EditTextDob.Text;
                    // The last four SSN and zip are checked instead when they are used without a customer ID.
                    _signUpModel.isCustFocused = _signUpModel.CustomerID != -1 || string.IsNullOrEmpty(_control.EditTextSSN.Text);
                    // With isCustFocused as set above, ID 12345 with SSN 6789 gives true, no ID
                    // with SSN 6789 gives false, and no ID and no SSN gives true.
                    _viewModelSignUp.SingUpServiceCall(_signUpModel);
                }
                else
                {
                    // Reached only when CheckValidation fails, which needs a filled customer ID
                    // and a date that fails IsValidDate.
                    AppAlertDialog.ShowAlert(this, "Input date is not valid. Please enter correct date.");
                }
            }
            catch (Exception exc)
			{
                LogWrapper.Info(exc.Message);
			}
        }

        /// <summary>
        /// Checks the validation.
        /// </summary>
        /// <returns><c>true</c>, if validation was checked, <c>false</c> otherwise.</returns>
        private bool CheckValidation()
        {
            // The date is checked only when a customer ID and a date are both filled. With no
            // customer ID, any date text passes, and an ID with an empty date passes through the
            // final return. Example: ID "12345" with DOB "13/40/1990" returns false, and no ID
            // with that same DOB returns true.
            if (string.IsNullOrEmpty(_control.EditTextCustomerId.Text) && string.IsNullOrEmpty(_control.EditTextDob.Text))
			{
                return true;
			}
            else if (string.IsNullOrEmpty(_control.EditTextCustomerId.Text) && !string.IsNullOrEmpty(_control.EditTextDob.Text))
            {
                return true;
            }
            else if (!string.IsNullOrEmpty(_control.EditTextCustomerId.Text) && !string.IsNullOrEmpty(_control.EditTextDob.Text) && (!IsValidDate(_control.EditTextDob.Text)))
			{
                return false;
			}
            return true;
        }

        /// <summary>
        /// Buttons the sign in click.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">E.</param>
        private void MTextViewSignIN_Click(object sender, EventArgs e)
        {
            LogEvent.CE_SignUpLoginLinkTap();
            // Finish returns to the screen that opened sign-up; LoginActivity starts it without
            // finishing itself.
            Finish();
        }
        #endregion - end: Other event methods -

        public void onSetText(EditText editText)
        {
        }
    }
}
