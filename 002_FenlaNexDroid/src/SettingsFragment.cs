/*
 * Settings screen fragment that lets the user toggle push notifications and change the password,
 * and shows the app version. OnViewCreated sets up in a fixed order: UIreference builds the
 * control and opens preferences, InitializationClass creates the view models and subscribes to
 * their OpeartaionEvent, and UIClickEvent attaches the handlers. The switch is then drawn from the
 * stored preference, and the server preference is requested. Each service result returns through
 * its view model's OpeartaionEvent: Result 1 shows e.Message in an alert, and Result 0 takes the
 * success path. The switch is always redrawn from the PrefIsNotificationSubscribed preference
 * after a notification response.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Provider;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Fenlanex;

namespace FenlaNex.Droid
{
    public class SettingsFragment : Fragment
    {
        View _view;
        /// <summary>
        /// Default shared preferences. PrefIsNotificationSubscribed here is the value the
        /// notification switch is drawn from.
        /// </summary>
        ISharedPreferences _preferences;
        /// <summary>
        /// The progress indicator is shown before a service call and dismissed in the matching
        /// OpeartaionEvent handler.
        /// </summary>
        Progress _progress;   
        
        private ViewModelNotificationSubscribe _viewModelNotificationSubscribe;
        private ViewModelCustomerPreference _viewModelCustomerPreference;
        private ViewModelProfile _viewModelProfile;
        private ChangePasswordModel _changePasswordModel;
        private ChangePasswordViewModel _changePasswordViewModel;
        /// <summary>
        /// The builder is kept in a field so the Ok callback in AlertMessageOk can dispose it.
        /// </summary>
        AlertDialog.Builder _alert;
        private ActivityMain _mainActivity;
        SettingsControl _control;

        #region Views Override        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);            
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // This only inflates the layout. The widgets are bound in OnViewCreated, once _view
            // exists.
            _view = inflater.Inflate(Resource.Layout.Fragment_Settings, container, false);            
            return _view;
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((AppCompatActivity)Activity, AnalyticsConst.ScreenName.Settings);
        }

        /// <summary>
        /// The order matters. SetNotificationSwitch needs _control and _preferences from
        /// UIreference. The customer preference call needs the view model and the handler
        /// subscription made in InitializationClass.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.UIreference();
            this.InitializationClass();
            this.UIClickEvent();
            // This shows the locally stored value at once. The server value from the next call
            // replaces it when its response arrives.
            SetNotificationSwitch();
            this.GetCustomerPrefrenceServiceCall();

        }
        #endregion

        #region Private Method
        private void InitializationClass()
        {
            // _mainActivity is used later by AlertMessageOk to go to login, so the host must be
            // ActivityMain.
            _mainActivity = (ActivityMain)this.Activity;
            _viewModelProfile = new ViewModelProfile();
            _viewModelProfile.GetDashboardData();
            this._changePasswordViewModel = new ChangePasswordViewModel();
            // The subscriptions must exist before any service call, or the response would never
            // reach these handlers and the progress would not be dismissed.
            this._changePasswordViewModel.OpeartaionEvent += this.ViewModelChangePassword_OpeartaionEvent;
            _viewModelNotificationSubscribe = new ViewModelNotificationSubscribe();
            _viewModelNotificationSubscribe.OpeartaionEvent += ViewModelNotificationSubscribe_opeartaionEvent;
            _viewModelNotificationSubscribe.SetAccountData();
            _viewModelCustomerPreference = new ViewModelCustomerPreference();
            _viewModelCustomerPreference.OpeartaionEvent += ViewModelCustomerPreference_opeartaionEvent;
        }
        private void UIreference()
        {
            LogEvent.SetContext(this.Activity);
            _control = new SettingsControl(_view);
            _control.SetReference();
            _progress = new Progress(Activity);
            _preferences = PreferenceManager.GetDefaultSharedPreferences(this.Activity);
            // Shows the VersionName of this app's own package, read with no extra flags.
            _control.TextViewAppVersion.Text = Activity.PackageManager.GetPackageInfo(base.Activity.PackageName, 0).VersionName; 
            
        }

        private void UIClickEvent()
        {
            // This uses Click rather than a checked-change event, so only user taps start a
            // service call. Setting Checked in SetNotificationSwitch does not.
            _control.SwitchNotification.Click += this.SwitchNotification_Click;
            _control.LinearLayoutChangepassword.Click +=LinearLayoutChangepassword_Click;
            _control.ButtonChangepasswordCancle.Click+=ButtonChangepasswordCancle_Click;
            _control.ButtonChangepasswordSave.Click += ButtonChangepasswordSave_Click;

        }
        private void ButtonChangepasswordSave_Click(object sender, EventArgs e)
        {
            this.SetChangePasswordServiceCall();            
        }
        private void ButtonChangepasswordCancle_Click(object sender, EventArgs e)
        {
            AppManager.getInstance().hideKeyBoard(base.Activity);
            this.ClearChangePasswordFild();
            CloseChangePassword();
        }
        /// <summary>
        /// The section's visibility is the only state. Gone means closed, so a tap opens it, and
        /// any other visibility closes it.
        /// </summary>
        private void LinearLayoutChangepassword_Click(object sender, EventArgs e)
        {
            AppManager.getInstance().hideKeyBoard(base.Activity);
            if (_control.LinearLayoutChangepasswordDetail.Visibility == ViewStates.Gone)
            {
                OpenChangePassword();
            }
            else
            {
                CloseChangePassword();
            }
        }
        private void ClearChangePasswordFild()
        {
            _control.EditTextNewPassword.Text = string.Empty;
            _control.EditTextConfirmPassword.Text = string.Empty;
        }
        private void OpenChangePassword()
        {
            _control.TextViewChangePassword.SetTextColor(Android.Graphics.Color.ParseColor(Activity.GetString(Resource.Color.app_theme_color)));
            // The arrow icon turns 90 degrees when open and back to 0 when closed.
            _control.ImageViewChangePassword.Animate().Rotation(90);
            _control.LinearLayoutChangepasswordDetail.Visibility = ViewStates.Visible;
            this.Slidedown(base.Activity, _control.LinearLayoutChangepasswordDetail);

        }
        private void CloseChangePassword()
        {
            AppManager.getInstance().hideKeyBoard(base.Activity);
            _control.TextViewChangePassword.SetTextColor(Android.Graphics.Color.ParseColor(Activity.GetString(Resource.Color.textcolor_grey)));
            _control.ImageViewChangePassword.Animate().Rotation(0);
            SlideUp(base.Activity, _control.LinearLayoutChangepasswordDetail);
            _control.LinearLayoutChangepasswordDetail.Visibility = ViewStates.Gone;                       
            // Closing clears both password fields, so reopening starts empty even after Cancel or
            // success.
            _control.EditTextNewPassword.Text = string.Empty;
            _control.EditTextConfirmPassword.Text = string.Empty;
        }

        /// <summary>
        /// Resetting the animation and clearing any running one makes each opening play from the
        /// start.
        /// </summary>
        public void Slidedown(Android.Content.Context ctx, View v)
        {
            var animation = Android.Views.Animations.AnimationUtils.LoadAnimation(ctx, Resource.Animation.slide_down);
            if (animation != null)
            {
                animation.Reset();
                if (v != null)
                {
                    v.ClearAnimation();
                    v.StartAnimation(animation);
                }
            }
        }
        /// <summary>
        /// Loads slide_up and applies it to v. A missing animation or a null view does nothing.
        /// </summary>
        public static void SlideUp(Android.Content.Context ctx, View v)
        {
            var animation = Android.Views.Animations.AnimationUtils.LoadAnimation(ctx, Resource.Animation.slide_up);
            if (animation != null)
            {
                animation.Reset();
                if (v != null)
                {
                    v.StartAnimation(animation);
                    v.ClearAnimation();
                }
            }
        }

        /// <summary>
        /// Both passwords are trimmed before sending. The result returns through
        /// ViewModelChangePassword_OpeartaionEvent, which dismisses the progress shown here.
        /// </summary>
        private void SetChangePasswordServiceCall()
        {
            try
            {
                AppManager.getInstance().hideKeyBoard(base.Activity);
                this._progress.Show();
                this._changePasswordModel = new ChangePasswordModel
                {
                    NewPassword = _control.EditTextNewPassword.Text.Trim(),
                    ConfirmPassword = _control.EditTextConfirmPassword.Text.Trim()
                };
                this._changePasswordViewModel.ChangePasswordServiceCall(this._changePasswordModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine("SetChangePassword:" + ex.Message);
            }

        }

        /// <summary>
        /// Change password event handler for accepting the response coming back from ViewModel Class
        /// after call the IU updating thread
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewModelChangePassword_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            var message = string.Empty;
            try
            {
                this._progress.Dismiss();
                // Result 1 only stores the message for the alert below. Any result other than 0 or
                // 1 shows nothing.
                if (e.Result == 1)
                {
                    message = e.Message;
                }
                else if (e.Result == 0)
                {

                    this.ClearChangePasswordFild();
                    this.CloseChangePassword();
                   // After a successful change, the non-cancelable alert's Ok button sends the
                   // user to the login screen.
                   this.AlertMessageOk((AppCompatActivity)Activity, e.Message);

                }
                if (!string.IsNullOrEmpty(message))
                {                    
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Settings, message);
                    AppAlertDialog.ShowAlert((AppCompatActivity)Activity, message);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        private void SwitchNotification_Click(object sender, EventArgs e)
        {
            try
            {
                NotificationSubscribeServiceCall();
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void NotificationSubscribeServiceCall()
        {
            _progress.Show();            
            // The device is identified by the Android secure AndroidId.
            var notificationSubscribeModel = new NotificationSubscribeModel() { DeviceID = Settings.Secure.GetString(Activity.ContentResolver, Settings.Secure.AndroidId) };

            // Click fires after the switch has toggled, so Checked already holds the state the
            // user asked for.
            if(_control.SwitchNotification.Checked)
            {
                LogEvent.SettingsPushNotificationToggle("enable");                
                LogEvent.CE_SettingsPushNotificationToggle("enable");//CE notification enable
                notificationSubscribeModel.IsSubscribed = true;
            }
            else
            {
                LogEvent.SettingsPushNotificationToggle("disable");
                LogEvent.CE_SettingsPushNotificationToggle("disable"); //CE notification disable
                notificationSubscribeModel.IsSubscribed = false ;                
            }
            _viewModelNotificationSubscribe.NotificationSubscribeServiceCall(notificationSubscribeModel);
        }

        /// <summary>
        /// A success stores the requested state. The finally block then redraws the switch from
        /// preferences. For example, if the stored value is true and the user turns the switch off,
        /// Result 1 leaves the preference unchanged and the switch returns to on.
        /// </summary>
        private void ViewModelNotificationSubscribe_opeartaionEvent(object sender, OperationEventArgs e)
        {
            var message = string.Empty;
            try
            {
                _progress.Dismiss();
                if (e.Result == 1)
                {
                    message = e.Message;
                }
                else if(e.Result == 0)
                {
                    if (_control.SwitchNotification.Checked)
                    { _preferences.Edit().PutBoolean(Constants.PrefIsNotificationSubscribed, true).Apply(); }
                    else
                    { _preferences.Edit().PutBoolean(Constants.PrefIsNotificationSubscribed, false).Apply(); }
                }
                if (!string.IsNullOrEmpty(message))
                {
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Settings, message);
                    AppAlertDialog.ShowAlert((AppCompatActivity)Activity, message);                
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                SetNotificationSwitch();
            }
        }

        private void SetNotificationSwitch()
        {
            // The value defaults to true, so with no stored preference the switch shows as
            // subscribed.
            var isNotificationSubscribed = _preferences.GetBoolean(Constants.PrefIsNotificationSubscribed, true);
            if (isNotificationSubscribed)
            {
                _control.SwitchNotification.Checked = true;                
            }
            else
            {
                _control.SwitchNotification.Checked = false;                
            }
        }

        /// <summary>
        /// This asks the server for this device's current subscription. The response arrives in
        /// ViewModelCustomerPreference_opeartaionEvent.
        /// </summary>
        private void GetCustomerPrefrenceServiceCall()
        {
            try
            {
                var notificationSubscribeModel = new NotificationSubscribeModel() { DeviceID = Settings.Secure.GetString(Activity.ContentResolver, Settings.Secure.AndroidId) };
                _viewModelCustomerPreference.CustomerPreferenceServiceCall(notificationSubscribeModel);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void ViewModelCustomerPreference_opeartaionEvent(object sender, OperationEventArgs e)
        {
            try
            {
                _progress.Dismiss();
                if (e.Result == 0)
                {
                    // Only a successful response overwrites the local value with the server's
                    // IsSubscribed. On failure the stored value stays.
                    _preferences.Edit().PutBoolean(Constants.PrefIsNotificationSubscribed,_viewModelCustomerPreference.CustomerPreferenceAPIResponse.DATA.IsSubscribed).Apply();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // This runs on every outcome, including exceptions, so the switch always matches
                // the stored preference afterwards.
                SetNotificationSwitch();
            }
        }

        /// <summary>
        /// The dialog cannot be cancelled, so the Ok button is the only way out, and it navigates
        /// to login through _mainActivity.
        /// </summary>
        public void AlertMessageOk(AppCompatActivity context, string StrErrorMessage)
        {
            try
            {                
                _alert = new AlertDialog.Builder(context);
                _alert.SetCancelable(false);
                _alert.SetMessage(StrErrorMessage);

                _alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    _alert.Dispose();
                    _mainActivity.GotoLogin();
                });
                _alert.Show();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }      
        #endregion

    }
}
