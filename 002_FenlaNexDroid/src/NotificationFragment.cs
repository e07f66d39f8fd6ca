/*
 * Shows the user's notification list and keeps it current. OnCreateView inflates the layout, binds
 * the view holder, wires the home buttons and pull-to-refresh, creates the progress dialog,
 * preferences and view model, and then requests the list. The view model reports completion
 * through OpeartaionEvent. Its handler dismisses the progress dialog, clears the unread badge when
 * the result is 0, and always calls BindAdapter. BindAdapter flips a ViewSwitcher between the list
 * and an empty-state layout and builds a new adapter. Tapping a row takes the first URL-like text
 * in that notification's description and opens it in the main activity's web view.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Text.RegularExpressions;
using Android.Support.V7.Widget;
using FenlaNex.Droid.Adapter;

namespace FenlaNex.Droid
{
    public class NotificationFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Inflated root layout, kept so NotificationControl can look up its child views.
        /// </summary>
        private View view;
        private NotificationControl _control;
        private Android.Content.ISharedPreferences _preferences;
        private ActivityMain _mainActivity;
        private ViewModelNotifications _viewModelNotifications;
        private NotificationListAdapter _notificationListAdapter;
        private Progress _progress;

        /// <summary>
        /// Set by the first pull-to-refresh and never cleared here, so from then on every load in
        /// this fragment skips the progress dialog.
        /// </summary>
        private bool _isRefresh = false;


        public override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

        }
        /// <summary>
        /// The call order matters: UIPrefrences creates _control before UIClickEvent uses it, and
        /// InitalizationClass creates _progress and the view model before
        /// NotificationListServiceCall uses them. Any exception is logged and the view is still
        /// returned, which is null if inflation itself failed.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                view = inflater.Inflate(Resource.Layout.notification_fragment, container, false);
                System.GC.Collect();
                UIPrefrences();
                UIClickEvent();
                InitalizationClass();
                NotificationListServiceCall();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            return view;
        }
        public override void OnResume()
        {
            base.OnResume();

            // Reports the screen to analytics on every resume, not just on creation; Activity must
            // be an AppCompatActivity or the cast throws.
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)this.Activity, AnalyticsConst.ScreenName.Notifications, null);
        }

        /// <summary>
        /// User Defined Function
        /// this funtion is called in OnCreateView method
        /// call user defined function for reference assignment
        /// </summary>
        private void UIPrefrences()
        {
            LogEvent.SetContext(this.Activity);
            _mainActivity = (ActivityMain)this.Activity;
            _control = new NotificationControl(view);
            _control.SetReference();
        }

        private void InitalizationClass()
        {
            _progress = new Progress(this.Activity);
            _preferences = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(this.Activity);
            _viewModelNotifications = new ViewModelNotifications();
            // Subscribing here, before the list request, ensures the request's completion reaches
            // the handler that rebinds the list.
            _viewModelNotifications.OpeartaionEvent += _viewModelNotifications_opeartaionEvent;

            _viewModelNotifications.GetAccountData();

            // Must run after _preferences is assigned above.
            SetDefultNotification();

        }
        /// <summary>
        /// User Defined Function
        /// this funtion is called in OnCreateView method
        /// call user defined function for click event handling
        /// </summary>
        private void UIClickEvent()
        {
            _control.buttonReturnHome.Click += ButtonReturnHome_Click;
            _control.buttonReturnHomeNList.Click += ButtonReturnHome_Click;
            _control.swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        private void SetDefultNotification()
        {

            // The flag defaults to false when absent; when true, a cold-weather item is added to
            // the view model before the list is requested.
            bool _checkClosedColdWeather = _preferences.GetBoolean(Constants.FLAG_IS_CLOSE_COLD_WEATHER, false);
            if (_checkClosedColdWeather == true)
            {
                _viewModelNotifications.AddNotificationItemForColdWeather();
            }
        }

        /// <summary>
        /// User Defined Function
        /// call when Refresh event raise on refresh layout
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // During a pull-to-refresh the SwipeRefreshLayout shows its own spinner, so this makes
            // the load skip the modal progress dialog.
            _isRefresh = true;
            NotificationListServiceCall();
        }

        private void ButtonReturnHome_Click(object sender, EventArgs e)
        {
            LogEvent.CE_ReturnToHomeClick();
            _mainActivity.ReplaceToDashboard();
        }


        /// <summary>
        /// User Defined Function
        /// </summary>
        private void NotificationListServiceCall()
        {
            try
            {
                if (!_isRefresh)
                    _progress.Show();
                // A new empty request model is sent on each call; the result is not read here but
                // arrives through OpeartaionEvent.
                _viewModelNotifications.GetNotificationListServiceCallAsync(new NotificationsModel());
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// User Defined Event Handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _viewModelNotifications_opeartaionEvent(object sender, OperationEventArgs e)
        {
            try
            {
                _progress.Dismiss();
                // A result of 0 zeroes the stored unread count and hides the activity's badge; any
                // other result leaves the count unchanged but still rebinds.
                if (e.Result == 0)
                {
                    _viewModelNotifications.Account.NotificationCount = 0;
                    _mainActivity.HideCount();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Runs even if dismissing or updating the count throws, so the refresh spinner is
                // always stopped and the list or empty view is updated.
                BindAdapter();
            }

        }



        /// <summary>
        /// Bind recycler view list of events
        /// </summary>
        private void BindAdapter()
        {
            try
            {
                if (_control.swipeRefreshLayout.Refreshing)
                {
                    // Stops the pull-to-refresh spinner whether the load produced items or not.
                    _control.swipeRefreshLayout.Refreshing = false;

                }

                if (_viewModelNotifications.ListItemNotifications != null && _viewModelNotifications.ListItemNotifications.Count > 0)
                {
                    // Switches away from the empty view if it shows; the adapter is rebuilt on
                    // every load, so a refresh shows the new data.
                    if (_control.viewSwitchernotification.CurrentView == _control.linearLayoutNoNotification)
                    {
                        _control.viewSwitchernotification.ShowPrevious();
                    }
                    SetAdapterData();
                }
                else if (_control.viewSwitchernotification.CurrentView == _control.linearLayoutNotificationList)
                {
                    // Shows the empty-state layout when the list is null or has no items. Together
                    // with ShowPrevious above, this assumes the list layout is the switcher child
                    // just before the empty layout.
                    _control.viewSwitchernotification.ShowNext();

                }


            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// consisit recycler list adapter set data
        /// </summary>
        private void SetAdapterData()
        {
            // A new adapter and layout manager are created on each load, so the scroll position
            // is not kept.
            _notificationListAdapter = new NotificationListAdapter(_viewModelNotifications.ListItemNotifications);
            // Each new adapter needs its own subscription; the old adapter is replaced, not
            // reused.
            _notificationListAdapter.ItemClick += NotificationListAdapter_ItemClick;
            _control.recylerViewNotificationList.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(this.Activity));
            _control.recylerViewNotificationList.SetItemAnimator(new DefaultItemAnimator());
            _control.recylerViewNotificationList.SetAdapter(_notificationListAdapter);

        }

        private void NotificationListAdapter_ItemClick(object sender, int e)
        {
            try
            {
                // e is the tapped adapter position. An out-of-range index or a failed cast throws
                // and is caught and logged below.
                NotificationDetails _notificationDetail = ((NotificationDetails)_viewModelNotifications.ListItemNotifications[e]);
                if (_notificationDetail != null && !string.IsNullOrEmpty(_notificationDetail.notification.Description))
                {
                    string _url = GetLinks(_notificationDetail.notification.Description);
                    // GetLinks returns an empty string when no link is found, so such rows do
                    // nothing on tap.
                    if (!string.IsNullOrEmpty(_url))
                        _mainActivity.ReplaceToNewsWebView(GetString(Resource.String.exual), _url);

                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

       

        /// <summary>
        /// Call when tap on row
        /// and get url form description string matches with url
        /// and replcae fragment to web view to open link
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private string GetLinks(string message)
        {
            // Matches a scheme (http, https, ftp or file) followed by ://, or a www prefix, then
            // host characters, then any number of /-started path segments. Case is ignored. A
            // space is in none of the character classes, so a link ends at the first space.
            Regex regx = new Regex("((https?|ftp|file)\\://|www.)[A-Za-z0-9\\.\\-]+(/[A-Za-z0-9\\?\\&\\=;\\+!'\\(\\)\\*\\-\\._~%]*)*", RegexOptions.IgnoreCase);
            Match _match = regx.Match(message);

            // Match finds only the first link in the text; on no match Value is an empty string,
            // not null.
            return _match.Value;
        }

    }
}
