/*
 * Drives the home dashboard screen. On view creation it loads the view model's cached dashboard
 * state, then reloads the account by signing in again with the stored credentials. It then follows
 * a chain of service calls whose results come back through the view model's OpeartaionEvent.
 * ViewModelDashboard_operataionEvent routes each result by service code to a response handler, and
 * the early handlers start the next call, so Login leads to Lease, InfoTiles and finally
 * RecallInformation, after which SetDashboardAndProfileData paints the status, tiles, action list
 * and any deferred dialogs. Tile, action-row and dialog taps navigate through ActivityMain, open
 * the dialer or a maps app, or start further view-model calls that report back through the same
 * event. Flags such as _isRefresh, _isReviewButton, _isRecalOrderDialog and
 * _isShowResetOrderedDialog carry state from a user action to the later response that acts on it.
 */
using System;
using System.Text;
using Android.OS;
using Android.Graphics;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Animation;
using Android.Content;
using Firebase.Iid;
using Android.Gms.Extensions;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Implements the news adapter's click listener, so taps on news rows arrive in OnClick. The
    /// fragment keeps one dashboard view model, one view wrapper and its per-screen flags for as
    /// long as its view exists.
    /// </summary>
    public class HomeFragment : Fragment, DashboardNewsAdapter.IActionOnClickListener
    {
        /// <summary>
        /// A new instance is built on each SetActionNeededRecyclerView run over the view model's
        /// action models. Its ItemClick is routed to ActionAdapter_ItemClick, which indexes the
        /// same list by position.
        /// </summary>
        DashboardActionAdapter ActionAdapter { get; set; }
        /// <summary>
        /// Created in BindRecyclerViewNews over DashboardNewslist. InfoTileServiceResponse calls
        /// NotifyDataSetChanged on it when tiles have loaded.
        /// </summary>
        private DashboardNewsAdapter _newsAdapter { get; set; }

        /// <summary>
        /// Static, so every instance of the fragment shares one builder. AlertMessageOkWithLogOut
        /// replaces it on each call and returns it.
        /// </summary>
        private static AlertDialog.Builder _alert;
        /// <summary>
        /// Default shared preferences. They hold the stored credentials, device ID, FCM token and
        /// sync flag, notification count, per-customer lockout time and sign-lease date, and the
        /// cold-weather closed flag.
        /// </summary>
        private ISharedPreferences _preferences;
        /// <summary>
        /// Created with no arguments in InitializationClass, so it posts to the looper of the
        /// thread that ran OnViewCreated. ButtonDirection_Click uses it to delay the maps launch.
        /// </summary>
        private Android.OS.Handler _handler;
        private ViewModelDashboard _viewModelDashboard;
        /// <summary>
        /// The hosting activity, cast once. All navigation and menu show/hide calls go through it,
        /// so a host other than ActivityMain makes the cast throw inside InitializationClass's try.
        /// </summary>
        private ActivityMain _mainActivity;
        private HomeControl _control;
        private Progress _progress;
        /// <summary>
        /// _isAccountGreen mirrors the last ShowGreenStatus or ShowRedStatus call, and
        /// _isActiveUser stays true until SetActiveUser reads the view model. _isPastDue feeds the
        /// calibration-ordered dialog, and _isRefresh hides the progress dialog during a swipe
        /// refresh. The two dialog flags hold a dialog back until the reloaded dashboard is
        /// painted, and _isReviewButton chooses how the calibration message dialog is built.
        /// </summary>
        private bool _isAccountGreen = true, _isActiveUser = true, _isPastDue, _isRefresh, _isRecalOrderDialog, _isShowResetOrderedDialog, _isReviewButton;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// Inflates with attachToRoot false, because the fragment manager adds the returned view to
        /// the container itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Use this to return your custom view for this Fragment
            return inflater.Inflate(Resource.Layout.HomeFragment, container, false);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reports the screen name on every resume, not only on first creation, so returning
            // from another screen is counted again.
            LogEvent.SetCurrentScreen((AppCompatActivity)this.Activity, AnalyticsConst.ScreenName.Home);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            try
            {
                // The steps run in this order for a reason. InitializationClass creates the view
                // model, preferences and progress dialog that every later step uses. UIReference
                // binds the views that UIClickEvent subscribes to, and LoginServiceCall starts the
                // asynchronous load before the news list is bound. An exception in any step skips
                // the steps after it and is only written to the console.
                base.OnViewCreated(view, savedInstanceState);
                InitializationClass();
                UIReference(view);
                UIClickEvent();
                LoginServiceCall();
                BindRecyclerViewNews();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Connecting UI components of layout file in class
        /// </summary>
        /// <param name="view"></param>
        void UIReference(View view)
        {
            try
            {
                // Gives the analytics helper the activity context before any control raises an
                // event.
                LogEvent.SetContext(this.Activity);
                // HomeControl wraps the inflated view. SetReference must run before any _control
                // property is read, since every later method reaches views through it.
                _control = new HomeControl(view);
                _control.SetReference();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Connecting UI click component of layout file in class
        /// </summary>
        void UIClickEvent()
        {
            // Handlers are attached once per view creation. They all use _viewModelDashboard or
            // _mainActivity, so InitializationClass must have succeeded before any tap arrives.
            _control.CardViewServiceDate.Click += CardViewServiceDate_Click;
            _control.CardViewPaymentOption.Click += CardViewPaymentOption_Click;
            _control.CardViewOrderLockout.Click += CardViewOrderLockout_Click;
            _control.CardViewReportMaintenance.Click += CardViewReportMaintenance_Click;
            _control.LinearLayoutDirection.Click += ButtonDirection_Click;
            _control.LinearLayoutCall.Click += ButtonCall_Click;
            _control.ImageViewChangeServiceCenter.Click += _imageViewCSC_Click;
            _control.SwipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void _imageViewCSC_Click(object sender, EventArgs e)
        {
            // Logs the tap, then swaps in the change-service-center screen through the activity.
            LogEvent.CE_ServiceCenterFindLinkTap();
            _mainActivity.ReplaceToChangeServiceCenter();
        }

        private void CardViewReportMaintenance_Click(object sender, EventArgs e)
        {
            //report maintenance action click
            LogEventForActionItem("Report Maintenance");
            // Logged through the same helper as the action-list rows, so this tile shows up in
            // analytics as an action named "Report Maintenance".
            _mainActivity.ReplaceToReportVehicalmaintenance();

        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Set before the call so LoginServiceCall skips the progress dialog; the swipe
            // layout's own spinner is showing instead. RefreshComplete clears both the spinner and
            // this flag when an error message arrives or RecallInformation finishes.
            _isRefresh = true;
            LoginServiceCall();
            // Refreshes the badge right away from the activity's own state, separately from the
            // reload that is starting.
            _mainActivity.SetNotificationCount();
        }


        private void BindRecyclerViewNews()
        {
            // Passes this fragment as the click listener, so OnClick receives the tapped row
            // position.
            _newsAdapter = new DashboardNewsAdapter(this.Activity, _viewModelDashboard.DashboardNewslist, this);
            _control.RecyclerViewNews.HasFixedSize = true;
            _control.RecyclerViewNews.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(this.Activity));
            // Converts 10 dp to pixels for the spacing between news rows. At a display density of
            // 2.0 this gives 20 px; the int cast drops any fraction.
            int spacingInPixels = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 10, Resources.DisplayMetrics);
            _control.RecyclerViewNews.AddItemDecoration(new SpacesItemDecoration(spacingInPixels));
            _control.RecyclerViewNews.SetAdapter(_newsAdapter);
        }

        //View News tap
        public void OnClick(int position)
        {
            try
            {
                // Both analytics events fire before any checks, so a tap is logged even when no
                // tile is found.
                LogEvent.LearnArticleLinkTap();
                LogEvent.CE_LearnArticleLinkTap();
                if (_viewModelDashboard.infoTileList != null && _viewModelDashboard.infoTileList.Count > 0)
                {
                    // The row position indexes infoTileList directly. An index past its end throws
                    // and is caught below without any navigation.
                    var infoTile = _viewModelDashboard.infoTileList[position];
                    if (infoTile != null && !string.IsNullOrEmpty(infoTile.URL))
                    {
                        // A tile with a URL opens in the in-app web view, titled with the
                        // learn_more string.
                        _mainActivity.ReplaceToNewsWebView(GetString(Resource.String.learn_more), infoTile.URL);

                    }
                    // Checked separately from the URL, so a single tile can open its page and then
                    // also move to the de-install screen.
                    if (infoTile.Description.Contains("Device Removal"))
                    {
                        _mainActivity.ReplaceToDeInstall();
                    }
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        void InitializationClass()
        {
            try
            {
                // The progress dialog, preferences, activity cast and handler are created before
                // the view model, because later steps in this method and in OnViewCreated use
                // them.
                _progress = new Progress(this.Activity);
                _preferences = global::Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this.Activity);
                _mainActivity = (ActivityMain)this.Activity;
                _handler = new Android.OS.Handler();
                _viewModelDashboard = new ViewModelDashboard();
                // Subscribes before any service call is started, so every later result reaches
                // ViewModelDashboard_operataionEvent.
                _viewModelDashboard.OpeartaionEvent += ViewModelDashboard_operataionEvent;
                // Fills the view model's dashboard state first, because the cold-weather check and
                // the customer ID below read it.
                _viewModelDashboard.SetDashboardData();
                SetColdWeatherDefultpreferences();

                if (_viewModelDashboard.account != null)
                {
                    LogEvent.SetUserID(_viewModelDashboard.account.CustomerID.ToString());
                    // The sign-lease date is stored under the customer ID plus the KEY_SIGN_LEASE
                    // suffix, so each customer on the device keeps a separate value. A missing key
                    // yields an empty string.
                    _viewModelDashboard.DateTimeSignLease = _preferences.GetString(_viewModelDashboard.account.CustomerID.ToString() + AppConstant.KEY_SIGN_LEASE, string.Empty);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void SetColdWeatherDefultpreferences()
        {             // App close then reset all cold weather preferences 
            // While the view model allows the popup, the closed flag is cleared each time the
            // fragment is created. MDialog_ImageViewWeather_Dialoge_CloseClick sets it back to
            // true when the user closes the popup.
            if (_viewModelDashboard.IsDisplayColdWeatherPopUp)
            {
                _preferences.Edit().PutBoolean(Constants.FLAG_IS_CLOSE_COLD_WEATHER, false).Apply();
            }
        }

        void LoginServiceCall()
        {
            try
            {
                // This is the entry point of the load chain. It runs on creation, on swipe
                // refresh, and after recal-order, reset-work-order and lockout outcomes, so the
                // screen picks up the server's updated dates and status.
                if (!_isRefresh)
                {
                    _progress.Show();
                }
                // Credentials come from preferences. The stored password goes through
                // PasswordCipher.Decrypt before use, and a missing key becomes an empty string.
                var request = new LoginModel()
                {
                    UserName = _preferences.GetString(Constants.PrefEmail, ""),
                    Password = PasswordCipher.Decrypt(_preferences.GetString(Constants.PrefPassword, "")),
                    DeviceID = _preferences.GetString(Constants.PrefDeviceID, ""),
                };
                // Not awaited, so this method returns at once. The outcome arrives later as one or
                // more OpeartaionEvent callbacks.
                _viewModelDashboard.CallDashboardAsync(request);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void ViewModelDashboard_operataionEvent(object sender, DashbordOpeartaionEventArgs e)
        {
            string message = string.Empty;
            try
            {
                // Result 0 sends any service's event to its response handler.
                if (e.Result == 0)
                {
                    ServiceResponseOnCode(e);
                }
                else
                if (e.ServiceNameCode == (int)Constants.WebServices.DashboardRecallInformation || e.ServiceNameCode == (int)Constants.WebServices.DashboardInfoTiles && e.Result == 1)
                {
                    // Because && binds tighter than ||, this branch takes every RecallInformation
                    // event whatever its Result, and InfoTiles events only when Result is 1. Those
                    // results still move the chain forward instead of raising an alert.
                    ServiceResponseOnCode(e);
                }
                else
                {
                    // Any other non-zero result closes the progress dialog and keeps the service's
                    // message for the alert below.
                    _progress.Dismiss();
                    message = e.Message;
                }

                // A failure whose message is empty shows no alert; only the progress dialog is
                // closed.
                if (!string.IsNullOrEmpty(message))
                {
                    RefreshComplete();
                    // A Login failure ends the session: the alert cannot be cancelled, and its
                    // only button leads to the login screen.
                    if (e.ServiceNameCode == (int)Constants.WebServices.DashboardLogin)
                    {
                        LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Home, message);
                        AlertMessageOkWithLogOut(this.Activity, message);
                    }
                    else if (e.ServiceNameCode != (int)Constants.WebServices.DashboardFCMService)
                    {
                        // Reached for failures of services other than Login and
                        // DashboardFCMService. FCM failures show nothing, so PrefIsTokenSynced
                        // stays false and StartServiceRegisterTokenAsync tries again on the next
                        // full load.
                        LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.Home, message);
                        AppAlertDialog.ShowAlert((AppCompatActivity)this.Activity, message);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            finally
            {
                // RecallInformation is the last step of the chain. Its event, success or failure,
                // stops the spinner and progress dialog and paints the dashboard, and this runs
                // even when the code above threw.
                if (e.ServiceNameCode == (int)Constants.WebServices.DashboardRecallInformation)
                {
                    RefreshComplete();
                    _progress.Dismiss();
                    SetDashboardAndProfileData();
                }
                // Result 2 closes the progress dialog for any service, including events already
                // passed to a handler above.
                if (e.Result == 2)
                {
                    _progress.Dismiss();
                }
            }
        }

        private void ServiceResponseOnCode(DashbordOpeartaionEventArgs e)
        {
            try
            {
                // Routes a result by ServiceNameCode. A code with no case is ignored.
                switch (e.ServiceNameCode)
                {
                    case (int)Constants.WebServices.DashboardLogin:
                        LoginServiceResponse();
                        break;
                    case (int)Constants.WebServices.DashboardLease:
                        LeaseServiceResponse();
                        break;
                    case (int)Constants.WebServices.DashboardInfoTiles:
                        InfoTileServiceResponse();
                        break;
                    case (int)Constants.WebServices.DashboardRecallInformation:
                        RecallInformationResponse();
                        break;
                    case (int)Constants.WebServices.DashboardRecalRequestOrder:
                        RecalOrderResponse();
                        break;
                    case (int)Constants.WebServices.SertifiLease:
                        SertifiLeaseServiceResponse();
                        break;
                    case (int)Constants.WebServices.CustomerLockout:
                        CustomerLockoutResponse();
                        break;
                    case (int)Constants.WebServices.DashboardLockoutFee:
                        LockoutFeeResponse();
                        break;
                    case (int)Constants.WebServices.DashboardResetLockoutWorkorder://legacy
                        ResetLockoutWorkorderResponse();
                        break;
                    case (int)Constants.WebServices.GetCalibrationDaysExpireMessage:
                        // _isReviewButton is set by the ReviewCalibration action or copied from
                        // IsRescheduleCalibration in SetDashboardData. When it is true, the
                        // reformatted message is shown with IsReview true; otherwise the view
                        // model's CalibrationMessage is shown with IsReview false.
                        if (_isReviewButton)
                        {
                            _progress.Dismiss();
                            var calibrationMessage = GetCalibrationDaysAndMessage();
                            CalibrationDaysAndMessageDialog(calibrationMessage, true);
                        }
                        else
                        {
                            CalibrationDaysAndMessageDialog(_viewModelDashboard.CalibrationMessage, false);
                        }
                        break;
                    case (int)Constants.WebServices.DashboardFCMService:
                        // A successful token registration is recorded so later loads skip it.
                        FcmNotificationResponse();
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private string GetCalibrationDaysAndMessage()
        {
            // The view model supplies the message text with its <br> and </p> markers.
            var orignalcalibrationMessage = _viewModelDashboard.CalibrationDaysAndMessage();
            string calibrationMessageToShow = orignalcalibrationMessage;
            // The message is split on "<br>" and empty pieces are dropped. Only a message of at
            // least four pieces is reformatted; a shorter one is shown as it is.
            var _calibrationDivideMessageArray = orignalcalibrationMessage.Split(new[] { "<br>" }, StringSplitOptions.RemoveEmptyEntries);
            if (_calibrationDivideMessageArray != null && _calibrationDivideMessageArray.Length >= 4)
            {
                var firstPiece = _calibrationDivideMessageArray[0];
                var secondPiece = _calibrationDivideMessageArray[1];
                var thirdPiece = _calibrationDivideMessageArray[2].Replace("</p>", "");
                var fourthPiece = _calibrationDivideMessageArray[3];
                // For example, "A<br>B<br>C</p><br>D" splits into "A", "B", "C</p>", "D" and
                // becomes "A<br>B<br>CD</p>". The break between the third and fourth pieces is
                // dropped, the closing tag moves to the end, and any pieces after the fourth are
                // discarded.
                calibrationMessageToShow = firstPiece + "<br>" + secondPiece + "<br>" + thirdPiece + fourthPiece + "</p>";
            }
            return calibrationMessageToShow;
        }

        public AlertDialog.Builder AlertMessageOkWithLogOut(Android.App.Activity context, string StrErrorMessage)
        {
            try
            {
                _alert = new AlertDialog.Builder(context);
                // Not cancelable, so Back or a tap outside cannot close it; the user has to press
                // OK and go to login.
                _alert.SetCancelable(false);
                _alert.SetTitle("Fenlanex"); // set title
                // A null or empty message falls back to DEFUAULT_SERVICES_MESSAGE.
                if (!string.IsNullOrEmpty(StrErrorMessage))
                {
                    _alert.SetMessage(StrErrorMessage);
                }
                else
                {
                    _alert.SetMessage(AppConstant.DEFUAULT_SERVICES_MESSAGE);
                }
                // OK disposes the shared builder and sends the user to the login screen through
                // ActivityMain.
                _alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    _alert.Dispose();
                    _mainActivity.GotoLogin();
                });
                // Skipped while the activity is finishing. Show is wrapped in RunOnUiThread so it
                // runs on the UI thread whichever thread raised the service event.
                if (!context.IsFinishing)
                {
                    context.RunOnUiThread(() =>
                    {
                        _alert.Show();
                    });
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            return _alert;
        }


        private void LoginServiceResponse()
        {
            // Login succeeded: reload the view model's data, refresh the badge, then start the
            // lease call as the next link of the chain.
            _viewModelDashboard.SetDashboardData();
            _mainActivity.SetNotificationCount();
            _viewModelDashboard.SetCustomerLeaseServiceCallAsync();
        }

        private void LeaseServiceResponse()
        {
            // The lease result hands over to the view model's CheckInfoTileServiceCall, the next
            // link of the chain.
            _viewModelDashboard.CheckInfoTileServiceCall();
        }

        private void InfoTileServiceResponse()
        {
            // Tiles have arrived: the news list redraws from its backing list, then the
            // recall-information call starts as the last link.
            _newsAdapter.NotifyDataSetChanged();
            _viewModelDashboard.RecallInformationServicCallAsync();
        }

        private void RecallInformationResponse()
        {
            // WorkOrderAvailable is the inverse of whether recall data came back: present data
            // gives false and null data gives true.
            if (_viewModelDashboard.RecalInformationAPIResponse.DATA != null)
            {
                _viewModelDashboard.WorkOrderAvailable = false;
            }
            else
            {
                _viewModelDashboard.WorkOrderAvailable = true;
            }
        }

        private void SetDashboardAndProfileData()
        {
            // Runs from the RecallInformation branch of the event handler's finally block. If a
            // password change is required, the logout flag is stored and the user goes to login
            // instead of seeing the dashboard.
            if (IsPasswordChangedRequired())
            {
                var mainActivity = (ActivityMain)this.Activity;
                _preferences.Edit().PutBoolean(Constants.PrefIsLogout, true).Apply();
                mainActivity.GotoLogin();
            }
            else
            {
                // Clears DEINSTALL_SIGNLEASE and makes the root layout visible before the
                // dashboard is painted.
                _preferences.Edit().PutBoolean(AppConstant.DEINSTALL_SIGNLEASE, false).Apply();
                _control.RelativeLayoutRoot.Visibility = ViewStates.Visible;
                SetDashboardData();
                // The deferred dialogs run after SetDashboardData, so the calibration-ordered
                // dialog reads the NextCalibrationDate from the reload.
                DisplayResetOrderedDialog();
                DisplayRecalOrderDialog();
                // Not awaited. The registration outcome comes back as a DashboardFCMService event.
                StartServiceRegisterTokenAsync();
            }

            // Runs in both branches on every reload: pre-install accounts get the order-lockout
            // tile disabled, all others enabled.
            if (_viewModelDashboard.account.IsPreInstall)
            {
                _control.CardViewOrderLockout.Enabled = false;
            }
            else
            {
                _control.CardViewOrderLockout.Enabled = true;
            }
        }

        private void RefreshComplete()
        {
            // _isRefresh is reset only when a swipe refresh is actually showing; otherwise nothing
            // changes.
            if (_control.SwipeRefreshLayout.Refreshing)
            {
                _control.SwipeRefreshLayout.Refreshing = false;
                _isRefresh = false;
            }
        }

        private void RecalOrderResponse()
        {
            _progress.Dismiss();
            // On success the flag is set and the dashboard reloaded. DisplayRecalOrderDialog shows
            // the dialog once that reload reaches SetDashboardAndProfileData. Null data only
            // closes the progress dialog.
            if (_viewModelDashboard.RecalOrderAPIResponse.DATA != null)
            {
                _isRecalOrderDialog = true;
                //call dashboard service as API can affect the recal order scuccesfull calibration date
                LoginServiceCall();
            }

        }

        private void DisplayRecalOrderDialog()
        {
            // The flag is cleared after showing, so the dialog appears once per successful order
            // and not on later refreshes.
            if (_isRecalOrderDialog)
            {
                _progress.Dismiss();
                ShowCalibrationServiceOrderedDialog();
                _isRecalOrderDialog = false;
            }
        }

        private void SertifiLeaseServiceResponse()
        {
            _progress.Dismiss();
            // The sign-lease page opens only when a recipient URL came back; otherwise the tap
            // ends quietly once the progress dialog closes.
            if (_viewModelDashboard.SertifiLeaseAPIResponse.DATA != null && !string.IsNullOrEmpty(_viewModelDashboard.SertifiLeaseAPIResponse.DATA.RecipientURL))
            {
                _mainActivity.ReplaceToViewSignLeaseWebView(GetString(Resource.String.SignLease), _viewModelDashboard.SertifiLeaseAPIResponse.DATA.RecipientURL);

            }
        }

        private void CustomerLockoutResponse()
        {
            _progress.Dismiss();
            // Null lockout data shows nothing beyond closing the progress dialog.
            if (_viewModelDashboard.CustomerLockoutAPIResponse.DATA != null)
            {
                // For legacy devices the result clears the action. The status is forced green, a
                // complete-calibration action is added, the call button is shown, and the
                // reset-ordered dialog opens.
                if (_viewModelDashboard.account.DeviceType == (int)Constants.DeviceType.Legacy)
                {
                    //clear action needed for legacy
                    ShowGreenStatus();
                    _viewModelDashboard.AddCompleteCalibration();
                    _control.LinearLayoutCall.Visibility = ViewStates.Visible;
                    ShowLockoutResetOrderedDialog();
                }
                else
                {
                    // For other devices a Success status opens the success dialog, whose close
                    // handler reloads and stores the time. Any other status reloads at once and
                    // stores the time now.
                    if (_viewModelDashboard.CustomerLockoutAPIResponse.DATA.GetLockoutDetailsResponse.LockoutStatus == (int)Constants.ResetLockoutStatus.Success)
                    {
                        ShowResetLockoutSuccessDialog();
                    }
                    else
                    {
                        //call dashboard service as API can clear the lockout status from vehicle
                        LoginServiceCall();
                        // This stored time is what GetLockoutTime hands to the Refresh action's
                        // wait check.
                        SaveLockoutTime(DateTime.Now.ToString());
                    }

                }
            }
        }

        private void SaveLockoutTime(string time)
        {
            try
            {
                // The key is the customer ID string alone, unlike the sign-lease key, which adds a
                // suffix. The value is the timestamp text passed in by the caller.
                _preferences.Edit().PutString(_viewModelDashboard.account.CustomerID.ToString(), time).Apply();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private string GetLockoutTime()
        {
            // Returns an empty string when no lockout time has been stored for this customer.
            return _preferences.GetString(_viewModelDashboard.account.CustomerID.ToString(), string.Empty);
        }

        private void LockoutFeeResponse()
        {
            _progress.Dismiss();
            if (_viewModelDashboard.LockoutFeeAPIResponse.DATA != null)
            {
                // The fee from the response is passed to the lockout dialog as text.
                ShowInALockoutDialog(_viewModelDashboard.LockoutFeeAPIResponse.DATA.LockoutCost.ToString());
            }
            else
            {
                // Missing fee data still opens the lockout dialog, with "0.00" as the amount.
                ShowInALockoutDialog("0.00");
            }
        }

        private void CalibrationDaysAndMessageDialog(string Message, bool IsReview)
        {
            try
            {
                _progress.Dismiss();
                // The progress dialog is closed first, and nothing is shown while the activity is
                // finishing. The dialog goes on ChildFragmentManager, so it belongs to this
                // fragment.
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();
                    args.PutString(Constants.ARG_CALIBRATION_DAYS, Message);
                    args.PutBoolean(Constants.ARG_IS_REVIEW, IsReview);
                    DialogFragmentServiceDate mDialog = DialogFragmentServiceDate.NewInstance();
                    mDialog.imageViewCloseClick += DialogCalibrationDays_imageViewCloseClick;
                    mDialog.ButtonCallServiceCenterClick += DialogCalibrationDays_ButtonCallServiceCenterClick;
                    mDialog.Arguments = args;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void DialogCalibrationDays_ButtonCallServiceCenterClick(object sender, DialogEventArg e)
        {
            //fire service center phone call;
            if (_viewModelDashboard.account != null)
            {
                // The call button in the calibration dialog dials the account's main phone number;
                // nothing happens when there is no account.
                CallServiceCenter(_viewModelDashboard.account.PhoneNumber);
            }
        }

        private void DialogCalibrationDays_imageViewCloseClick(object sender, DialogEventArg e)
        {
            // Closing the calibration dialog flashes the action area in the current status colour.
            ActionItemBlinker();
        }

        private void ResetLockoutWorkorderResponse()
        {
            _progress.Dismiss();
            if (_viewModelDashboard.ResetLockoutWorkorderAPIResponse.DATA != null)
            {
                // Uses the same deferral as RecalOrderResponse: DisplayResetOrderedDialog shows
                // the reset-ordered dialog after the reload finishes.
                _isShowResetOrderedDialog = true;
                //call dashboard service as API can affect the reset lockout order scuccesfull calibration date
                LoginServiceCall();
            }

        }

        private void DisplayResetOrderedDialog()
        {
            // The flag is cleared after showing, so the dialog appears once per successful work
            // order.
            if (_isShowResetOrderedDialog)
            {
                _progress.Dismiss();
                ShowLockoutResetOrderedDialog();
                _isShowResetOrderedDialog = false;
            }
        }

        private bool IsPasswordChangedRequired()
        {
            try
            {
                // Returns false when the authentication response is missing or reading it throws.
                if (_viewModelDashboard.authenticateUserResponse != null)
                {
                    if (_viewModelDashboard.authenticateUserResponse.IsPasswordChangeRequired)
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            return false;
        }

        private void SetLeaseOption()
        {
            // The lease menu entry is shown only when the view model allows it and the account is
            // not pre-install.
            if (_viewModelDashboard.LeaseOptionVisibility() && !_viewModelDashboard.account.IsPreInstall)
            {
                _mainActivity.ShowLeaseOption();
            }
            else
            {
                _mainActivity.HideLeaseOption();
            }
        }

        private void ShowHideVehicalMaintenanceOption()
        {
            // Reads _isActiveUser, so SetActiveUser must run before this in SetDashboardData.
            if (_isActiveUser)
            {
                _mainActivity.ShowVehicalMaintenanceOption();
            }
            else
            {
                _mainActivity.HideVehicalMaintenanceOption();
            }
        }

        private void ShowHideServiceCenterOption()
        {
            // Also depends on SetActiveUser having run earlier in the same repaint.
            if (_isActiveUser)
            {
                _mainActivity.ShowChangeServiceCenterOption();
            }
            else
            {
                _mainActivity.HideChangeServiceCenterOption();
            }
        }

        //legacy disable gray
        private void LegecyLockoutDisableGray()
        {
            // Greys the lockout tile's background and text. DisplayServiceDate uses it for pending
            // legacy accounts, and LegacyOrElertViewChange for inactive legacy accounts.
            _control.RelativeLayoutDisableGray.SetBackgroundColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_light)));
            _control.TextViewInALockout.SetTextColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_gray)));
        }

        private void DisplayServiceDate()
        {
            try
            {
                if (_viewModelDashboard.account != null)
                {
                    // Pending accounts see an installation tile that offers scheduling instead of
                    // a date, and legacy devices also get the lockout tile greyed.
                    if (_viewModelDashboard.account.CustomerStatus == "Pending")
                    {
                        if (_viewModelDashboard.account.DeviceType == (int)Constants.DeviceType.Legacy)
                        {
                            LegecyLockoutDisableGray();
                        }
                        _control.TextViewServiceDateTitle.Text = "Installation Date";
                        _control.TextViewServiceDate.Text = "Schedule now";
                        _control.TextViewServiceDateDigit.Text = string.Empty;
                    }
                    else
                    {
                        DateTime NextCalibrationDate = _viewModelDashboard.account.NextCalibrationDate;
                        string CalibrationDate = string.Empty;
                        // DateTime.MinValue marks a missing calibration date. In that case the
                        // confirmed install date is shown under the serviceDate title, and the
                        // info icon is left as it is.
                        if (NextCalibrationDate.Date != DateTime.MinValue.Date)
                        {
                            _control.ImageViewInfoIcon.Visibility = ViewStates.Visible;
                            CalibrationDate = _viewModelDashboard.account.NextCalibrationDate.ToString(AppConstant.DATEFORMAT_DDDMMMDD);
                        }
                        else
                        {
                            CalibrationDate = _viewModelDashboard.account.InstallDateConfirmed.ToString(AppConstant.DATEFORMAT_DDDMMMDD);
                            _control.TextViewServiceDateTitle.Text = GetString(Resource.String.serviceDate);
                        }
                        // The formatted date is split: the first eight characters go to the date
                        // text and the next three to the digit text, both upper-cased. A string
                        // shorter than eleven characters throws here, and the catch below leaves
                        // the earlier text in place.
                        var dateString = CalibrationDate.Substring(0, 8);
                        var digitString = CalibrationDate.Substring(8, 3);
                        _control.TextViewServiceDate.Text = dateString.ToUpper();
                        _control.TextViewServiceDateDigit.Text = digitString.ToUpper();
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void SetDashboardData()
        {
            try
            {
                // Repaints the whole dashboard from the view model. An exception in any step skips
                // all the steps after it.
                FindButtonOnServiceCenter();
                // The status starts green on each repaint. CheckActionNeededAndCalibration and
                // SetUpNotActiveUserUI may turn it red, and SetUserPropertyAccountStatus then
                // reports whichever colour remains.
                ShowGreenStatus();
                // The account-dependent tiles are skipped when there is no account, but the action
                // list and analytics below still run.
                if (_viewModelDashboard.account != null)
                {
                    DisplayServiceDate();
                    ReportMaintenance();
                    LegacyOrElertViewChange();
                    CheckActionNeededAndCalibration();
                    ShowHideCallButton();
                    SetServiceCenterAddress();
                }
                // The action list is rebuilt from the view model's current action models on every
                // repaint.
                SetActionNeededRecyclerView();
                //user property
                SetUserPropertyAccountStatus();
                SetUserPropertyUserActionItems();
                SetUserPropertyLeaseStatus();
                SetUserPropertyLeaseDuration();
                SetUserPropertyCustomerState();

                // Refreshes _isActiveUser before the menu show/hide calls and
                // SetUpNotActiveUserUI, which read it.
                SetActiveUser();
                //visibility or hide of lease options
                SetLeaseOption();
                SetNotificationCount();
                ShowHideVehicalMaintenanceOption();
                ShowHideServiceCenterOption();

                SetUpNotActiveUserUI();
                SetColdWeatherDialoge();
                // Copied last, so the next calibration-message result knows whether the review
                // layout applies.
                _isReviewButton = _viewModelDashboard.IsRescheduleCalibration;
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }

        }

        private void SetActiveUser()
        {
            _isActiveUser = _viewModelDashboard.IsActiveUser();
        }

        private void SetNotificationCount()
        {
            if (_viewModelDashboard.account != null)
            {
                // Only a positive server count is written to preferences and pushed to the
                // activity's badge. A count of zero leaves the stored value as it was.
                if (_viewModelDashboard.account.NotificationCount > 0)
                {
                    var notificationCount = _preferences.GetInt(Constants.PrefNotificationCount, 0);
                    notificationCount = _viewModelDashboard.account.NotificationCount;
                    _preferences.Edit().PutInt(Constants.PrefNotificationCount, notificationCount).Apply();
                    _mainActivity.SetNotificationCount();
                }

            }

        }

        private void SetUpNotActiveUserUI()
        {
            try
            {
                // On each repaint, inactive users see the not-active dialog. They lose the
                // service-date, lockout and maintenance tiles, which are replaced by the
                // placeholder views. The change-service-center icon is disabled and grey, and the
                // status turns red with the remote-lockout-disabled text in place of the usual red
                // message.
                if (!_isActiveUser)
                {
                    UserNotActiveDialoge();
                    _control.CardViewServiceDate.Visibility = ViewStates.Gone;
                    _control.CardViewOrderLockout.Visibility = ViewStates.Gone;
                    _control.CardViewReportMaintenance.Visibility = ViewStates.Gone;
                    _control.ViewPatch1.Visibility = ViewStates.Visible;
                    _control.ViewPatch2.Visibility = ViewStates.Visible;
                    // Tints the icon's drawable with the light grey colour so it reads as
                    // disabled.
                    Android.Support.V4.Graphics.Drawable.DrawableCompat.SetTint(_control.ImageViewChangeServiceCenter.Drawable, Android.Support.V4.Content.ContextCompat.GetColor(this.Activity, Resource.Color.iL_asphalt_light));
                    _control.ImageViewChangeServiceCenter.Enabled = false;
                    _control.LinearLayoutFind.Visibility = ViewStates.Gone;
                    ShowRedStatus();
                    _control.TextViewStatusMessage.Text = GetString(Resource.String.remote_lockout_disabled);
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void SetColdWeatherDialoge()
        {
            try
            {
                // Refreshes the view model's cold-weather details before they are checked.
                _viewModelDashboard.GetColdWeatherData();
                // The popup appears only when the account has both a seasonal title and seasonal
                // text, the details have loaded, and they say the popup has not been displayed
                // yet.
                if (_viewModelDashboard.account != null && !string.IsNullOrEmpty(_viewModelDashboard.account.SeasonalTitle) && !string.IsNullOrEmpty(_viewModelDashboard.account.SeasonalText) && _viewModelDashboard.ColdWeatherDetailsData != null  && !_viewModelDashboard.ColdWeatherDetailsData.IsPopUpDisplayed)
                {
                    Bundle args = new Bundle(); args.PutString(Constants.ARG_COLD_WEATHER_TITLE, _viewModelDashboard.account.SeasonalTitle);
                    args.PutString(Constants.ARG_COLD_WEATHER_TEXT, _viewModelDashboard.account.SeasonalText);
                    args.PutString(Constants.ARG_COLD_WEATHER_IMAGE_URL, _viewModelDashboard.account.ImageURL);

                    DialogFragmentColdWeatherNotice mDialog = DialogFragmentColdWeatherNotice.NewInstance(args);
                    mDialog.Arguments = args;
                    // Closing the popup stores the closed flag, the counterpart of
                    // SetColdWeatherDefultpreferences.
                    mDialog.ImageViewWeather_Dialoge_CloseClick += MDialog_ImageViewWeather_Dialoge_CloseClick;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        private void MDialog_ImageViewWeather_Dialoge_CloseClick(object sender, DialogEventArg e)
        {
            // Marks the cold-weather popup as closed by the user.
            _preferences.Edit().PutBoolean(Constants.FLAG_IS_CLOSE_COLD_WEATHER, true).Apply();
        }

        private void FindButtonOnServiceCenter()
        {
            // Inactive users get a disabled, greyed find button. Active users keep the button as
            // the layout defines it.
            if (!_isActiveUser)
            {
                _control.LinearLayoutFind.Enabled = false;
                _control.LinearLayoutFind.SetBackgroundColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_light)));
                _control.TextViewFind.SetTextColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_gray)));
            }
        }

        void UserNotActiveDialoge()
        {
            // A new dialog is shown on each call. Repaints, tile taps and action taps by inactive
            // users all come here.
            DialogFragmentNotActive mDialog = new DialogFragmentNotActive();
            mDialog.Show(ChildFragmentManager, "");
        }

        private void ReportMaintenance()
        {
            try
            {
                // The vehicle name is shown for any account; inactive users also get the
                // maintenance tile disabled and its colours greyed.
                if (_viewModelDashboard.account != null)
                {
                    _control.TextViewVehicalName.Text = _viewModelDashboard.account.VehicleYrMakeModel;
                }
                if (!_isActiveUser)
                {
                    _control.CardViewReportMaintenance.Enabled = false;
                    _control.LinearLayoutVehicalReportDisableGray.SetBackgroundColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_light)));
                    _control.TextViewVehicalName.SetTextColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_gray)));
                    _control.TextviewReportMaintenance.SetTextColor(Color.ParseColor(GetString(Resource.Color.iL_asphalt_gray)));
                }

            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void SetServiceCenterAddress()
        {
            try
            {
                if (_viewModelDashboard.account != null)
                {
                    _control.TextViewServiceCenterCity.Text = _viewModelDashboard.account.SVCName;
                    // Builds the service-centre address from the non-empty parts. For example,
                    // parts L1, L2, C, S and P give "L1 L2" on one line and "C, S P" on the next.
                    // A missing part drops its separator, though a missing first line leaves a
                    // leading space before L2.
                    var stringBuilder = new StringBuilder();
                    if (!string.IsNullOrEmpty(_viewModelDashboard.account.SVCAddressLine1))
                    {
                        stringBuilder.Append(_viewModelDashboard.account.SVCAddressLine1);
                    }
                    if (!string.IsNullOrEmpty(_viewModelDashboard.account.SVCAddressLine2))
                    {
                        stringBuilder.Append(" " + _viewModelDashboard.account.SVCAddressLine2);
                    }
                    if (!string.IsNullOrEmpty(_viewModelDashboard.account.SVCCity))
                    {
                        // AppendLine inserts Environment.NewLine, so the city, state and postal
                        // code sit on a second line.
                        stringBuilder.AppendLine();
                        stringBuilder.Append(_viewModelDashboard.account.SVCCity);
                    }
                    if (!string.IsNullOrEmpty(_viewModelDashboard.account.SVCStateCode))
                    {
                        stringBuilder.Append(", " + _viewModelDashboard.account.SVCStateCode);
                    }
                    if (!string.IsNullOrEmpty(_viewModelDashboard.account.SVCPostalCode))
                    {
                        stringBuilder.Append(" " + _viewModelDashboard.account.SVCPostalCode);
                    }
                    _control.TextViewServiceCenterAddress.Text = stringBuilder.ToString();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
        private void ShowHideCallButton()
        {
            try
            {
                // Call button visibility follows the view model's ShowCallButton on every repaint.
                if (_viewModelDashboard.ShowCallButton)
                {
                    _control.LinearLayoutCall.Visibility = ViewStates.Visible;
                }
                else
                {
                    _control.LinearLayoutCall.Visibility = ViewStates.Gone;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void CheckActionNeededAndCalibration()
        {
            try
            {
                // Picks the status colour from the action state. A later block can override the
                // result.
                var isActionNeeded = _viewModelDashboard.isActionNeeded();
                if (isActionNeeded)
                {
                    if (_viewModelDashboard.DashboardActionModels.Count > 0)
                    {
                        // A single action card with IsGreenStatuswithActionCard stays green; more
                        // cards, or a card without that flag, turn the status red.
                        if (_viewModelDashboard.DashboardActionModels.Count == 1 && _viewModelDashboard.IsGreenStatuswithActionCard)
                        {
                            ShowGreenStatus();
                        }
                        else
                        {
                            ShowRedStatus();
                        }
                    }
                    else if (_viewModelDashboard.IsDeviceTypeLegacy() && _viewModelDashboard.account.IsResetLockout && _viewModelDashboard.DashboardActionModels.Count == 0)
                    {
                        // With no action cards, a legacy device with IsResetLockout set turns red;
                        // otherwise the status is green.
                        ShowRedStatus();
                    }
                    else
                    {
                        ShowGreenStatus();
                    }

                }
                //Some cases where we required to show GREEN status and Caluculations bar
                if (_viewModelDashboard.CheckIfCalibrationIsPossible())
                {
                    // When calibration is possible, this overrides the block above: the status is
                    // green only if a work order is available and no action is needed, and red
                    // otherwise. For example, one green-flag card gives green above, but red here
                    // because an action is needed.
                    bool IsAvailableCal = _viewModelDashboard.IsActionNeedWithWorkOrderAvailable();
                    if (IsAvailableCal && !isActionNeeded)
                    {
                        ShowGreenStatus();
                    }
                    else
                    {
                        ShowRedStatus();
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
        /// <summary>
        /// Used for legacy and elert device types change the text for Calibration and Order lockout
        /// </summary>
        private void LegacyOrElertViewChange()
        {
            // Elert devices hide the lockout tile. Legacy devices show it, disabled and greyed for
            // inactive users. Other device types keep whatever state the tile already has.
            if (_viewModelDashboard.account.DeviceType == (int)Constants.DeviceType.Elert) //813
            {
                _control.CardViewOrderLockout.Visibility = ViewStates.Gone;
            }
            else if (_viewModelDashboard.account.DeviceType == (int)Constants.DeviceType.Legacy) //812
            {
                _control.CardViewOrderLockout.Visibility = ViewStates.Visible;
                if (!_isActiveUser)
                {
                    _control.CardViewOrderLockout.Enabled = false;
                    LegecyLockoutDisableGray();
                }
            }
        }

        private void CardViewOrderLockout_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks active status again from the view model rather than the cached flag.
                if (_viewModelDashboard.IsActiveUser())
                {
                    LogEvent.HomeQuickLinksTileLinkTap("lockout");
                    LogEvent.CE_QuickLinksTileLinkTap("Lockout");
                    // A scheduled calibration or a reset already in progress shows an information
                    // dialog; any other state starts the lockout flow.
                    var LegecyFlowStatus = _viewModelDashboard.CheckLegacyLockoutFlow();
                    if (LegecyFlowStatus == (int)Constants.LegacyLockoutFlow.Scheduled)
                    {
                        ShowClearAllActionDialog(AppConstant.CALIBRATION_EXIST);
                    }
                    else if (LegecyFlowStatus == (int)Constants.LegacyLockoutFlow.InProcess)
                    {
                        ShowClearAllActionDialog(AppConstant.RESET_LOCKOUT_INPROGRESS_LEGACY);
                    }
                    else
                    {
                        StartLockoutServiceCall();
                    }
                }
                else
                {
                    UserNotActiveDialoge();
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void ButtonDirection_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.DirectionTileLinkTap();
                LogEvent.CE_DirectionTileLinkTap();
                // The launch is delayed 300 ms through _handler. Exceptions inside the delayed
                // action have their own catch, because they happen after this method has returned.
                _handler.PostDelayed(() =>
                {
                    try
                    {
                        // The google.navigation: URI asks a navigation app for directions to the
                        // view model's map query address. If no app handles it, StartActivity
                        // throws and the catch just logs it.
                        var gmmIntentUri = global::Android.Net.Uri.Parse
                             ("google.navigation:q=" + _viewModelDashboard.GetMapQueryAddress());
                        var mapIntent = new Android.Content.Intent(Android.Content.Intent.ActionView, gmmIntentUri);
                        StartActivity(mapIntent);
                    }
                    catch (Exception ex)
                    {
                        LogWrapper.Info(ex.Message);
                    }
                }, 300);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void ButtonCall_Click(object sender, EventArgs e)
        {
            try
            {
                // The call is placed only when an account exists; otherwise the tap does nothing.
                if (_viewModelDashboard.account != null)
                {
                    LogEvent.CallTileLinkTap();
                    LogEvent.CE_CallTileLinkTap();
                    CallServiceCenter(_viewModelDashboard.account.PhoneNumber);
                }
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void CardViewPaymentOption_Click(object sender, EventArgs e)
        {
            try
            {
                LogEvent.HomeQuickLinksTileLinkTap("payments");
                LogEvent.CE_QuickLinksTileLinkTap("Payments");
                // Logs the tap under two event names, then opens the payment screen.
                GoToPayment();
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private void CardViewServiceDate_Click(object sender, EventArgs e)
        {
            try
            {
                // Review mode is cleared unless the view model says rescheduling applies, so the
                // result shows the plain calibration message.
                if (!_viewModelDashboard.IsRescheduleCalibration)
                {
                    _isReviewButton = false;
                }
                var NextCalibrationDate = _viewModelDashboard.account.NextCalibrationDate;
                // A known calibration date on an account that is not pending fetches the
                // calibration message. Its result is handled in the
                // GetCalibrationDaysExpireMessage case.
                if (_viewModelDashboard.account.NextCalibrationDate.Date != DateTime.MinValue.Date && _viewModelDashboard.account.CustomerStatus != "Pending")
                {
                    LogEvent.HomeQuickLinksTileLinkTap("calibration");
                    LogEvent.CE_QuickLinksTileLinkTap("Calibration");
                    _progress.Show();
                    _viewModelDashboard.CalibrationMessageServiceCallAsync();
                }
                else if (_viewModelDashboard.account.CustomerStatus == "Pending")
                {
                    // A pending account with no confirmed install date gets the scheduling dialog.
                    // A pending account with a confirmed date, or a non-pending account without a
                    // calibration date, gets nothing.
                    if (_viewModelDashboard.account.InstallDateConfirmed.Date == DateTime.MinValue.Date)
                    {
                        ShowScheduleInstallationDialog();
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void ActionAdapter_ItemClick(object sender, ClickEventArgs e)
        {
            try
            {
                string actionName = string.Empty;
                // The row position indexes DashboardActionModels, the list given to the adapter.
                // An unknown Id leaves actionName empty, so nothing is logged.
                int actionId = _viewModelDashboard.DashboardActionModels[e.Position].Id;
                switch (actionId)
                {
                    case (int)Constants.ActionName.Pay:
                        actionName = "Pay";
                        _mainActivity.ReplaceToPayment();
                        break;
                    case (int)Constants.ActionName.SignLease:
                        actionName = "Sign";
                        ViewSignLeaseServiceCall();
                        break;
                    case (int)Constants.ActionName.ResetLockout:
                        actionName = "Reset";
                        StartLockoutServiceCall();
                        break;
                    case (int)Constants.ActionName.Schedule://legacy complete calibration
                        actionName = "Call";
                        var message = _viewModelDashboard.GetCompleteCalibrationMessage();
                        ShowScheduleCalibrationDialog(message);
                        break;
                    case (int)Constants.ActionName.CalibrationOrderCloseToLockout:
                        actionName = "Order";
                        // The close-to-lockout order passes true, and the ordered dialog later
                        // shows it as past due.
                        RecalOrderServiceCall(e.Position, true);
                        break;
                    case (int)Constants.ActionName.CalibrationNeeded:
                        actionName = "Order";
                        RecalOrderServiceCall(e.Position, false);
                        break;
                    case (int)Constants.ActionName.ReviewCalibration:
                        actionName = "Review";
                        // Sets the review flag before the request, so the result builds the review
                        // layout.
                        _isReviewButton = true;
                        _progress.Show();
                        _viewModelDashboard.CalibrationMessageServiceCallAsync();
                        break;
                    // Both support actions dial the account's lockout contact number.
                    case (int)Constants.ActionName.SupportCall:
                        actionName = "Support";
                        CallServiceCenter(_viewModelDashboard.account.ContactNumberForLockout);
                        break;
                    case (int)Constants.ActionName.CallSupport:
                        actionName = "Support";
                        CallServiceCenter(_viewModelDashboard.account.ContactNumberForLockout);
                        break;
                    case (int)Constants.ActionName.Refresh://same as reset lockout, only action name changed.
                        actionName = "Refresh";
                        // The stored lockout time, or an empty string if none, goes to the view
                        // model's IsWithinFifteenMinutes. A non-empty result is the remaining
                        // time, which is placed before " minute." in a wait message. An empty
                        // result starts the reset call at once.
                        string timeRemaining = _viewModelDashboard.IsWithinFifteenMinutes(GetLockoutTime());
                        if (!string.IsNullOrEmpty(timeRemaining))
                        {
                            ShowClearAllActionDialog(AppConstant.RESET_LOCKOUT_INPROGRESS + " " + AppConstant.RESET_LOCKOUT_PLEASE_WAIT + timeRemaining + " minute.");
                        }
                        else
                        {
                            CallServiceResetCustomerLockout();
                        }
                        break;
                    case (int)Constants.ActionName.ExtendLease:
                        actionName = "Extend";
                        _mainActivity.ReplaceToLeaseExtention();
                        break;
                    // A past-due lockout reset action only reopens the reset-ordered dialog.
                    case (int)Constants.ActionName.RequestLockoutResetPastDue://open lockout reset order dialog if found
                        actionName = "Schedule";
                        ShowLockoutResetOrderedDialog();
                        break;
                    case (int)Constants.ActionName.ScheduleInstallation:
                        actionName = "Schedule ";
                        LogEvent.CE_ScheduleInstallationLinkTap();
                        ShowScheduleInstallationDialog();
                        break;
                    default:
                        break;
                }
                if (!string.IsNullOrEmpty(actionName))
                {
                    LogEventForActionItem(actionName);
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void ViewSignLeaseServiceCall()
        {
            try
            {
                // Inactive users get the not-active dialog instead of the sign-lease request.
                if (_viewModelDashboard.IsActiveUser())
                {
                    _progress.Show();
                    _viewModelDashboard.ViewSignServiceCallAsync();
                }
                else
                {
                    UserNotActiveDialoge();
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        ///  to add task to for ordering of recal and open calibration dialog
        /// </summary>
        /// <param name="Position"></param>
        private void RecalOrderServiceCall(int Position, bool IsPastDueAvailable)
        {
            try
            {
                // Only the first action row can be ordered; lower rows get a not-yet-open message.
                // _isPastDue is set only when an order is actually sent.
                if (_viewModelDashboard.IsActiveUser())
                {
                    if (Position == 0)
                    {
                        _isPastDue = IsPastDueAvailable;
                        _progress.Show();
                        _viewModelDashboard.RecalOrderServiceCallAsync();
                    }
                    else
                    {
                        ShowClearAllActionDialog(GetString(Resource.String.vehicle_maintenance_is_due_is_not_yet_open_for_reservations));
                    }
                }
                else
                {
                    UserNotActiveDialoge();
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void LogEventForActionItem(string actionName)
        {
            // One call gets the lower-cased action name and the other gets it as passed in.
            LogEvent.HomeActionTileLinkTap(actionName.ToLower());
            LogEvent.CE_ActionTileLinkTap(actionName);
        }

        private void ShowGreenStatus()
        {
            // _isAccountGreen is read later by SetUserPropertyAccountStatus and ActionItemBlinker.
            _isAccountGreen = true;
            _control.TextViewStatus.Text = GetString(Resource.String.green_status);
            _control.TextViewStatusMessage.Text = GetString(Resource.String.green_status_mesage);
            _control.ViewAccountStatus.SetBackgroundResource(Resource.Color.iL_green);
            _control.ImageViewStatus.Visibility = ViewStates.Gone;
            _control.ViewActionStatus.SetBackgroundResource(Resource.Color.iL_green);
            _control.TextviewActionNeeded.SetTextColor(Color.ParseColor(this.Activity.GetString(Resource.Color.iL_green)));
        }

        private void ShowRedStatus()
        {
            // Clears _isAccountGreen, which SetUserPropertyAccountStatus and ActionItemBlinker
            // read.
            _isAccountGreen = false;
            _control.ViewAccountStatus.SetBackgroundResource(Resource.Color.iL_red);
            _control.TextViewStatus.Text = GetString(Resource.String.red_status);
            _control.TextViewStatusMessage.Text = GetString(Resource.String.red_status_mesage);
            _control.ImageViewStatus.Visibility = ViewStates.Visible;
            _control.ViewActionStatus.SetBackgroundResource(Resource.Color.iL_red);
            _control.TextviewActionNeeded.SetTextColor(Color.ParseColor(this.Activity.GetString(Resource.Color.iL_red)));
        }

        private void SetActionNeededRecyclerView()
        {
            _control.RecyclerViewAction.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(this.Activity));
            var dividerDrawable = Android.Support.V4.Content.ContextCompat.GetDrawable(this.Activity, Resource.Drawable.divider);
            _control.RecyclerViewAction.AddItemDecoration(
                new DividerItemDecoration(dividerDrawable)
                );

            _control.RecyclerViewAction.HasFixedSize = true;
            // The adapter's ItemClick is wired to ActionAdapter_ItemClick before it is set on the
            // list.
            this.ActionAdapter = new DashboardActionAdapter(this.Activity, _viewModelDashboard.DashboardActionModels);
            this.ActionAdapter.ItemClick += ActionAdapter_ItemClick;
            _control.RecyclerViewAction.SetAdapter(this.ActionAdapter);

            // The action-needed card is visible only while there are action models.
            if (_viewModelDashboard.DashboardActionModels.Count > 0)
            {
                _control.CardViewActionNeeded.Visibility = ViewStates.Visible;
            }
            else
            {
                _control.CardViewActionNeeded.Visibility = ViewStates.Gone;
            }
        }

        private void CallServiceCenter(string phoneNumber)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(phoneNumber))
                {
                    // The pattern removes a leading plus and every other non-digit. For example,
                    // "+1 (555) 010-2000" becomes "15550102000".
                    var phoneRegexNew = System.Text.RegularExpressions.Regex.Replace(phoneNumber, @"^(\+)|\D", "");
                    var uri = global::Android.Net.Uri.Parse("tel:" + phoneRegexNew);
                    // ActionDial opens the dialer with the number filled in; the user still has to
                    // place the call.
                    var intent = new Android.Content.Intent(Android.Content.Intent.ActionDial);
                    intent.SetData(uri);
                    StartActivity(intent);
                }
                else
                {
                    // A null, empty or blank number shows a toast instead of opening the dialer.
                    ToastWrapper.ShowToast(Activity, "Not a valid number");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void GoToPayment()
        {
            try
            {
                // Casts the host again rather than using _mainActivity; it opens the same payment
                // screen as the Pay action.
                var mainActivity = (ActivityMain)this.Activity;
                mainActivity.ReplaceToPayment();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void ShowClearAllActionDialog(string clearActionMesaage)
        {
            try
            {
                // A generic message dialog used for information and restriction texts; it is not
                // shown while the activity is finishing.
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();
                    args.PutString(Constants.ARG_CLEAR_ACTION_MESSAGE, clearActionMesaage);
                    DialogFragmentClearAction mDialog = DialogFragmentClearAction.NewInstance(args);
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void ShowCalibrationServiceOrderedDialog()
        {
            try
            {
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();
                    // The dialog shows the reloaded next calibration date and the past-due flag
                    // set when the order was sent.
                    args.PutString(Constants.ARG_CALIBRATION_DATE, _viewModelDashboard.account.NextCalibrationDate.ToString(AppConstant.DATEFORMAT_DDDMMMDD));
                    args.PutBoolean(Constants.ARG_IS_PAST_DUE, _isPastDue);
                    DialogFragmentCalibrationServiceOrder mDialog = DialogFragmentCalibrationServiceOrder.NewInstance(args);
                    mDialog.ButtonCallServiceCenterClick += MDialogCalibrationOrder_ButtonCallServiceCenterClick;
                    mDialog.ImageViewCloseClick += MDialog_ImageViewCloseClick;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Closing the calibration-ordered dialog needs no further action here.
        /// </summary>
        private void MDialog_ImageViewCloseClick(object sender, DialogEventArg e)
        {
            //close
        }

        private void MDialogCalibrationOrder_ButtonCallServiceCenterClick(object sender, DialogEventArg e)
        {
            //fire service center phone call;
            CallServiceCenter(_viewModelDashboard.account.PhoneNumber);
        }

        private void ShowScheduleCalibrationDialog(string message)
        {
            try
            {
                if (!this.Activity.IsFinishing)
                {
                    // The call button dials the account's main phone number, and closing re-shows
                    // the call button on the dashboard.
                    Bundle args = new Bundle();
                    args.PutString(Constants.ARG_SCHEDULE_CALIBRATION_MESSAGE, message);
                    DialogFragmentScheduleCalibration mDialog = DialogFragmentScheduleCalibration.NewInstance(args);
                    mDialog.ButtonCallServiceCenterClick += MDialogScheduleCalibration_ButtonCallServiceCenterClick;
                    mDialog.ImageViewCloseClick += MDialog_ImageViewCloseClick1;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
        private void ShowScheduleInstallationDialog()
        {
            try
            {
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();
                    DialogFragmentScheduleInstallation mDialog = DialogFragmentScheduleInstallation.NewInstance(args);
                    // The call button dials the account's schedule-installation number instead of
                    // the main number.
                    mDialog.ButtonCallServiceCenterClick += MDialog_ButtonCallServiceCenterClick;
                    mDialog.ImageViewCloseClick += MDialog_ImageViewCloseClick1;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void MDialog_ButtonCallServiceCenterClick(object sender, DialogEventArg e)
        {
            CallServiceCenter(_viewModelDashboard.account.ScheduleInstallationNumber);
        }

        private void MDialog_ImageViewCloseClick1(object sender, DialogEventArg e)
        {
            // Shared close handler for the schedule-calibration and schedule-installation dialogs;
            // it re-shows the call button.
            _control.LinearLayoutCall.Visibility = ViewStates.Visible;
        }

        private void MDialogScheduleCalibration_ButtonCallServiceCenterClick(object sender, DialogEventArg e)
        {
            //call service center
            if (_viewModelDashboard.account != null)
            {
                CallServiceCenter(_viewModelDashboard.account.PhoneNumber);
            }
        }

        private void ShowRequestLockoutResetDialog(string amount)
        {
            try
            {
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();
                    args.PutString(Constants.ARG_CALIBRATION_AMOUNT, amount);
                    DialogFragmentRequestLockoutReset mDialog = DialogFragmentRequestLockoutReset.NewInstance(args);
                    // Accepting goes straight to the customer reset-lockout call.
                    mDialog.ButtonAcceptContinueClick += MDialogRequestLockout_ButtonAcceptContinueClick;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void MDialogRequestLockout_ButtonAcceptContinueClick(object sender, DialogEventArg e)
        {
            //clal lockout service
            CallServiceResetCustomerLockout();
        }


        private void ShowInALockoutDialog(string amount)
        {
            try
            {
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();
                    // The amount text comes from LockoutFeeResponse.
                    args.PutString(Constants.ARG_CALIBRATION_AMOUNT, amount);
                    DialogFragmentInALockout mDialog = DialogFragmentInALockout.NewInstance(args);
                    mDialog.ButtonAcceptContinueClick += MDialogInLockout_ButtonAcceptContinueClick;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void MDialogInLockout_ButtonAcceptContinueClick(object sender, DialogEventArg e)
        {
            try
            {
                _progress.Show();
                // Progress is shown first. Legacy devices order a reset-lockout work order, and
                // other devices start the lockout call; both results return through
                // OpeartaionEvent.
                if (_viewModelDashboard.account != null && (int)Constants.DeviceType.Legacy == _viewModelDashboard.account.DeviceType)
                {
                    _viewModelDashboard.ResetLockoutWorkorderServiceCallAsync();
                }
                else
                {
                    //reset lockout services
                    _viewModelDashboard.LockoutServiceCallAsync();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void ShowLockoutResetOrderedDialog()
        {
            try
            {
                if (!this.Activity.IsFinishing)
                {
                    Bundle args = new Bundle();

                    // The call button dials the account's main phone number, and closing the
                    // dialog does nothing further.
                    DialogFragmentLockoutResetOrdered mDialog = DialogFragmentLockoutResetOrdered.NewInstance(args);
                    mDialog.ButtonCallServiceCenterClick += MDialogLockoutReset_ButtonCallServiceCenterClick;
                    mDialog.ImageViewCloseClick += MDialog_ImageViewCloseClick_LockoutResetOrdered;
                    mDialog.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void MDialog_ImageViewCloseClick_LockoutResetOrdered(object sender, DialogEventArg e)
        {
        }

        private void MDialogLockoutReset_ButtonCallServiceCenterClick(object sender, DialogEventArg e)
        {
            //fire service center phone call;
            CallServiceCenter(_viewModelDashboard.account.PhoneNumber);
        }

        private void ShowResetLockoutSuccessDialog()
        {
            // Hides the call button and shows the success dialog; when it is closed, the dashboard
            // reloads and the lockout time is stored.
            _control.LinearLayoutCall.Visibility = ViewStates.Gone;
            Bundle args = new Bundle();
            DialogFragmentResetLockoutSuccess mDialog = DialogFragmentResetLockoutSuccess.NewInstance(args);
            mDialog.imageViewCloseClick += MDialog_imageViewCloseClick;
            mDialog.Show(ChildFragmentManager, "");
        }

        private void MDialog_imageViewCloseClick(object sender, DialogEventArg e)
        {
            // Reloads so the cleared lockout shows up, then stamps the time that the Refresh
            // action's wait check compares against.
            LoginServiceCall();
            SaveLockoutTime(DateTime.Now.ToString());
        }

        /// <summary>
        /// To start task for service from dashboard page
        /// </summary>
        private void StartLockoutServiceCall()
        {
            try
            {
                if (_viewModelDashboard.IsActiveUser())
                {
                    // Eligible accounts fetch the lockout fee first; LockoutFeeResponse then opens
                    // the fee dialog whose accept button starts the reset.
                    if (_viewModelDashboard.account != null && _viewModelDashboard.account.ResetLockoutEligibilityStatus == (int)Constants.LockoutEligibilityStatus.Eligible)
                    {
                        _progress.Show();
                        _viewModelDashboard.LockoutFeeServiceCallAsync();
                    }
                    else if (_viewModelDashboard.account.ResetLockoutEligibilityStatus == (int)Constants.LockoutEligibilityStatus.Ineligible
                        && !string.IsNullOrEmpty(_viewModelDashboard.CheckOtherCodeExist()))
                    {
                        // Ineligible accounts whose view model reports another code message get an
                        // eligibility dialog with a fixed support line. Its call button dials the
                        // lockout contact number.
                        if (!this.Activity.IsFinishing)
                        {
                            String message = _viewModelDashboard.CheckOtherCodeExist();
                            String subMessage = "Kindly contact support to resolve this.";
                            Bundle args = new Bundle();
                            args.PutString(Constants.ARG_MESSAGE, message);
                            args.PutString(Constants.ARG_SUB_MESSAGE, subMessage);
                            DialogFragmentResetLockoutEligibility mDialog = DialogFragmentResetLockoutEligibility.NewInstance(args);
                            mDialog.ButtonCallServiceCenterClick += DialogResetLockoutEligibility_ButtonCallServiceCenterClick;
                            mDialog.Show(ChildFragmentManager, "");
                        }
                    }
                    else
                    {
                        // Any other state shows the lockout restriction message.
                        string restrictionMessage = GetString(Resource.String.inlock_restriction);
                        ShowClearAllActionDialog(restrictionMessage);
                    }
                }
                else
                {
                    UserNotActiveDialoge();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void DialogResetLockoutEligibility_ButtonCallServiceCenterClick(object sender, DialogEventArg e)
        {
            CallServiceCenter(_viewModelDashboard.account.ContactNumberForLockout);
        }

        /// <summary>
        ///  workmanager request for token sent to server pending
        /// </summary>
        private async void StartServiceRegisterTokenAsync()
        {
            try
            {
                string tokenID = string.Empty;
                // Registration is skipped once the token sync flag is stored as true.
                var tokenStatus = _preferences.GetBoolean(Constants.PrefIsTokenSynced, false);
                if (!tokenStatus)
                {
                    tokenID = _preferences.GetString(Constants.PrefFCMToken, string.Empty);
                    // A token saved in preferences is used first. Only when none is saved is it
                    // fetched from Firebase instance ID; AsAsync turns the Play services task into
                    // an awaitable.
                    if (string.IsNullOrEmpty(tokenID))
                    {
                        var instanceIdResult = await FirebaseInstanceId.Instance.GetInstanceId().AsAsync<IInstanceIdResult>();
                        tokenID = instanceIdResult.Token;
                    }
                    // The device is identified by the Android secure ANDROID_ID, with OS fixed to
                    // "Android".
                    var notificationToken = new NotificationTokenModel()
                    {
                        DeviceID = global::Android.Provider.Settings.Secure.GetString(this.Activity.ContentResolver, global::Android.Provider.Settings.Secure.AndroidId),
                        DeviceOS = "Android",
                        Token = tokenID
                    };
                    // Not awaited. Both async void methods catch their own exceptions, because an
                    // exception escaping async void would be rethrown on the UI thread's context.
                    ServiceRegisterTokenAsync(notificationToken);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void FcmNotificationResponse()
        {
            // Marks the token as synced, so StartServiceRegisterTokenAsync skips registration from
            // now on.
            _preferences.Edit().PutBoolean(Constants.PrefIsTokenSynced, true).Apply();
        }
        private async void ServiceRegisterTokenAsync(NotificationTokenModel notificationToken)
        {
            try
            {
                await _viewModelDashboard.StartServiceRegisterTokenAsync(notificationToken);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void CallServiceResetCustomerLockout()
        {
            try
            {
                // Shows progress and starts the lockout call; its result returns through
                // OpeartaionEvent.
                _progress.Show();
                _viewModelDashboard.LockoutServiceCallAsync();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        public void UIUpdateOnLockoutSucceess()
        {
            try
            {
                // A public entry point for reporting a successful lockout reset; it opens the same
                // success dialog used by CustomerLockoutResponse.
                ShowResetLockoutSuccessDialog();
                LogWrapper.Info("lokout suceesss and remove action needed.");
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        public void UIUpdateOnLockoutFail()
        {
            try
            {
                // A public entry point for reporting a failed reset; reloading the dashboard
                // brings the server's updated action items.
                LoginServiceCall();
                LogWrapper.Info("lokout fail and add fail action needed.");
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        private void SetUserPropertyAccountStatus()
        {
            try
            {
                // Reports the colour left by the last status call in this repaint, so it must run
                // after the status has been decided.
                if (_isAccountGreen)
                {
                    LogEvent.SetUserProperty(AnalyticsConst.UserProperty.AccountStatus, "Green");
                }
                else
                {
                    LogEvent.SetUserProperty(AnalyticsConst.UserProperty.AccountStatus, "Red");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
        private void SetUserPropertyLeaseStatus()
        {
            try
            {
                // A missing authentication response throws here and is caught, so no lease status
                // is sent.
                if (_viewModelDashboard.authenticateUserResponse.IsOriginalLeaseReceived)
                {
                    LogEvent.SetUserProperty(AnalyticsConst.UserProperty.LeaseStatus, "Signed");
                }
                else
                {
                    LogEvent.SetUserProperty(AnalyticsConst.UserProperty.LeaseStatus, "Not Signed");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
        private void SetUserPropertyLeaseDuration()
        {
            // Not wrapped in try. An exception here, such as a missing account, ends
            // SetDashboardData's remaining steps through that method's catch.
            LogEvent.SetUserProperty(AnalyticsConst.UserProperty.AgreementDuration, _viewModelDashboard.account.LeaseDays.ToString());
        }

        private void SetUserPropertyUserActionItems()
        {
            // Sends the view model's summary string of the current action items.
            LogEvent.SetUserProperty(AnalyticsConst.UserProperty.UserActionItems, _viewModelDashboard.GetActionString());
        }

        private void SetUserPropertyCustomerState()
        {
            // Also unguarded, so a missing account stops the rest of SetDashboardData.
            LogEvent.SetUserProperty(AnalyticsConst.UserProperty.CustomerState, _viewModelDashboard.account.RegulatoryState);
        }

        private void ActionItemBlinker()
        {
            // The flash colour follows _isAccountGreen.
            string color = "#ff0000";// R.color.iL_red;
            if (_isAccountGreen)
            {
                color = "#84bd00";// R.color.iL_green;
            }
            // Animates the flash area's background from ivory to the status colour and back.
            // ArgbEvaluator blends each colour channel separately; without it the ints would be
            // blended as plain numbers and give the wrong colours in between.
            ObjectAnimator colorFade = ObjectAnimator.OfInt(_control.LinearLayoutFlash, "backgroundColor", Color.Ivory, Color.ParseColor(color), Color.Ivory);
            colorFade.SetDuration(1500);
            colorFade.SetEvaluator(new ArgbEvaluator());
            // RepeatCount 2 gives three runs of 1500 ms, 4.5 s in all. Each run starts and ends on
            // ivory, so reversing looks the same as running forward.
            colorFade.RepeatMode = ValueAnimatorRepeatMode.Reverse;
            colorFade.RepeatCount = 2;
            colorFade.Start();
        }
    }
}
