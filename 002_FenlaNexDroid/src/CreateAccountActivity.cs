/*
 * Collects the new login's e-mail and passwords and sends them to CreateAccountViewModel. The
 * request also carries the identity details the earlier sign-up step stored in SingletonSession.
 * OnCreate sets the layout first, then builds the control holder, progress dialog and view model,
 * and then wires the clicks. The submit handler shows progress and starts the call. The view model
 * reports back through OpeartaionEvent, whose handler returns to the UI thread, dismisses
 * progress, and either shows the success alert or writes the message into the error text.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Second sign-up step: the customer found by SignUpActivity (kept in SingletonSession) picks
    /// the e-mail and password of the new login. Success goes to LoginActivity; "Start Over" goes
    /// back to a fresh SignUpActivity.
    /// </summary>
    [Activity(Label = "Create Account", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = Android.Views.SoftInput.AdjustResize)]
    public class CreateAccountActivity : AppCompatActivity
    {
        //fields
        CreateAccountControl _control;
        /// <summary>
        /// Created once in OnCreate. Its OpeartaionEvent is the only path by which results come
        /// back.
        /// </summary>
        CreateAccountViewModel _viewModelCreateAccount;
        /// <summary>
        /// Shown on submit and dismissed in the event handler.
        /// </summary>
        Progress _progress;
        /// <summary>
        /// Rebuilt each time the success alert is shown.
        /// </summary>
        Android.Support.V7.App.AlertDialog.Builder _alertDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetBackgroundDrawableResource(Resource.Drawable.background_new);
            // Must run before ObjectInitialization, because SetReference looks the widgets up in
            // this layout.
            SetContentView(Resource.Layout.activity_createaccount);
            ObjectInitialization();
            UIClickEvents();
        }

        protected override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen(this, AnalyticsConst.ScreenName.CreateAccount, null);
        }

        void ObjectInitialization()
        {
            // Gives the analytics wrapper this activity before any of the screen's logging calls.
            LogEvent.SetContext(this);
            _control = new CreateAccountControl(this);
            _control.SetReference();
            _control.TextViewCopyRight.Text = AppConstant.FENLANEX_ALL_RIGHTS_RESERVED;
            // The e-mail on file for the customer is offered as the login e-mail.
            _control.EditTextemail.Text = SingletonSession.Instance.EmailAddress;
            _progress = new Progress(this);
            _viewModelCreateAccount = new CreateAccountViewModel();
            _viewModelCreateAccount.OpeartaionEvent += ViewModelCreateAccount_OpeartaionEvent;
        }

        void UIClickEvents()
        {
            _control.ButtonCreateAccount.Click += ButtonCreateAccount_Click;
            _control.TextViewStartOver.Click += TextViewStartOver_Click;
        }

        //Event
        void ButtonCreateAccount_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.CreateAccountFormSubmit();
                LogEvent.CE_CreateAccountFormSubmit();
                AppManager.getInstance().hideKeyBoard(this);
                // Clears the previous attempt's error before the new request.
                _control.TextViewError.Text = string.Empty;
                _progress.Show();
                // Set by the sign-up step. If it is null, reading CustomerID throws, the catch
                // below logs it, and no request is sent.
                SignUpModel signUpModel = SingletonSession.Instance.SessionSignUpModel;
                // All three text fields are trimmed, so a password typed as " abc " is sent as
                // "abc".
                CreateAccountModel model = new CreateAccountModel()
                {
                    EmailAddress = _control.EditTextemail.Text.Trim(),
                    Password = _control.EditTextPassword.Text.Trim(),
                    ConfirmPassword = _control.EditTextConfirmPassword.Text.Trim(),
                    CustomerID = signUpModel.CustomerID,
                    Last4SSN = signUpModel.Last4SSN,
                    PostalCode = signUpModel.PostalCode,
                    DOB = signUpModel.DOB
                };
                // Validation and the server call happen in the view model; the outcome arrives
                // only through OpeartaionEvent.
                _viewModelCreateAccount.CreateAccountServicecall(model);
            }
            catch (Exception ex)
            {
                // Failures here are only logged; the user sees no message.
                LogWrapper.Info(ex.Message);
            }
        }

        void TextViewStartOver_Click(object sender, EventArgs e)
        {
            LogEvent.CE_CreateAccountStartOverLinkTap();
            // ClearTop closes the sign-up screen below and opens it again with empty fields.
            var intent = new Intent(this, typeof(SignUpActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Operation 0 is a validation message, 3 is offline, 1 is the server's reply.
        /// </summary>
        void ViewModelCreateAccount_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            // Widgets may only be touched on the UI thread, and the event may arrive on another
            // thread.
            RunOnUiThread(() =>
            {
                try
                {
                    _progress.Dismiss();
                    // Result 0 only means the call completed. Whether an account was made is
                    // checked in CreateAccountResponse.
                    if (e.Result == 0)
                    {
                        CreateAccountResponse();
                    }
                    else
                    {
                        // Both kinds of failure show the same text and differ only in the
                        // analytics event logged.
                        if (e.Opeartaion == 0)
                        {
                            LogEvent.CE_CreateAccountFormFieldError(e.Message);
                        }
                        else
                        {
                            LogEvent.CE_CreateAccountFormSubmitError(e.Message);
                        }
                        _control.TextViewError.Text = e.Message;
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Info(ex.Message);
                }
            });
        }

        /// <summary>
        /// An account that was not created (the e-mail already in use, for one) shows the server's
        /// message in the error text.
        /// </summary>
        void CreateAccountResponse()
        {
            var response = _viewModelCreateAccount.CreateAccountAPIResponse;
            // If the response is null, neither branch runs, and with progress already dismissed
            // the screen simply stays as it is.
            if (response != null && response.DATA != null && response.DATA.IsAccountCreated)
            {
                LogEvent.CreateAccountFormSubmitSuccess();
                LogEvent.CE_CreateAccountFormSubmitSuccess();
                // Prefers the server's message and falls back to the app's fixed text when it is
                // missing or empty.
                string message = response.ApiResponse != null && !string.IsNullOrEmpty(response.ApiResponse.Message) ? response.ApiResponse.Message : AppConstant.MSG_POST_CREATE_ACCOUNT_SERRVICE;
                ShowAccountCreatedAlert(message);
            }
            else if (response != null && response.ApiResponse != null)
            {
                LogEvent.CE_CreateAccountFormSubmitError(response.ApiResponse.Message);
                _control.TextViewError.Text = response.ApiResponse.Message;
            }
        }

        /// <summary>
        /// A non-cancelable alert; OK opens the sign-in screen and closes the sign-up screens.
        /// </summary>
        void ShowAccountCreatedAlert(string message)
        {
            LogEvent.CE_CreateAccountModelEventSent();
            _alertDialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            _alertDialog.SetMessage(message);
            _alertDialog.SetCancelable(false);
            _alertDialog.SetPositiveButton("OK", (senderAlert, args) =>
            {
                var intent = new Intent(this, typeof(LoginActivity));
                intent.SetFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                // Finish closes this screen even when no LoginActivity was below it in the stack.
                Finish();
            });
            _alertDialog.Show();
        }
    }
}
