/*
 * Shows the account statement for a chosen time frame and keeps it current. UIReference must run
 * first, because the later setup steps and every handler use the control holder, adapter, service
 * and validator it creates. A load goes from TransactionHistoryServiceCall to the validator, whose
 * event posts the request, then to the service event, which fills the adapter on the UI thread and
 * picks the list or the empty view. _selectedPosition and _transactionHistotryModel are shared
 * state: the first sets the Duration of each load, and the second is built before validation and
 * then posted by the validation handler.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using FenlaNex.Droid.Adapter;
using FenlaNex.Droid.Utility;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Account activity, the second tab of Pay: the statement lines of the time frame picked in the
    /// spinner (/AccountStatement), or an empty view when there are none. The first time frame
    /// loads on opening; pull-to-refresh loads the picked one again.
    /// </summary>
    public class TransactionHistoryFragment : Android.Support.V4.App.Fragment, CustomSpinner.IOnSpinnerEventsListener
    {
        //fields
        View _view;
        TransactionHistoryControl _control;
        Progress _progress;
        List<DayModel> _timeFrames;
        /// <summary>
        /// Index into _timeFrames of the time frame being shown. It sets the Duration sent and lets
        /// a repeat pick of the same entry be ignored.
        /// </summary>
        int _selectedPosition;
        TransactionHistoryAdapter _transactionHistoryAdapter;
        TransectionHistoryServices _transectionHistoryServices;
        ValidationTrasactionHistoryModel _validationTrasactionHistory;
        /// <summary>
        /// Assigned just before Validation is called and read back in the validation handler.
        /// Validation must therefore raise its event after this field holds the new request.
        /// </summary>
        TransactionHistotryModel _transactionHistotryModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_transaction_history, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // If any setup step throws, the exception is only logged, and the steps after it never
            // run.
            try
            {
                UIReference();
                UIClickEvent();
                BindDayAdapter();
                TransactionHistoryServiceCall();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reports the analytics screen name on every resume, including returns from other
            // screens.
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, AnalyticsConst.ScreenName.PayAccountActivity, null);
        }

        void UIReference()
        {
            LogEvent.SetContext(Activity);
            _progress = new Progress(Activity);
            _control = new TransactionHistoryControl(_view);
            _control.SetReference();
            // Starts with an empty list, so the recycler has an adapter before the first response
            // arrives.
            _transactionHistoryAdapter = new TransactionHistoryAdapter(new List<AccountStatement>());
            _control.RecyclerViewTransectionHistory.SetLayoutManager(new Android.Support.V7.Widget.LinearLayoutManager(Activity));
            _control.RecyclerViewTransectionHistory.SetAdapter(_transactionHistoryAdapter);
            _transectionHistoryServices = new TransectionHistoryServices();
            // Subscribed before the first load, so the first response is not missed.
            _transectionHistoryServices.ServiceEvent += TransectionHistoryServices_ServiceEvent;
            _validationTrasactionHistory = new ValidationTrasactionHistoryModel();
            _validationTrasactionHistory.validationEvent += ValidationTrasactionHistory_validationEvent;
        }

        void UIClickEvent()
        {
            _control.SpinnerDays.SetSpinnerEventsListener(this);
            _control.SwipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
        }

        /// <summary>
        /// The time frames offered; Value is the Duration sent, in days.
        /// </summary>
        void BindDayAdapter()
        {
            _timeFrames = new List<DayModel>()
            {
                new DayModel() { Day = "Last 30 Days", Value = "30", IsSelected = true },
                new DayModel() { Day = "Last 60 Days", Value = "60" },
                new DayModel() { Day = "Last 90 Days", Value = "90" },
                new DayModel() { Day = "Last 6 Months", Value = "180" },
                new DayModel() { Day = "Last 12 Months", Value = "365" }
            };
            // Position 0 matches the entry created with IsSelected = true. If the spinner reports
            // position 0 when first laid out, SpinnerDays_ItemSelected returns early and the list
            // is not loaded twice.
            _selectedPosition = 0;
            _control.SpinnerDays.SetSpinnerAdapter(_timeFrames, Activity);
            _control.SpinnerDays.ItemSelected += SpinnerDays_ItemSelected;
        }

        /// <summary>
        /// Checks the connection and the duration, then asks for the statement lines.
        /// </summary>
        void TransactionHistoryServiceCall()
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // For example, position 3 sends Duration "180".
                _transactionHistotryModel = new TransactionHistotryModel() { Duration = _timeFrames[_selectedPosition].Value };
                _validationTrasactionHistory.Validation(_transactionHistotryModel);
            }
            else
            {
                // Stops the pull-to-refresh indicator, so it does not keep spinning when the
                // device is offline.
                StopRefreshing();
                AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET);
            }
        }

        //Event
        async void ValidationTrasactionHistory_validationEvent(object sender, ValidationEventArgs e)
        {
            try
            {
                if (e.Result == 0)
                {
                    // During a pull-to-refresh the swipe indicator already shows progress. The
                    // dialog therefore appears only for the first load and for spinner picks.
                    if (!_control.SwipeRefreshLayout.Refreshing)
                    {
                        _progress.Show();
                    }
                    // The statement does not come back from this call. It arrives through
                    // ServiceEvent, and this async void handler only logs the exceptions it
                    // catches.
                    await _transectionHistoryServices.PostTransectionHistory(_transactionHistotryModel, AppConstant.SERVICE_TYPE);
                }
                else
                {
                    StopRefreshing();
                    AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, e.Message);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void TransectionHistoryServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // The service event may not arrive on the UI thread, so all view work is posted to it.
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    // Both progress indicators are cleared whatever the result, so a failed load
                    // does not leave either one showing.
                    _progress.Dismiss();
                    StopRefreshing();
                    var response = _transectionHistoryServices.ApiResponse;
                    if (e.Result == 0)
                    {
                        // A missing response or DATA gives an empty list, so the empty view is
                        // shown instead of a crash.
                        List<AccountStatement> statements = response?.DATA?.AccountStatements;
                        _transactionHistoryAdapter.AccountStatements = statements ?? new List<AccountStatement>();
                        _transactionHistoryAdapter.NotifyDataSetChanged();
                        SwitchView();
                    }
                    else
                    {
                        AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, e.Message);
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Info(ex.Message);
                }
            });
        }

        /// <summary>
        /// A pick of the time frame already shown loads nothing.
        /// </summary>
        void SpinnerDays_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e.Position == _selectedPosition)
            {
                return;
            }
            _selectedPosition = e.Position;
            // Keeps IsSelected in step with the pick, which drives the highlight in the drop-down
            // rows. For example, picking index 2 leaves only entry 2 set to true.
            for (int i = 0; i < _timeFrames.Count; i++)
            {
                _timeFrames[i].IsSelected = i == e.Position;
            }
            // Logs the label of the pick, for example "Last 90 Days".
            LogEvent.CE_AccountTimeFrame(_timeFrames[e.Position].Day);
            TransactionHistoryServiceCall();
        }

        void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // Reloads the time frame already picked; the spinner position does not change.
            TransactionHistoryServiceCall();
        }

        void StopRefreshing()
        {
            if (_control.SwipeRefreshLayout.Refreshing)
            {
                _control.SwipeRefreshLayout.Refreshing = false;
            }
        }

        /// <summary>
        /// The switcher holds the list and then the empty view; the list shows only when it has
        /// lines.
        /// </summary>
        void SwitchView()
        {
            // The switcher has two children, so ShowNext toggles between them. If the list is
            // showing and a new result is empty, ShowNext moves to the empty view. If the empty
            // view is already showing and the result is empty, nothing changes.
            if (_transactionHistoryAdapter.ItemCount > 0)
            {
                if (_control.ViewSwitcher.CurrentView != _control.RecyclerViewTransectionHistory)
                {
                    _control.ViewSwitcher.ShowNext();
                }
            }
            else if (_control.ViewSwitcher.CurrentView == _control.RecyclerViewTransectionHistory)
            {
                _control.ViewSwitcher.ShowNext();
            }
        }

        #region IOnSpinnerEventsListener

        public void OnSpinnerOpened()
        {
            // PerformClick sets the open flag before it calls this method, so the arrow turns to
            // 270 here.
            _control.ImageViewDropDown.Rotation = _control.SpinnerDays.HasBeenOpened() ? 270 : 90;
        }

        public void OnSpinnerClosed()
        {
            // The flag is cleared before this callback runs, so the arrow returns to 90.
            _control.ImageViewDropDown.Rotation = _control.SpinnerDays.HasBeenOpened() ? 270 : 90;
        }

        #endregion
    }
}
