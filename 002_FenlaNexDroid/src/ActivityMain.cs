/*
 * Hosts one fragment container and switches its screens from four entry points: the side drawer,
 * the bottom bar, notification extras in the launching or new intent, and the back key. Every
 * route ends in a ReplaceTo method, which sets the toolbar's logo and title views, builds an
 * Arguments bundle and calls NavigateTo. NavigateTo records the shown fragment in
 * _currentFragment. That field is the shared state behind every ReplaceTo guard and behind the
 * dispatch in OnBackPressed. Logout clears local tables and preferences, then hands over to
 * LoginActivity. A granted storage permission routes through the static PDFFileCode to write and
 * open PDF files.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Firebase.Perf.Metrics;
using System;
using System.Collections.Generic;

namespace FenlaNex.Droid
{
    /// <summary>
    /// SingleTop means a new intent aimed at a running instance on top arrives in OnNewIntent, not
    /// OnCreate. Listing Orientation and ScreenSize keeps the activity alive across rotation, so
    /// fields such as _currentFragment are not rebuilt. AdjustResize with StateHidden resizes the
    /// layout for the keyboard and starts with the keyboard hidden.
    /// </summary>
    [Activity(Label = "ActivityMain", MainLauncher = false, HardwareAccelerated = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class ActivityMain : Android.Support.V7.App.AppCompatActivity
    {
        /// <summary>
        /// Log tag shared by every message in the storage-permission flow.
        /// </summary>
        private const string PermissionDebugTag = "DebugTagActivityMain";
        /// <summary>
        /// Request code passed to RequestPermissions and matched again in
        /// OnRequestPermissionsResult; results carrying any other code are ignored there.
        /// </summary>
        private const int StoragePermissionCode = 111;

        /// <summary>
        /// Created lazily and shared by the exit and logout dialogs. Each use sets the message and
        /// both buttons again before Show, so one dialog's settings never carry into the other.
        /// </summary>
        private Android.Support.V7.App.AlertDialog.Builder alert;

        /// <summary>
        /// Listens for drawer events. Its indicator is switched off, so the drawer is opened from
        /// imageViewOption, not from a toolbar icon.
        /// </summary>
        MyActionBarDrawerToggle drawerToggle;
        private Android.Support.V4.Widget.DrawerLayout drawerLayout;
        private Android.Support.Design.Widget.NavigationView _navigationView;
        private Android.Support.V7.Widget.Toolbar _toolbar;

        private TextView textViewTitle;
        private TextView textViewPaymentTitle;
        private ImageView imageViewLauncher;
        private ImageView imageViewLogo;
        private ImageView imageViewNotification;
        private ImageView imageViewOption;

        private TextView textViewCount;
        private ImageView imageViewCloseNav;
        /// <summary>
        /// Default shared preferences, assigned in InitializeDrawer. Any method reading it,
        /// including the Crashlytics line in OnCreate, must run after InitializeDrawer.
        /// </summary>
        private ISharedPreferences _preferences;
        private Android.Support.Design.Widget.BottomNavigationView _bottomNavigationView;
        /// <summary>
        /// Fragment most recently handed to NavigateTo, null until the first navigation. Each
        /// ReplaceTo method compares its type against this field, and OnBackPressed dispatches on
        /// it.
        /// </summary>
        private Android.Support.V4.App.Fragment _currentFragment;

        /// <summary>
        /// Static, so every instance shares it. It is set before storage permission is requested
        /// and read by CheckPdFCode once the permission is granted, to decide which PDF to write.
        /// </summary>
        public static int PDFFileCode { get; set; }

        /// <summary>
        /// Built in OnCreate with this activity. It is registered in OnResume and unregistered in
        /// OnPause, so it only receives broadcasts while the activity is in the foreground.
        /// </summary>
        private MyNotificationBroadcastReceiver _receiver;
        private static readonly string TAG = "MainActivity";
        internal static readonly int NOTIFICATION_ID = 100;

        /// <summary>
        /// Used by ClearTable at logout. Its EventSendResponse event is wired to a handler in
        /// InitializeDrawer.
        /// </summary>
        private DataLayer _dataLayer;

        /// <summary>
        /// Public view references found in InitializeDrawer, so other classes holding this activity
        /// can reach them.
        /// </summary>
        public ViewGroup viewContent;
        public FrameLayout frameLayoutFullScreen;
        private AccountDB _accountDB;
        /// <summary>
        /// Read by CheckReplaceToChat as the first of its three conditions; it defaults to false.
        /// </summary>
        private bool _isChatDisplay;

        /// <summary>
        /// Called when [create].
        /// </summary>
        /// <param name="savedInstanceState">Saved instance state.</param>
        [AddTrace(Name = "trace_main_oncreate", Enabled = true)]
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The base call comes first so the support library can restore fragment state before
            // this method touches views.
            base.OnCreate(savedInstanceState);

            // Paints the window background with the gradient drawable behind every fragment.
            Window.SetBackgroundDrawableResource(Resource.Drawable.background_primary_gradient);
            // The receiver must exist before OnResume registers it.
            _receiver = new MyNotificationBroadcastReceiver(this);
            // The layout must be inflated before the next calls. InitializeDrawer finds the views
            // with FindViewById, and UIClickEvents attaches handlers to those views. Swapping
            // those two calls would throw on null views.
            SetContentView(Resource.Layout.activity_main);

            // Initialise Layout
            this.InitializeDrawer();

            // UI Events
            this.UIClickEvents();

            // Set material UI Settings
            this.MaterialSettings();

            //Check if Google Services are available or not
            this.IsPlayServicesAvailable();

            //Notification
            this.CreateNotificationChannel();

            // Initialises the default Firebase app with this context before the Performance and
            // Crashlytics calls below.
            Firebase.FirebaseApp.InitializeApp(this);

            // Reads the device's Secure.AndroidId and writes it to the debug log only.
            string android_id = Android.Provider.Settings.Secure.GetString(this.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            Android.Util.Log.Debug(TAG, "AndroidID: " + android_id);

            // Handles a notification tap that launched the activity. It may navigate straight
            // away, which sets _currentFragment before the null check below.
            this.SetNavigationOnIntentValue(this.Intent);

            // Turns on Firebase Performance collection, which the AddTrace attributes in this
            // class report through.
            Firebase.Perf.FirebasePerformance.Instance.PerformanceCollectionEnabled = true;

            // Tags crash reports with the stored customer id; when none is stored, 0 is used.
            Crashlytics.Crashlytics.SetInt("CustomerID", _preferences.GetInt(Constants.PrefCustomerID, 0));

            // By default set FALSE
            this.HideDeviceRemovalOption(false);

            this.IsChatDisplay(false);
            // The dashboard is shown only when the launch intent did not already navigate. For
            // example, a payment template id makes ReplaceToPayment set _currentFragment, so this
            // block is skipped and the payment screen stays.
            if (this._currentFragment == null)
            {
                this.PaymentTitleHide();
                this.ReplaceToDashboard();
            }
        }

        /// <summary>
        /// Materials the settings.
        /// </summary>
        private void MaterialSettings()
        {
            // The window flags and decor-view flags used below exist from API 21, so older devices
            // keep the theme's bars.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.Lollipop)
            {
                // The status bar must not be translucent if DrawsSystemBarBackgrounds is to paint
                // it with the window's bar colour.
                Window.ClearFlags(Android.Views.WindowManagerFlags.TranslucentStatus);
                Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

                Android.Views.View decorView = Window.DecorView;
                // Reads the current flags so the OR operations below add to them instead of
                // replacing them.
                var uiOptions = (int)decorView.SystemUiVisibility;
                var newUiOptions = uiOptions;

                // The light navigation bar and light status bar flags are added to the existing
                // system UI flags. LightNavigationBar only takes effect on API 26 and later, and
                // LightStatusBar on API 23 and later.
                newUiOptions |= (int)Android.Views.SystemUiFlags.LightNavigationBar;
                newUiOptions |= (int)Android.Views.SystemUiFlags.LightStatusBar;

                // Writes the combined mask back; the property is typed StatusBarVisibility, hence
                // the cast from int.
                decorView.SystemUiVisibility = (Android.Views.StatusBarVisibility)newUiOptions;
            }
        }

        /// <summary>
        /// Called when [new intent].
        /// </summary>
        /// <param name="intent">Intent.</param>
        protected override void OnNewIntent(Intent intent)
        {
            // Runs when a new intent reaches the running SingleTop instance, usually from a
            // notification tap while the app is open.
            Bundle bundle = new Bundle();
            bundle.PutString("ARG1", "Dashboard");
            string notificationQueue = string.Empty;

            //for retriving extra values sent from notification
            if (intent.Extras != null)
            {
                // Every key is visited and each value is read as a string. When both notification
                // keys are present, the status call and the navigation both happen, in KeySet
                // order.
                foreach (var key in intent.Extras.KeySet())
                {
                    var value = intent.Extras.GetString(key);
                    // A non-empty NotificationId is sent to the server as read.
                    if (key.Equals("NotificationId") && !string.IsNullOrEmpty(value) == true)
                    {
                        notificationQueue = value;
                        this.SetNotificationStatusServiceCallAsync(notificationQueue);
                    }
                    // A non-empty template id chooses the screen through
                    // SetNavigationScreenOnTempletID.
                    if (key.Equals("NotificationTemplateId") && !string.IsNullOrEmpty(value) == true)
                    {
                        this.SetNavigationScreenOnTempletID(Convert.ToInt32(value));
                    }

                    // Logs every key and value, including keys neither branch uses.
                    Android.Util.Log.Debug(TAG, "Key: {0} Value: {1}", key, value);
                }
            }
            else
            {
                // An intent with no extras returns to the dashboard; ReplaceToDashboard does
                // nothing if home is already shown.
                this.ReplaceToDashboard();
            }
            // The base call runs after the extras have been handled.
            base.OnNewIntent(intent);

        }

        /// <summary>
        /// Applies the same two extras as OnNewIntent, but for the launch intent. It reads them
        /// with GetStringExtra and guards the whole body with one try block.
        /// </summary>
        private void SetNavigationOnIntentValue(Intent intent)
        {
            try
            {
                if (intent != null && intent.Extras != null)
                {
                    var notificationId = intent.GetStringExtra("NotificationId");
                    // Only null is filtered out. An empty id still reaches
                    // SetNotificationStatusServiceCallAsync, which then leaves NotificationQueueID
                    // unset.
                    if (notificationId != null)
                    {
                        this.SetNotificationStatusServiceCallAsync(notificationId);
                    }

                    var notificationTemplateId = intent.GetStringExtra("NotificationTemplateId");
                    if (notificationTemplateId != null)
                    {
                        // The extra is parsed as an int, so "12" becomes 12 and is matched against
                        // the EnumNotificationType values.
                        this.SetNavigationScreenOnTempletID(Convert.ToInt32(notificationTemplateId));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception here, such as a FormatException from a non-numeric template id, is
                // only logged, and OnCreate goes on to show the dashboard.
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// SetNavigationScreenOnTempletID
        /// </summary>
        /// <param name="NotificstionTemID">NotificstionTemID</param>
        private void SetNavigationScreenOnTempletID(int NotificstionTemID)
        {
            try
            {
                // Maps a notification template id to a screen: ids not listed in any case leave
                // the current screen unchanged, as there is no default branch.
                switch (NotificstionTemID)
                {
                    case (int)EnumNotificationType.RecalDue2Day:
                    case (int)EnumNotificationType.RecalDue5Day:
                    case (int)EnumNotificationType.Lease_Expired:
                    case (int)EnumNotificationType.LockoutFail:
                    case (int)EnumNotificationType.LockoutProgress:
                    case (int)EnumNotificationType.Lockout_Success:
                    case (int)EnumNotificationType.Install2DayPre:
                    case (int)EnumNotificationType.LockoutElert:
                    case (int)EnumNotificationType.RecalMissed1DayPost:
                    case (int)EnumNotificationType.RecalMissed2DayPost:
                    case (int)EnumNotificationType.InstalledNowSignlease:
                        // Recal, lease, lockout and install templates all open the dashboard.
                        this.ReplaceToDashboard();
                        break;
                    case (int)EnumNotificationType.PaymentMissedPost1Day:
                    case (int)EnumNotificationType.PaymentMissedPost3Day:
                    case (int)EnumNotificationType.PaymentConfirmed:
                    case (int)EnumNotificationType.PaymentDay:
                    case (int)EnumNotificationType.PaymentDeclined:
                    case (int)EnumNotificationType.Payment3DayPre:
                    case (int)EnumNotificationType.NormalPayment3DayPre:
                        // Every payment-related template opens the payment holder screen.
                        this.ReplaceToPayment();
                        break;
                    case (int)EnumNotificationType.DUIContact:
                        // DUIContact opens the profile screen.
                        this.ReplaceToProfile();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Setes the notification status service call asynchronous.
        /// </summary>
        private async void SetNotificationStatusServiceCallAsync(string value)
        {
            // Declared async void, so callers cannot await it. The catch block keeps service
            // failures from escaping into the UI thread's context.
            try
            {
                // The service takes a list; here it always holds exactly one status record.
                var lstObjNotificationStatus = new List<NotificationStatusModel>();

                var objVMNotificationStatus = new ViewModelNotificationStatus();

                var objNotificationStatus = new NotificationStatusModel();

                //Deliver - DATETimeNUll
                //Read - Date Time Value
                if (!string.IsNullOrEmpty(value) == true)
                {
                    // An empty value leaves NotificationQueueID at its default.
                    objNotificationStatus.NotificationQueueID = value;
                }

                // Deliver is sent as null and Read as the current local time, marking this
                // notification read at the moment it is opened.
                objNotificationStatus.Deliver = null;

                objNotificationStatus.Read = DateTime.Now;

                lstObjNotificationStatus.Add(objNotificationStatus);

                // Awaited, so an exception thrown by the call lands in the catch below.
                await objVMNotificationStatus.ServiceCallAsync(lstObjNotificationStatus);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        protected override void OnResume()
        {
            // The base call runs first, then the receiver is registered for its custom action so
            // it works only while the activity is visible.
            base.OnResume();
            // Must stay paired with the UnregisterReceiver in OnPause; UnregisterReceiver throws
            // for a receiver that was never registered.
            this.RegisterReceiver(_receiver, new IntentFilter("com.lormelio.fenlanex.MyNotificationBroadcastReceiver"));
        }

        protected override void OnPause()
        {
            // Unregisters before base.OnPause so no broadcast is delivered to a paused activity.
            this.UnregisterReceiver(this._receiver);
            base.OnPause();
        }

        /// <summary>
        /// Initializes the drawer.
        /// </summary>
        private void InitializeDrawer()
        {
            // Account store used by CheckReplaceToChat to check whether chat is allowed.
            _accountDB = new AccountDB();

            // Gives the analytics helper this activity as its context before any LogEvent call
            // fires.
            LogEvent.SetContext(this);
            // Loads preferences and clears the logout flag on every create; SetPrefrenceValue sets
            // it back to true at logout.
            _preferences = PreferenceManager.GetDefaultSharedPreferences(this);
            _preferences.Edit().PutBoolean(Constants.PrefIsLogout, false).Apply();

            // The toolbar comes from the layout and is installed as the support action bar on the
            // next line.
            _toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);

            // After the toolbar becomes the action bar, its built-in title and home icons are
            // switched off, because the custom title views and logo show the screen name.
            this.SetSupportActionBar(_toolbar);
            this.SupportActionBar.SetTitle(Resource.String.empty_string);
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            this.SupportActionBar.SetDisplayShowHomeEnabled(false);
            this.SupportActionBar.SetDisplayShowTitleEnabled(false);

            // Root drawer layout; the drawer is opened and closed at GravityCompat.End.
            this.drawerLayout = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.drawerLayout);

            // Side menu whose item selections drive NavigationView_NavigationItemSelected.
            _navigationView = FindViewById<Android.Support.Design.Widget.NavigationView>(Resource.Id.nvView);

            // Public containers that other classes can reach through this activity.
            this.viewContent = FindViewById<ViewGroup>(Resource.Id.content);
            this.frameLayoutFullScreen = FindViewById<FrameLayout>(Resource.Id.fragment_chat);
            // Drawer menu taps are routed through the delayed switch in
            // NavigationView_NavigationItemSelected.
            this._navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

            // Set Default Home
            this._navigationView.SetCheckedItem(Resource.Id.nav_home);

            // The toggle ties the drawer to the toolbar. It is also added as a drawer listener, so
            // UIClickEvents can hook its DrawerOpened event.
            drawerToggle = new MyActionBarDrawerToggle(this, drawerLayout, _toolbar, Resource.String.open, Resource.String.close);
            drawerLayout.AddDrawerListener(drawerToggle);
            // The hamburger indicator is hidden, and SyncState then aligns the toggle with the
            // drawer's current open or closed state.
            this.drawerToggle.DrawerIndicatorEnabled = false;
            this.drawerToggle.SyncState();

            this._bottomNavigationView = FindViewById<Android.Support.Design.Widget.BottomNavigationView>(Resource.Id.bottomNavigationView);
            // Calls the helper with both flags false to set the bottom bar's shift behaviour.
            BottomNavigationViewUtils.SetShiftMode(this._bottomNavigationView, false, false);
            // Bottom bar taps are routed through BottomNavigationView_NavigationItemSelected.
            this._bottomNavigationView.NavigationItemSelected += this.BottomNavigationView_NavigationItemSelected;

            // Toolbar pieces that every ReplaceTo method shows, hides or retitles.
            textViewTitle = FindViewById<TextView>(Resource.Id.textViewTitle);
            textViewPaymentTitle = FindViewById<TextView>(Resource.Id.textViewPaymentTitle);
            this.imageViewLogo = FindViewById<ImageView>(Resource.Id.imageViewLogo);
            // Badge showing the stored notification count; see SetNotificationCount and HideCount.
            textViewCount = FindViewById<TextView>(Resource.Id.textViewCount);
            imageViewNotification = FindViewById<ImageView>(Resource.Id.imageViewNotification);
            imageViewOption = FindViewById<ImageView>(Resource.Id.imageViewOption);

            // For Close Navigation
            this.imageViewCloseNav = this._navigationView.GetHeaderView(0).FindViewById<ImageView>(Resource.Id.imageViewCloseNav);

            
            // The data layer is created here so ClearTable can use it at logout.
            this._dataLayer = new DataLayer();
            this._dataLayer.EventSendResponse += this.DataLayer_EventSendResponse;
        }

        /// <summary>
        /// Determines whether [is chat display] [the specified is display].
        /// </summary>
        /// <param name="isDisplay">if set to <c>true</c> [is display].</param>
        private void IsChatDisplay(bool isDisplay)
        {
        }

        /// <summary>
        /// Displays chat from settings
        /// </summary>
        private void DisplayChatMenu()
        {
        }

        /// <summary>
        /// DataLayer_EventSendResponse
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        /// <summary>
        /// UIs the click events.
        /// </summary>
        private void UIClickEvents()
        {
            // Sets the analytics context again, so the order of InitializeDrawer and this call
            // does not matter for LogEvent.
            LogEvent.SetContext(this);
            // The toolbar notification icon opens the notification list; the option icon opens the
            // drawer.
            this.imageViewNotification.Click += ImageViewNotification_Click;
            this.imageViewOption.Click += ImageViewOption_Click;

            // For Close Navigation
            this.imageViewCloseNav.Click += ImageViewCloseNav_Click;

            // Each opening of the drawer logs an analytics event and hides the keyboard.
            this.drawerToggle.DrawerOpened += DrawerToggle_DrawerOpened;

            // Subscribes to the shared RedirectLogin singleton; raising its event anywhere sends
            // this activity to the login screen.
            RedirectLogin.Instance.RedirectEvent += this.Instance_RedirectEvent;
        }

        /// <summary>
        /// Instances the redirect event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        private void Instance_RedirectEvent(object sender, OperationEventArgs e)
        {
            // Goes through the full logout path: tables and preferences are cleared before
            // LoginActivity starts.
            this.GotoLogin();
        }

        /// <summary>
        /// Handles the Click event of the imageViewOption control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ImageViewOption_Click(object sender, EventArgs e)
        {
            // Opens the drawer at the End edge, the same edge SetBackAlert checks.
            this.drawerLayout.OpenDrawer(Android.Support.V4.View.GravityCompat.End);
        }

        private void DrawerToggle_DrawerOpened(object s, ActionBarDrawerEventArgs e)
        {
            // Logs the expand event, then hides the soft keyboard so it does not cover the open
            // menu.
            LogEvent.CE_HamburgerMenuExpand();

            AppManager.getInstance().hideKeyBoard(this);
        }

        /// <summary>
        /// Handles the Click event of the imageViewNotification control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ImageViewNotification_Click(object sender, EventArgs e)
        {
            // Logs the tap, then shows NotificationFragment unless it is already shown.
            LogEvent.CE_HamburgerNotificationExpand();
            this.ReplaceToNotification();
        }

        /// <summary>
        /// Hides the count.
        /// </summary>
        public void HideCount()
        {
            // Zeroes the stored count and hides the badge together. SetNotificationCount only ever
            // makes the badge visible, so this is the path that hides it.
            _preferences.Edit().PutInt(Constants.PrefNotificationCount, 0).Apply();
            textViewCount.Visibility = ViewStates.Gone;
            textViewCount.Text = string.Empty;
        }

        /// <summary>
        /// Handles the Click event of the imageViewCloseNav control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ImageViewCloseNav_Click(object sender, EventArgs e)
        {
            // CloseDrawers closes any open drawer, whichever edge it is on.
            this.drawerLayout.CloseDrawers();
        }

        /// <summary>
        /// Shows the sign lease option.
        /// </summary>
        public void ShowLeaseOption()
        {
            // Shows or hides the lease agreement item in the drawer menu; other classes call these
            // to match the account state.
            this._navigationView.Menu.FindItem(Resource.Id.lease_agreement).SetVisible(true);
        }

        /// <summary>
        /// Hides the sign lease option.
        /// </summary>
        public void HideLeaseOption()
        {
            // Hides the lease agreement entry again.
            this._navigationView.Menu.FindItem(Resource.Id.lease_agreement).SetVisible(false);
        }

        /// <summary>
        /// Hides the device removal option.
        /// </summary>
        /// <param name="IsShow">True/False.</param>
        public void HideDeviceRemovalOption(bool IsShow)
        {
            // Both branches call SetVisible with IsShow, so the item ends up visible exactly when
            // IsShow is true. OnCreate passes false, which hides it at start.
            if (IsShow == true)
            {
                this._navigationView.Menu.FindItem(Resource.Id.device_removal).SetVisible(IsShow);
            }
            else
            {
                this._navigationView.Menu.FindItem(Resource.Id.device_removal).SetVisible(IsShow);
            }
        }
        /// <summary>
        /// Shows the vehicle maintenance option.
        /// </summary>
        public void ShowVehicalMaintenanceOption()
        {
            // Toggles the vehicle maintenance entry in the drawer; public so other classes can
            // control it.
            this._navigationView.Menu.FindItem(Resource.Id.vehicle_maintenance_services).SetVisible(true);
        }

        /// <summary>
        /// Hides the vehicle maintenance option.
        /// </summary>
        public void HideVehicalMaintenanceOption()
        {
            // Hides the vehicle maintenance entry.
            this._navigationView.Menu.FindItem(Resource.Id.vehicle_maintenance_services).SetVisible(false);
        }
        /// <summary>
        /// Shows the Change Service Center option.
        /// </summary>
        public void ShowChangeServiceCenterOption()
        {
            // Toggles the change-service-center entry in the drawer.
            _navigationView.Menu.FindItem(Resource.Id.nav_item_change_service_center).SetVisible(true);
        }

        /// <summary>
        /// Hides the Change Service Center option.
        /// </summary>
        public void HideChangeServiceCenterOption()
        {
            // Hides the change-service-center entry.
            this._navigationView.Menu.FindItem(Resource.Id.nav_item_change_service_center).SetVisible(false);
        }

        /// <summary>
        /// Navigations the view item selected.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Android.Support.Design.Widget.NavigationView.NavigationItemSelectedEventArgs"/> instance containing the event data.</param>
        private void NavigationView_NavigationItemSelected(object sender, Android.Support.Design.Widget.NavigationView.NavigationItemSelectedEventArgs e)
        {
            try
            {
                // The drawer is closed first, and the screen change is posted to run 300 ms later,
                // so the closing animation starts before the fragment transaction.
                this.drawerLayout.CloseDrawers();

                // The Handler is created on the UI thread and posts to its looper. The try block
                // covers only the posting, so an exception inside the lambda is raised later,
                // outside this catch.
                new Handler().PostDelayed(() =>
                {
                    // Each case logs the menu name for analytics first, then opens the matching
                    // screen.
                    switch (e.MenuItem.ItemId)
                    {
                        case Resource.Id.nav_home:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.Home);
                            this.ReplaceToDashboard();
                            break;
                        case Resource.Id.nav_item_profile:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.Profile);
                            this.ReplaceToProfile();
                            break;
                        case Resource.Id.nav_item_payment:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.Pay);
                            this.ReplaceToPayment();
                            break;
                        case Resource.Id.lease_agreement:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.LeaseAgreement);
                            this.ReplaceToViewSignLease();
                            break;
                        case Resource.Id.vehicle_maintenance_services:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.ReportMaintenance);
                            this.ReplaceToReportVehicalmaintenance();
                            break;
                        case Resource.Id.nav_item_change_service_center:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.ChangeServiceCenter);
                            this.ReplaceToChangeServiceCenter();
                            break;
                        case Resource.Id.device_removal:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.DeviceRemoval);
                            this.ReplaceToDeInstall();
                            break;
                        case Resource.Id.nav_item_user_manual:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.UserManual);
                            this.ReplaceToUserManual();
                            break;
                        case Resource.Id.nav_item_learn:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.Learn);
                            this.ReplaceToLearn();
                            break;
                        case Resource.Id.nav_item_contact_us:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.ContactUs);
                            this.ReplaceToContactUs();
                            break;
                        case Resource.Id.app_tutorial:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.AppTutorial);
                            // The tutorial is a separate activity started on top of this one; it
                            // is not a fragment swap.
                            this.GotoAppTutorial();
                            break;
                        case Resource.Id.nav_item_privacy_policy:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.PrivacyPolicy);
                            this.ReplaceToPrivacyLabel();
                            break;
                        case Resource.Id.nav_item_settings:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.Settings);
                            this.ReplaceToSettings();
                            break;
                        case Resource.Id.nav_item_logout:
                            this.LogEventForHamburgerMenu(AnalyticsConst.HamburgerMenuName.LogOut);
                            // Logout only shows a confirmation; the logout itself happens in the
                            // dialog's positive button.
                            this.ShowLogoutAlert();
                            break;
                    }

                }, 300);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Logs the hamburger menu selection.
        /// </summary>
        /// <param name="menuOption">Menu option.</param>
        private void LogEventForHamburgerMenu(string menuOption)
        {
            // The same menu name goes to both analytics calls.
            LogEvent.HamburgerLinkTap(menuOption);
            LogEvent.CE_HamburgerLinkTap(menuOption);
        }

        /// <summary>
        /// Bottoms the navigation view item selected.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Android.Support.Design.Widget.BottomNavigationView.NavigationItemSelectedEventArgs"/> instance containing the event data.</param>
        private void BottomNavigationView_NavigationItemSelected(object sender, Android.Support.Design.Widget.BottomNavigationView.NavigationItemSelectedEventArgs e)
        {
            try
            {
                // Bottom bar ids map to four screens. The label sent to analytics is the localized
                // string resource, not the menu id.
                switch (e.Item.ItemId)
                {
                    case Resource.Id.menu_dashboard:
                        this.LogEventForBottomMenu(this.GetString(Resource.String.Dashboard));
                        this.ReplaceToDashboard();
                        break;
                    case Resource.Id.menu_profile:
                        this.LogEventForBottomMenu(this.GetString(Resource.String.Profile));
                        this.ReplaceToProfile();
                        break;
                    case Resource.Id.menu_payment:
                        this.LogEventForBottomMenu(this.GetString(Resource.String.Pay));
                        this.ReplaceToPayment();
                        break;
                    case Resource.Id.menu_learn:
                        this.LogEventForBottomMenu(this.GetString(Resource.String.Learn));
                        this.ReplaceToLearn();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Checks the replace to chat.
        /// </summary>
        private void CheckReplaceToChat()
        {
            // Chat opens only when the flag is set, an account is loaded and that account allows
            // chat. The null check comes before DoesAllowChat is read. Otherwise the tap is only
            // logged under the Chat label.
            if (this._isChatDisplay && _accountDB.Account != null && this._accountDB.Account.DoesAllowChat)
            {
                this.ReplaceToLivePersonChat();
            }
            else
            {
                this.LogEventForBottomMenu(this.GetString(Resource.String.Chat));
            }
        }

        /// <summary>
        /// Unselected the menu for chat
        /// </summary>
        private void UnselectedChatOption()
        {
        }

        /// <summary>
        /// Logs the bottom menu selection.
        /// </summary>
        /// <param name="menuOption">Menu option.</param>
        private void LogEventForBottomMenu(string menuOption)
        {
            // BottomNavLinkTap gets the label in lower case, while CE_BottomNavLinkTap gets it
            // unchanged; "Pay" becomes "pay" for the first call only.
            LogEvent.BottomNavLinkTap(menuOption.ToLower());
            LogEvent.CE_BottomNavLinkTap(menuOption);
        }
        /// <summary>
        /// Replaces to notification.
        /// </summary>
        private void ReplaceToNotification()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is NotificationFragment))
            {
                // Shared pattern of the ReplaceTo methods: hide the payment title, set the logo
                // and title views, fill an Arguments bundle, then call NavigateTo. The is-check
                // also matches subclasses of the target fragment.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                // Notification screen: the logo is hidden and the title reads the notifications
                // string.
                this.textViewTitle.Text = this.GetString(Resource.String.notifications);
                bundle.PutString("ARG1", "camera");
                this.NavigateTo(new NotificationFragment { Arguments = bundle });
            }

        }

        /// <summary> 
        /// Replaces to dashboard.
        /// </summary>
        [AddTrace(Name = "ReplaceDashboard", Enabled = true)]
        public void ReplaceToDashboard()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is HomeFragment))
            {
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                // Home is the one screen that shows the logo in place of the text title.
                this.imageViewLogo.Visibility = ViewStates.Visible;
                this.textViewTitle.Visibility = ViewStates.Gone;
                bundle.PutString("ARG1", "camera");
                this.NavigateTo(new HomeFragment { Arguments = bundle });

                // Checks the matching entries so the drawer and bottom bar highlight the screen
                // now shown.
                _navigationView.SetCheckedItem(Resource.Id.nav_home);
                this._bottomNavigationView.Menu.FindItem(Resource.Id.menu_dashboard).SetChecked(true);
            }

        }

        /// <summary>
        /// Replaces to profile.
        /// </summary>
        private void ReplaceToProfile()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is ProfileFragment))
            {
                // The payment title is cleared first, because the payment screens use a separate
                // title view that stays visible otherwise.
                this.PaymentTitleHide();
                Bundle bundle = new Bundle();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.profile);
                bundle.PutString("ARG1", "gallery");
                this.NavigateTo(new ProfileFragment { Arguments = bundle });
                // Checks the profile entries in both menus.
                _navigationView.SetCheckedItem(Resource.Id.nav_item_profile);
                this._bottomNavigationView.Menu.FindItem(Resource.Id.menu_profile).SetChecked(true);
            }
        }

        /// <summary>
        /// Replaces to payment.
        /// </summary>
        public void ReplaceToPayment()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is PaymentHolderFragment))
            {
                // Payment screens hide both the logo and the normal title and show
                // textViewPaymentTitle instead; every other ReplaceTo method undoes this through
                // PaymentTitleHide.
                Bundle bundle = new Bundle();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Gone;
                this.textViewPaymentTitle.Visibility = ViewStates.Visible;
                this.textViewPaymentTitle.Text = this.GetString(Resource.String.payment);
                bundle.PutString("ARG1", "gallery");
                this.NavigateTo(new PaymentHolderFragment { Arguments = bundle });
                // Checks the payment entries in both menus.
                _navigationView.SetCheckedItem(Resource.Id.nav_item_payment);
                this._bottomNavigationView.Menu.FindItem(Resource.Id.menu_payment).SetChecked(true);
            }
        }

        private void PaymentTitleHide()
        {
            // Only this view is hidden; callers set the logo and title views themselves.
            this.textViewPaymentTitle.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Replaces to learn.
        /// </summary>
        private void ReplaceToLearn()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentLearn))
            {
                // Learn passes an empty bundle, with no ARG1.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.learn);
                // NavigateTo unlocks screen rotation for FragmentLearn, unlike most screens.
                this.NavigateTo(new FragmentLearn { Arguments = bundle });
                // Checks the learn entries in both menus.
                _navigationView.SetCheckedItem(Resource.Id.nav_item_learn);
                this._bottomNavigationView.Menu.FindItem(Resource.Id.menu_learn).SetChecked(true);
            }
        }

        /// <summary>
        /// Replaces to web view.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="url">URL</param>
        /// <param name="type">Type</param>
        public void ReplaceToWebView(string title, string url, int type)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentWebView))
            {
                // The page URL travels under Constants.PrefUrl, with the given title shown in the
                // toolbar.
                Bundle bundle = new Bundle();
                bundle.PutString(Constants.PrefUrl, url);
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = title;
                bundle.PutString("ARG1", "gallery");
                // NavigateTo puts FragmentWebView on the fragment back stack.
                this.NavigateTo(new FragmentWebView { Arguments = bundle });
            }

        }

        /// <summary>
        /// Replaces to MakePayment.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="url">URL</param>
        public void ReplaceToMakePayment(string title, string url)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentMakePayment))
            {
                // Payment-style title: the logo and normal title are hidden and the caller's title
                // goes into textViewPaymentTitle.
                Bundle bundle = new Bundle();
                bundle.PutString(Constants.PrefUrl, url);
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Gone;
                this.textViewPaymentTitle.Visibility = ViewStates.Visible;
                this.textViewPaymentTitle.Text = title;
                bundle.PutString("ARG1", "gallery");
                // Back from this screen is handled by BackPressFragmentMakePayment, which ends in
                // MakePaymentCallback.
                this.NavigateTo(new FragmentMakePayment { Arguments = bundle });
            }
        }

        /// <summary>
        /// Replaces to UpdatePaymentInfo.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="url">URL</param>
        public void ReplaceToUpdatePaymentInfo(string title, string url)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentUpdatePaymentInfo))
            {
                // Same payment-style title as make-payment; back from here returns to the payment
                // holder.
                Bundle bundle = new Bundle();
                bundle.PutString(Constants.PrefUrl, url);
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Gone;
                this.textViewPaymentTitle.Visibility = ViewStates.Visible;
                this.textViewPaymentTitle.Text = title;
                bundle.PutString("ARG1", "gallery");
                this.NavigateTo(new FragmentUpdatePaymentInfo { Arguments = bundle });
            }
        }
        /// <summary>
        /// Replaces to view sign lease web view.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="url">URL</param>
        public void ReplaceToViewSignLeaseWebView(string title, string url)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentViewSignLease))
            {
                // Title Payment Hide 
                this.PaymentTitleHide();

                // Shows the lease document at the caller's URL with the caller's title.
                Bundle bundle = new Bundle();
                bundle.PutString(Constants.PrefUrl, url);
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = title;
                bundle.PutString("ARG1", "gallery");
                this.NavigateTo(new FragmentViewSignLease { Arguments = bundle });
            }

        }


        /// <summary>
        /// Replaces to news web view.
        /// </summary>
        /// <param name="title">Title.</param>
        /// <param name="url">URL</param>
        public void ReplaceToNewsWebView(string title, string url)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentNewsWebView))
            {
                // Title Payment Hide 
                this.PaymentTitleHide();

                // News web view: NavigateTo unlocks rotation for FragmentNewsWebView.
                Bundle bundle = new Bundle();
                bundle.PutString(Constants.PrefUrl, url);
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = title;
                bundle.PutString("ARG1", "gallery");
                this.NavigateTo(new FragmentNewsWebView { Arguments = bundle });
            }

        }

        /// <summary>
        /// Replaces to PrivacyLabel.
        /// </summary>
        public void ReplaceToPrivacyLabel()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentPrivacyLabel))
            {
                // Privacy screen, titled from a string resource; back is first offered to the
                // fragment.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.privacy_policy);
                bundle.PutString("ARG1", "gallery");
                this.NavigateTo(new FragmentPrivacyLabel { Arguments = bundle });
            }

        }

        /// <summary>
        /// The url is a local file path. IsUserManual is stored in the bundle for the fragment. If
        /// a PDFFragment is already shown, a call with a different path is ignored by the guard.
        /// </summary>
        public void ReplaceToPdfVIew(string title, string url, bool IsUserManual)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is PDFFragment))
            {
                // Title Payment Hide 
                this.PaymentTitleHide();

                Bundle bundle = new Bundle();
                bundle.PutString(Constants.PrefUrl, url);
                bundle.PutBoolean(Constants.PrefUserManual, IsUserManual);
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = title;
                this.NavigateTo(new PDFFragment { Arguments = bundle });
            }
        }

        /// <summary>
        /// Replaces to settings.
        /// </summary>
        public void ReplaceToSettings()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is SettingsFragment))
            {
                // Title Payment Hide 
                this.PaymentTitleHide();
                // Settings passes an empty bundle.
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.Settings);
                Bundle bundle = new Bundle();
                this.NavigateTo(new SettingsFragment { Arguments = bundle });
            }

        }

        /// <summary>
        ///Replace sTo Contact Us.
        /// </summary>
        public void ReplaceToContactUs()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is ContactUsFragment))
            {
                // Contact screen with ARG1 set to "camera".
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.ContactUs);
                bundle.PutString("ARG1", "camera");
                this.NavigateTo(new ContactUsFragment { Arguments = bundle });
            }

        }

        /// <summary>
        /// Replaces to device removal.
        /// </summary>
        public void ReplaceToDeInstall()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is DeInstallFragment))
            {
                // Device removal checks its drawer entry; the bottom bar selection is left as it
                // was.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.device_removal);
                this.NavigateTo(new DeInstallFragment { Arguments = bundle });
                this._navigationView.SetCheckedItem(Resource.Id.device_removal);
            }
        }

        /// <summary>
        /// Replaces to live person chat.
        /// </summary>
        public void ReplaceToLivePersonChat()
        {
        }

        /// <summary>
        /// Replaces to service center removal.
        /// </summary>
        /// <param name="removalDate">Removal Date.</param>
        public void ReplaceToServiceCenterRemoval(string removalDate)
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is ServiceCenterRemovalFragment))
            {
                // Title Payment Hide 
                this.PaymentTitleHide();

                // The removal date goes under ARG_REMOVAL_DATE; MakePaymentCallback passes an
                // empty string. Back from this screen returns to DeInstallFragment.
                Bundle bundle = new Bundle();
                bundle.PutString(Constants.ARG_REMOVAL_DATE, removalDate);
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.service_center_removal);
                this.NavigateTo(new ServiceCenterRemovalFragment { Arguments = bundle });
                // The device removal entry stays checked, as this screen follows the removal flow.
                this._navigationView.SetCheckedItem(Resource.Id.device_removal);
            }
        }

        /// <summary>
        /// Replaces to lease extention.
        /// </summary>
        public void ReplaceToLeaseExtention()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is LeaseExtentionFragment))
            {
                // Lease extension screen with ARG1 set to "camera"; no menu entry is checked.
                Bundle bundle = new Bundle();
                // Title Payment Hide 

                this.PaymentTitleHide();

                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.extend_lease);
                bundle.PutString("ARG1", "camera");
                this.NavigateTo(new LeaseExtentionFragment { Arguments = bundle });
            }
        }

        /// <summary>
        /// Replaces to sign lease.
        /// </summary>
        public void ReplaceToViewSignLease()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentViewSignLeasePdf))
            {
                // Opened from the drawer's lease agreement entry; ViewSignLeaseCallback decides
                // where to go afterwards.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();

                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.lease_agreement);
                this.NavigateTo(new FragmentViewSignLeasePdf { Arguments = bundle });
            }
        }

        /// <summary>
        /// Replaces to user manual WebView Pdf.
        /// </summary>
        public void ReplaceToUserManual()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is FragmentUserManual))
            {
                // User manual screen; the PDF itself is written and opened later through
                // CheckPdFCode after storage permission is granted.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();

                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.user_manual);
                this.NavigateTo(new FragmentUserManual { Arguments = bundle });
            }
        }

        /// <summary>
        /// ReplaceToReportVehicalmaintenance.
        /// </summary>
        public void ReplaceToReportVehicalmaintenance()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is ReportVehicleMaintenanceFragment))
            {
                // Unlike most ReplaceTo methods, this one checks its drawer entry before
                // navigating.
                Bundle bundle = new Bundle();
                // Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.vehicle_report_maintenance);
                // Checks the entry before NavigateTo runs; NavigateTo does not touch menu state,
                // so the order has no effect on the result.
                _navigationView.SetCheckedItem(Resource.Id.vehicle_maintenance_services);
                this.NavigateTo(new ReportVehicleMaintenanceFragment { Arguments = bundle });
            }
        }


        /// <summary>
        /// Replace To Change Service Center.
        /// </summary>
        public void ReplaceToChangeServiceCenter()
        {
            // Replace only if this fragment is not already shown
            if (!(this._currentFragment is ChangeServiceCenterFragment))
            {
                // Change-service-center screen; its drawer entry is checked before navigating.
                Bundle bundle = new Bundle();
                //Title Payment Hide 
                this.PaymentTitleHide();
                this.imageViewLogo.Visibility = ViewStates.Gone;
                this.textViewTitle.Visibility = ViewStates.Visible;
                this.textViewTitle.Text = this.GetString(Resource.String.change_your_service_center);
                _navigationView.SetCheckedItem(Resource.Id.nav_item_change_service_center);
                this.NavigateTo(new ChangeServiceCenterFragment { Arguments = bundle });
            }
        }

        /// <summary>
        /// Changes title.
        /// </summary>
        /// <param name="title">Title.</param>
        public void ChangeTitle(string title)
        {
            // Changes only the text. On home and payment screens textViewTitle is hidden, so the
            // new text is not visible there.
            this.textViewTitle.Text = title;
        }

        /// <summary>
        /// Navigates to.
        /// </summary>
        /// <param name="newFragment">New fragment.</param>
        public void NavigateTo(Android.Support.V4.App.Fragment newFragment)
        {
            try
            {
                // Learn and news may follow the sensor's orientation; every other screen is locked
                // to portrait. Because rotation is handled in OnConfigurationChanged, unlocking
                // does not recreate the activity.
                if ((newFragment is FragmentLearn) || (newFragment is FragmentNewsWebView))
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
                }
                else
                {
                    this.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
                }

                Android.Support.V4.App.FragmentManager fragmentManager = null;
                Android.Support.V4.App.FragmentTransaction ft = null;
                // Hides the keyboard so it does not stay open over the next screen.
                AppManager.getInstance().hideKeyBoard(this);

                // _currentFragment is set before the commit, so the ReplaceTo guards and
                // OnBackPressed see the new type at once, even before the transaction runs.
                this._currentFragment = newFragment;
                fragmentManager = SupportFragmentManager;
                ft = fragmentManager.BeginTransaction();
                // Replace removes whatever sits in fragmentContainer and adds the new fragment
                // with a fade transition.
                ft.Replace(Resource.Id.fragmentContainer, this._currentFragment);
                ft.SetTransition(Android.Support.V4.App.FragmentTransaction.TransitFragmentFade);

                // Only web view, payment holder and notification transactions go on the back
                // stack. OnBackPressed here chooses the next screen from _currentFragment and does
                // not call the base method.
                if ((this._currentFragment is FragmentWebView) == true)
                {
                    ft.AddToBackStack(null);
                }

                if ((this._currentFragment is PaymentHolderFragment) == true)
                {
                    ft.AddToBackStack(null);
                }

                if ((this._currentFragment is NotificationFragment) == true)
                {
                    ft.AddToBackStack(null);
                }

                // Commits even after the state has been saved, for example when a notification or
                // delayed handler navigates late. Such a transaction is lost if the activity is
                // later rebuilt from saved state.
                ft.CommitAllowingStateLoss();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// IsPlayServicesAvailable
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            // Returns a ConnectionResult code; Success means Google Play services can be used.
            int resultCode = Android.Gms.Common.GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);

            if (resultCode != Android.Gms.Common.ConnectionResult.Success)
            {
                // For an error the user can resolve, such as an outdated services app, the message
                // is shown and the activity stays. For any other error the activity closes after
                // the alert. Both cases return false; OnCreate calls this only for these side
                // effects.
                if (Android.Gms.Common.GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    AppAlertDialog.ShowAlert(this, Android.Gms.Common.GoogleApiAvailability.Instance.GetErrorString(resultCode));
                }
                else
                {
                    AppAlertDialog.ShowAlert(this, "This device is not supported");
                    Finish();
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Creates the notification channel.
        /// </summary>
        private void CreateNotificationChannel()
        {
            try
            {
                // Notification channels exist from API 26; below that, notifications need no
                // channel and the method returns early.
                if ((int)Android.OS.Build.VERSION.SdkInt < 26)
                {
                    return;
                }

                // The id comes from MyFirebaseMessagingService.CHANNEL_ID so messages posted there
                // land in this channel. Creating a channel that already exists does not change its
                // importance.
                var channel = new NotificationChannel(MyFirebaseMessagingService.CHANNEL_ID, "Fenlanex", NotificationImportance.Default)
                {
                    Description = "Firebase Cloud Messages appear in this channel"
                };
                var notificationManager = (NotificationManager)GetSystemService(NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Gotoes the login.
        /// </summary>
        public void GotoLogin()
        {
            // Local data and preferences are wiped before LoginActivity starts, and this activity
            // finishes so back cannot return to it.
            this.ClearTable();
            this.SetPrefrenceValue();
            Intent intent = new Intent(this, typeof(LoginActivity));
            // ClearTop removes activities above an existing LoginActivity in the task instead of
            // stacking a second one.
            intent.SetFlags(ActivityFlags.ClearTop);
            this.StartActivity(intent);
            this.Finish();
        }

        /// <summary>
        /// SetPrefrenceValue
        /// </summary>
        private void SetPrefrenceValue()
        {
            // Each value is written with its own Edit and Apply. The logout flag set to true here
            // is cleared again by InitializeDrawer on the next create.
            _preferences.Edit().PutBoolean(AppConstant.DEINSTALL_SIGNLEASE, false).Apply();
            _preferences.Edit().PutInt(Constants.PrefNotificationCount, 0).Apply();
            _preferences.Edit().PutBoolean(Constants.PrefIsTokenSynced, false).Apply();
            // The stored FCM token is blanked and its sync flag reset, so the next login starts
            // with no synced token.
            _preferences.Edit().PutString(Constants.PrefFCMToken, string.Empty).Apply();
            _preferences.Edit().PutBoolean(Constants.PrefIsLogout, true).Apply();
        }

        /// <summary>
        /// Clears the table.
        /// </summary>
        private void ClearTable()
        {
            try
            {
                // Seven tables are cleared by name inside one try block; if one call throws, the
                // tables after it are left as they are.
                this._dataLayer.ClearTable(new ClearTabel(), "infotile");
                this._dataLayer.ClearTable(new ClearTabel(), "InfotileDetails");
                this._dataLayer.ClearTable(new ClearTabel(), "AccountDetails");
                this._dataLayer.ClearTable(new ClearTabel(), "OAuthToken");
                this._dataLayer.ClearTable(new ClearTabel(), "UserInfo");
                this._dataLayer.ClearTable(new ClearTabel(), "Accounts");
                this._dataLayer.ClearTable(new ClearTabel(), "KnowledgeCenter");
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Handle OnBackPressed
        /// </summary>
        public override void OnBackPressed()
        {
            try
            {
                // Back is routed by the current fragment's type; checks run in this order, and
                // anything unmatched falls through to the dashboard.
                Boolean IsWebView = (this._currentFragment is FragmentWebView);
                Boolean IsMakePayment = (this._currentFragment is FragmentMakePayment);
                Boolean IsUpdatePaymentInfo = (this._currentFragment is FragmentUpdatePaymentInfo);
                Boolean IsFragmentPrivacyLabel = (this._currentFragment is FragmentPrivacyLabel);
                Boolean IsFragmentLearn = (this._currentFragment is FragmentLearn);
                Boolean IsFragmentHome = (this._currentFragment is HomeFragment);
                if (IsWebView)
                {
                    this.BackPressFragmentWebView();
                }
                else if (IsMakePayment)
                {
                    this.BackPressFragmentMakePayment();
                }
                else if (IsUpdatePaymentInfo)
                {
                    this.BackPressFragmentUpdatePaymentInfo();
                }
                else if (IsFragmentPrivacyLabel)
                {
                    this.BackPressFragmentPrivacyLabel();
                }
                else if (IsFragmentLearn)
                {
                    this.BackPressFragmentLearn();
                }
                else if (IsFragmentHome)
                {
                    // On home, back either closes the drawer or asks whether to exit the app.
                    this.SetBackAlert();
                }
                else if (this._currentFragment is ServiceCenterRemovalFragment)
                {
                    // The service center removal screen returns to device removal, not to the
                    // dashboard.
                    this.ReplaceToDeInstall();
                }
                else
                {
                    // Every other screen returns to the dashboard, with the payment title hidden
                    // first.
                    this.PaymentTitleHide();
                    this.ReplaceToDashboard();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// BackPressFragmentWebView
        /// </summary>
        private void BackPressFragmentWebView()
        {
            // The web view gets the back press first when it reports history; if it has none, or
            // its own OnBackPressed returns false, the payment holder is shown.
            if (((FragmentWebView)this._currentFragment).CanGoback)
            {
                bool isReturn = ((FragmentWebView)this._currentFragment).OnBackPressed();

                if (isReturn == false)
                {
                    this.ReplaceToPayment();
                }
            }
            else
            {
                this.ReplaceToPayment();
            }
        }

        /// <summary>
        /// BackPressFragmentMakePayment
        /// </summary>
        private void BackPressFragmentMakePayment()
        {
            // Same pattern as the web view, but leaving goes through MakePaymentCallback(false),
            // which goes to device removal or payment depending on the stored IsFromDeInstall
            // flag.
            if (((FragmentMakePayment)this._currentFragment).CanGoback)
            {
                bool isReturn = ((FragmentMakePayment)this._currentFragment).OnBackPressed();

                if (isReturn == false)
                {
                    this.MakePaymentCallback(false);
                }
            }
            else
            {
                this.MakePaymentCallback(false);
            }
        }

        /// <summary>
        /// BackPressFragmentUpdatePaymentInfo
        /// </summary>
        private void BackPressFragmentUpdatePaymentInfo()
        {
            // Same pattern; leaving always shows the payment holder.
            if (((FragmentUpdatePaymentInfo)this._currentFragment).CanGoback)
            {
                bool isReturn = ((FragmentUpdatePaymentInfo)this._currentFragment).OnBackPressed();

                if (isReturn == false)
                {
                    this.ReplaceToPayment();
                }
            }
            else
            {
                this.ReplaceToPayment();
            }
        }

        /// <summary>
        /// BackPressFragmentPrivacyLabel
        /// </summary>
        private void BackPressFragmentPrivacyLabel()
        {
            // The fragment is asked directly with no CanGoback check; false means it did not
            // consume the press, and home is shown.
            bool isReturn = ((FragmentPrivacyLabel)this._currentFragment).OnBackPressed();

            if (isReturn == false)
            {
                this.ReplaceToDashboard();
            }
        }

        private void BackPressFragmentLearn()
        {
            // Same as the privacy screen: false from the fragment returns to the dashboard.
            bool isReturn = ((FragmentLearn)this._currentFragment).OnBackPressed();

            if (isReturn == false)
            {
                this.ReplaceToDashboard();
            }
        }

        /// <summary>
        /// Sets the back alert.
        /// </summary>
        private void SetBackAlert()
        {
            try
            {
                // An open drawer at the End edge is closed instead of showing the exit prompt.
                if (this.drawerLayout.IsDrawerOpen(Android.Support.V4.View.GravityCompat.End))
                {
                    this.drawerLayout.CloseDrawers();
                }
                else
                {
                    // The builder is made once and reused. Each Show creates a new dialog from its
                    // current settings.
                    if (this.alert == null)
                    {
                        this.alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                    }

                    this.alert.SetMessage("Are you sure you want to exit?");
                    // Not cancelable, so back or an outside tap cannot dismiss it; only the two
                    // buttons close it.
                    this.alert.SetCancelable(false);

                    this.alert.SetPositiveButton("Exit", (senderAlert, args) =>
                    {
                        // FinishAffinity finishes this activity and every activity below it in the
                        // task with the same affinity.
                        this.FinishAffinity();
                    });

                    // Cancel just dismisses the dialog.
                    this.alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                    {
                    });

                    // Shows on the UI thread; when called from the UI thread, it runs at once.
                    this.RunOnUiThread(() =>
                    {
                        this.alert.Show();
                    });
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Shows the logout alert.
        /// </summary>
        private void ShowLogoutAlert()
        {
            try
            {
                // Logs that the logout dialog was shown before the user chooses.
                LogEvent.CE_LogoutModelView();
                if (this.alert == null)
                {
                    this.alert = new Android.Support.V7.App.AlertDialog.Builder(this);
                }

                // The shared builder is given the logout message and buttons again, replacing any
                // exit settings from SetBackAlert.
                this.alert.SetMessage("Are you sure you want to Log out?");
                this.alert.SetCancelable(false);

                this.alert.SetPositiveButton("Log out", (senderAlert, args) =>
                {
                    // Logs the logout event, then clears data and goes to LoginActivity.
                    LogEvent.Logout();
                    this.GotoLogin();
                });

                this.alert.SetNegativeButton("Cancel", (senderAlert, args) =>
                {
                });

                // Same UI-thread show as the exit prompt.
                this.RunOnUiThread(() =>
                {
                    this.alert.Show();
                });
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Requests the permission.
        /// </summary>
        /// <param name="context">Context.</param>
        public void RequestPermission(Context context)
        {
            // The log line is written before the request, whether or not the rationale branch is
            // taken.
            Android.Util.Log.Info(PermissionDebugTag, "Permission has NOT been granted. Requesting permission.");
            try
            {
                // Both branches make the same request; the rationale check only adds a log line.
                // The context must be an Activity, or the cast throws and the catch logs it.
                if (Android.Support.V4.App.ActivityCompat.ShouldShowRequestPermissionRationale((Activity)context, Android.Manifest.Permission.WriteExternalStorage))
                {
                    Android.Util.Log.Info(PermissionDebugTag, "Displaying permission rationale to provide additional context.");
                    Android.Support.V4.App.ActivityCompat.RequestPermissions((Activity)context, new string[] { Android.Manifest.Permission.WriteExternalStorage }, StoragePermissionCode);
                }
                else
                {
                    Android.Support.V4.App.ActivityCompat.RequestPermissions((Activity)context, new string[] { Android.Manifest.Permission.WriteExternalStorage }, StoragePermissionCode);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // The base call runs first so fragments and the support library see the result too.
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            try
            {
                // Only the storage request code is handled; results for other codes pass through
                // untouched.
                if (requestCode == StoragePermissionCode)
                {
                    Android.Util.Log.Info(PermissionDebugTag, "Permission has NOT been granted. Requesting permission.");
                    // For Storage permission

                    if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                    {
                        Android.Util.Log.Info(PermissionDebugTag, "Permission has now been granted.Showing preview.");
                        // Exactly one result that is Granted continues the PDF work chosen by
                        // PDFFileCode.
                        this.CheckPdFCode();
                    }
                    else
                    {
                        // Any other outcome, including an empty result array when the request was
                        // interrupted, goes to the denied handling.
                        this.SetDeniedPermission(permissions, grantResults);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        private void SetDeniedPermission(string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            try
            {
                Android.Util.Log.Info(PermissionDebugTag, "Permission has NOT been granted.");
                // With empty arrays, permissions[0] throws; the catch below logs it.
                string permission = permissions[0];
                if (grantResults[0] == Android.Content.PM.Permission.Denied)
                {
                    // When the user has denied the permission and the system would no longer show
                    // a rationale, the app-details settings page is opened so the permission can
                    // be granted by hand.
                    bool showRationale = this.ShouldShowRequestPermissionRationale(permission);
                    if (!showRationale)
                    {
                        Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
                        // The package: URI points the settings screen at this app's own entry.
                        intent.SetData(Android.Net.Uri.Parse("package:" + Application.Context.PackageName));
                        this.StartActivity(intent);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// CheckPdFCode.
        /// </summary>
        private void CheckPdFCode()
        {
            try
            {
                // PDFFileCode picks which screen's stored data to turn into a file; a code not
                // listed does nothing.
                switch (PDFFileCode)
                {
                    //PDFFileCode ==0 for UserManual in PDF view
                    case (int)EnmPdfFileCode.PDFViewer:
                        // After convert base64 string to a PDF file And open in app
                        if (!string.IsNullOrEmpty(PDFViewer.base64string))
                        {
                            // The title becomes the file name, and true opens the file in
                            // PDFFragment once it is written.
                            this.ConverBase64ToPdf(PDFViewer.base64string, PDFViewer.TitleText, true);
                        }
                        break;

                    //PDFFileCode ==2 for DeInstall in DeInstallFragment
                    case (int)EnmPdfFileCode.DeInstall:
                        // After convert base64 string to a PDF file And open in app
                        if (!string.IsNullOrEmpty(DeInstallFragment.base64string))
                        {
                            // false only saves the file and shows a toast; no screen change.
                            this.ConverBase64ToPdf(DeInstallFragment.base64string, DeInstallFragment.FileName, false);
                        }
                        break;
                    case (int)EnmPdfFileCode.FragmentUserManual:
                        // User manual bytes are written only when present and the file is not
                        // already on disk. If it exists and a path is known, it is opened
                        // directly. When neither holds, nothing happens.
                        if (FragmentUserManual.base64stringUserManual != null && FragmentUserManual.base64stringUserManual.Length != 0 && !FragmentUserManual.IsFileExist)
                        {
                            this.ConverBase64ToPdfForUserManual(FragmentUserManual.base64stringUserManual, FragmentUserManual.StateName);
                        }
                        else if (FragmentUserManual.IsFileExist && !string.IsNullOrEmpty(FragmentUserManual.PdfPath))
                        {
                            this.ReplaceToPdfVIew(this.GetString(Resource.String.user_manual), FragmentUserManual.PdfPath, true);
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Converts the B ase64 to PDF.
        /// </summary>
        /// <param name="base64BinaryStr">PDF Base4 string.</param>
        /// <param name="titleText">titleText.</param>
        /// <param name="IsRedirect">True/False</param>
        public void ConverBase64ToPdf(string base64BinaryStr, string titleText, bool IsRedirect)
        {
            try
            {
                // The file name is titleText plus ".pdf", so the title "Invoice" writes
                // Invoice.pdf. FileOutputStream truncates an existing file of that name.
                Java.IO.File pdfPath = FileHelper.GetPdfPath(titleText + ".pdf");
                Java.IO.FileOutputStream fileOutputStream = new Java.IO.FileOutputStream(pdfPath);
                // Flag 0 is Base64.Default. Malformed input throws, the catch logs it, and no
                // screen or toast follows.
                fileOutputStream.Write(Android.Util.Base64.Decode(base64BinaryStr, 0));
                fileOutputStream.Flush();
                // The stream is closed before PDFFragment reads the file.
                fileOutputStream.Close();
                if (IsRedirect)
                {
                    // Opens the written file using its path and the same title.
                    this.ReplaceToPdfVIew(titleText, pdfPath.Path, false);
                }
                else
                {
                    // The non-redirect case only confirms the save with a toast.
                    ToastWrapper.ShowToast(this, GetString(Resource.String.Save_document_message));
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }

        }


        /// <summary>
        /// ConverBase64ToPdfForUserManual.
        /// </summary>
        /// <param name="base64BinaryStr">base64BinaryStr.</param>
        /// <param name="StateName">StateName.</param>
        public void ConverBase64ToPdfForUserManual(byte[] base64BinaryStr, string StateName)
        {
            try
            {
                // Despite its name, the byte array is written as is, with no decoding. The file is
                // StateName plus "_UserManual.pdf", so "Ohio" gives Ohio_UserManual.pdf.
                string TextTitle = StateName + "_UserManual.pdf";
                // Writes to the public Downloads folder, which is why storage permission is
                // requested first.
                string path = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
                Java.IO.File pdfPath = new Java.IO.File(path, TextTitle);
                Java.IO.FileOutputStream fileOutputStream = new Java.IO.FileOutputStream(pdfPath);
                fileOutputStream.Write(base64BinaryStr);
                fileOutputStream.Flush();
                fileOutputStream.Close();
                // Opens the new file with the user manual title and the user-manual flag set.
                this.ReplaceToPdfVIew(this.GetString(Resource.String.user_manual), pdfPath.Path, true);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Makes the payment callback.
        /// </summary>
        public void MakePaymentCallback(bool isSuccess)
        {
            // The outcome depends on the stored IsFromDeInstall flag and isSuccess. From device
            // removal, success goes to service center removal with an empty date, and failure goes
            // back to device removal. Otherwise the payment holder is shown whatever isSuccess is.
            var IsFromDeInstall = _preferences.GetBoolean(Constants.IsFromDeInstall, false);
            if (IsFromDeInstall == true && isSuccess == true)
            {
                this.ReplaceToServiceCenterRemoval(string.Empty);
            }
            else if (IsFromDeInstall == true)
            {
                this.ReplaceToDeInstall();
            }
            else
            {
                this.ReplaceToPayment();
            }
        }

        /// <summary>
        /// Update payment info callback.
        /// </summary>
        public void UpdatePaymentInfoCallback()
        {
            // After updating payment info, the payment holder is always shown.
            this.ReplaceToPayment();
        }

        /// <summary>
        /// ViewSignLeaseCallback.
        /// </summary>
        public void ViewSignLeaseCallback()
        {
            // Returns to device removal when the lease was viewed from that flow, otherwise to the
            // dashboard.
            var IsFromDeInstall = _preferences.GetBoolean(Constants.IsFromDeInstall, false);
            if (IsFromDeInstall == true)
            {
                this.ReplaceToDeInstall();
            }
            else
            {
                this.ReplaceToDashboard();
            }
        }

        /// <summary>
        /// Shows the toast.
        /// </summary>
        public void ShowToast()
        {
            // Shows an alert dialog with the text "received", not a toast.
            AppAlertDialog.ShowAlert(this, "received");
        }

        /// <summary>
        /// UpdateCount.
        /// </summary>
        public void UpdateCount()
        {
            // Refreshes the badge from the stored count.
            this.SetNotificationCount();
        }

        public void UpdateUIOnNotification(Intent intent)
        {
            try
            {
                // Lockout results are applied only while HomeFragment is shown; on any other
                // screen the intent is ignored.
                var dashboard = this._currentFragment is HomeFragment;
                if ((intent.Extras != null) && (dashboard == true))
                {                  
                    // GetBoolean returns false for a missing key, so an intent without ISLOCKOUT
                    // does nothing. When ISLOCKOUT is true, LOCKOUT_STATUS chooses the success or
                    // failure update.
                    if (intent.Extras.GetBoolean(Constants.ISLOCKOUT) == true)
                    {
                        if (intent.Extras.GetBoolean(Constants.LOCKOUT_STATUS) == true)
                        {
                            ((HomeFragment)this._currentFragment).UIUpdateOnLockoutSucceess();
                        }
                        else
                        {
                            ((HomeFragment)this._currentFragment).UIUpdateOnLockoutFail();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Sets the notification count.
        /// </summary>
        public void SetNotificationCount()
        {
            try
            {
                // A positive stored count is shown on the badge. A count of 0 or less leaves the
                // badge as it was; HideCount is what hides it.
                int notificationCount = _preferences.GetInt(Constants.PrefNotificationCount, 0);
                if (notificationCount > 0)
                {
                    textViewCount.Text = notificationCount.ToString();
                    textViewCount.Visibility = ViewStates.Visible;
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message); 
            }
        }

        /// <summary>
        /// Gotoes the app tutorial.
        /// </summary>
        private void GotoAppTutorial()
        {
            // Starts the tutorial on top of this activity, which is not finished. The extra tells
            // the tutorial it was opened from the menu.
            Intent intent = new Intent(this, typeof(ActivityTutorial));
            intent.PutExtra(Constants.ARG_IS_FROM_MENU, true);
            this.StartActivity(intent);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            // Called in place of recreation for the orientation and screen-size changes listed in
            // the Activity attribute, so views and _currentFragment stay as they were.
            base.OnConfigurationChanged(newConfig);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Passes through to the base, which saves fragment state. Transactions committed after
            // this point rely on CommitAllowingStateLoss in NavigateTo.
            base.OnSaveInstanceState(outState);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            // Passes through to the base restore; _currentFragment is not part of the saved state.
            base.OnRestoreInstanceState(savedInstanceState);
        }
    }
}
