/*
 * Lets the user pick how many months to extend a lease by and submits the resulting end date
 * through ViewModelExtendLease, whose OperationEvent drives every step after a request.
 * OnCreateView wires things in order: the view model and account data, then the control
 * references, the button, and finally the thirteen-entry month spinner. Each spinner selection
 * either recomputes the end date, reverts a disabled choice, or routes "12+" to a separate dialog.
 * The first computed date also fixes the default month, disables the earlier entries and moves the
 * spinner to it. A successful extension opens a success dialog whose sign button chains profile
 * and signing-token calls before opening a signing web view.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using static FenlaNex.Droid.Utility.CustomSpinner;
using Android.Support.V7.App;
using Android.Widget;
namespace FenlaNex.Droid
{
    public class LeaseExtentionFragment : Fragment, IOnSpinnerEventsListener, AdapterView.IOnItemSelectedListener
    {
        #region Variable Declaration
        private View _view;
        private Progress _waitIndicator;
        private LeaseExtentionControl _control;
        private ActivityMain _activityMain;
        private ViewModelExtendLease _extendLeaseViewModel;

        /// <summary>
        /// Spinner entries, replaced by DayList in BindDayAdapter. Indexes into this list are
        /// spinner positions, so DisableIndex and SetSelectionValue depend on its thirteen-entry
        /// order.
        /// </summary>
        private List<DayModel> _monthToExtendes;
        /// <summary>
        /// Month count as text, parsed by Convert.ToInt32 in SetNewLeaseEndDate. "12+" is never
        /// stored here because that branch of SpinnerDays_ItemSelected skips SetSelectedDayValue.
        /// </summary>
        string _selectedDayValue = "1";

        //This variable used to get defult month value from Account API
        private static int DefultMonthValue = -1;

        //This variable used to disable days to select before our lease day.
        bool IsDefultDateValue = false;
        /// <summary>
        /// Last entry reached through SpinnerDays_ItemSelected, including disabled ones that were
        /// then reverted. It stays null until the first selection event, which the button click
        /// checks for.
        /// </summary>
        DayModel day;

        /// <summary>
        /// Set before a programmatic snap-back so that SetLeaseExtendDate skips one recomputation.
        /// SetLeaseExtendDate and DisableDefultmonth clear it again.
        /// </summary>
        bool IsUserInteraction = false;
        /// <summary>
        /// Becomes true the first time SetSpinnerSelection runs, and only after that can
        /// OnItemSelected show the "12+" dialog.
        /// </summary>
        bool IsSpinner_ItemSelected = false;
        #endregion

        #region Constructor
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// _control must exist (UIRefrence) before UIClickEvent and BindDayAdapter touch it. Any
        /// exception is only logged, so a partly wired view can still be returned.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
				_view = inflater.Inflate(Resource.Layout.fragment_layout_lease_extention, container, false);
                InitilizationClass();
                UIRefrence();
                UIClickEvent();
                BindDayAdapter();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

        }
        #endregion

        #region Helpers Method
        /// <summary>
        /// Resets the static default month and the one-time flag so a new view starts with nothing
        /// disabled. The OperationEvent handler is attached before any view model call is made.
        /// </summary>
        private void InitilizationClass()
        {
            IsDefultDateValue = false;
            DefultMonthValue = -1;
            _activityMain = (ActivityMain)Activity;
            _waitIndicator = new Progress(Activity);
            _extendLeaseViewModel = new ViewModelExtendLease();
            _extendLeaseViewModel.OperationEvent += ViewModelExtendLease_operationEvent;
            _extendLeaseViewModel.SetAccountData();
        }

        private void UIRefrence()
        {
            _control = new LeaseExtentionControl(_view);
            _control.SetReference();
            _monthToExtendes = new List<DayModel>();
            _control.SpinnerPeriodDays.SetSpinnerEventsListener(this);
        }

        private void UIClickEvent()
        {
            _control.ButtonExtendLease.Click += ButtonExtendLease_Click;
        }

        /// <summary>
        /// The "12+" entry has no month count, so it opens the separate extension dialog instead of
        /// calling the service.
        /// </summary>
        private void ButtonExtendLease_Click(object sender, EventArgs e)
        {
            if (day != null && day.Value == "12+")
            {
                DialogFragmentLeaseExtention fragmentLeaseExtention = DialogFragmentLeaseExtention.NewInstance(new Bundle());
                fragmentLeaseExtention.Show(ChildFragmentManager, "");
            }
            else
            {
                ServiceCallLeaseExtend();
            }
        }

        /// <summary>
        /// Sends whatever the end-date label currently shows, as filled in by SetNewLeaseEndDate.
        /// The wait indicator stays up until the EXTEND_LEASE response or an error result dismisses
        /// it.
        /// </summary>
        private void ServiceCallLeaseExtend()
        {
            try
            {
                _waitIndicator.Show();
                ExtendLeaseModel _extendLeaseModel = new ExtendLeaseModel()
                {
                    NewLeaseEndDate = _control.TextViewLeaseEndDate.Text
                };
                _extendLeaseViewModel.ExtendLeaseServiceCall(_extendLeaseModel);
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Single sink for view model responses. Result 0 is routed by service code; any other
        /// result dismisses the indicator, logs the message to analytics and shows it. Success
        /// never sets message, so no alert appears for it.
        /// </summary>
        private void ViewModelExtendLease_operationEvent(object sender, DashbordOpeartaionEventArgs e)
        {
            string message = string.Empty;
            try
            {
                if (e.Result == 0)
                {
                    ServiceResponseOnCode(e);
                }
                else
                {
                    _waitIndicator.Dismiss();
                    message = e.Message;
                }

                if (!string.IsNullOrEmpty(message))
                {
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.ExtentLease, message);
                    AppAlertDialog.ShowAlert((AppCompatActivity)Activity, message);
                }

            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Service codes other than these three are ignored.
        /// </summary>
        private void ServiceResponseOnCode(DashbordOpeartaionEventArgs e)
        {
            try
            {
                switch (e.ServiceNameCode)
                {
                    case (int)APIConstant.PROFILE:
                        ProfileServiceResponse();
                        break;

                    case (int)APIConstant.GET_TOKEN_SERTIFI:
                        SertifiLeaseServiceResponse();
                        break;

                    case (int)APIConstant.EXTEND_LEASE:
                        ExtendLeaseResponse();
                        break;
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }

        }
        /// <summary>
        /// On success, opens the confirmation dialog and hooks up its close and sign handlers. If
        /// DATA is null, the indicator is dismissed and nothing else happens.
        /// </summary>
        private void ExtendLeaseResponse()
        {
            try
            {
                _waitIndicator.Dismiss();
                if (_extendLeaseViewModel.ExtendLeaseAPIResponse.DATA != null)
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString(Constants.ARG_MESSAGE, AppConstant.SUCCESS_LEASE_EXTENDED);
                    var fragmentSuccessLeaseExtended = DialogFragmentSuccessLeaseExtended.NewInstance(bundle);
                    fragmentSuccessLeaseExtended.ImageViewCloseClick += DialogFragmentLeaseExtended_ImageViewCloseClick;
                    fragmentSuccessLeaseExtended.ButtonSignLeaseClick += DialogFragmentLeaseExtended_ButtonSignLeaseClick;
                    fragmentSuccessLeaseExtended.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Profile step of the signing chain. It leaves the wait indicator showing and requests the
        /// signing token, whose response arrives as GET_TOKEN_SERTIFI.
        /// </summary>
        private void ProfileServiceResponse()
        {
            _extendLeaseViewModel.ViewSignServiceCallAsync();
        }
        /// <summary>
        /// Final step of the chain: opens the signing web view only when a RecipientURL came back.
        /// </summary>
        private void SertifiLeaseServiceResponse()
        {
            try
            {
                _waitIndicator.Dismiss();
                if (_extendLeaseViewModel.SertifiLeaseAPIResponse.DATA != null && !string.IsNullOrEmpty(_extendLeaseViewModel.SertifiLeaseAPIResponse.DATA.RecipientURL))
                {
                    _activityMain.ReplaceToViewSignLeaseWebView(GetString(Resource.String.viewSigningText), _extendLeaseViewModel.SertifiLeaseAPIResponse.DATA.RecipientURL);
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Starts the signing chain: profile call, then token call, then web view.
        /// </summary>
        private void DialogFragmentLeaseExtended_ButtonSignLeaseClick(object sender, DialogEventArg e)
        {
            try
            {
                _waitIndicator.Show();
                _extendLeaseViewModel.SetProfileServiceCallAsync();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

        }

        private void DialogFragmentLeaseExtended_ImageViewCloseClick(object sender, DialogEventArg e)
        {
            try
            {
                _activityMain.ReplaceToDashboard();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Listeners are attached only when the list is non-empty; DayList as shown always returns
        /// thirteen entries.
        /// </summary>
        private void BindDayAdapter()
        {
            try
            {
                _monthToExtendes = DayList();
                if (_monthToExtendes.Count > 0)
                {
                    _control.SpinnerPeriodDays.SetSpinnerAdapter(_monthToExtendes, Activity);
                    _control.SpinnerPeriodDays.ItemSelected += SpinnerDays_ItemSelected;
                    _control.SpinnerPeriodDays.SetOnItemSelectedEvenIfUnchangedListener(this);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Positions at or below DisableIndex are months the user may not pick, so choosing one
        /// snaps back through SetSpinnerSelection. For example, with a default month of 4,
        /// DisableIndex is 2, so picking "2 Month" (position 1) reverts to position 3.
        /// </summary>
        private void SpinnerDays_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                day = _monthToExtendes[e.Position];
                int disableIndex = DisableIndex();
                if (e.Position > disableIndex)
                {
                    // "12+" has no month count, so the spinner moves back to the default position
                    // and only the highlight changes.
                    if (day.Value == "12+")
                    {
                        SetSpinnerSelection();
                        SetDropDownItemSellection(day);
                    }
                    else
                    {
                        SetDropDownItemSellection(day);
                        SetSelectedDayValue(day);
                        SetLeaseExtendDate();
                    }
                }
                else
                {
                    // The snap-back below is expected to arrive as another selection; this flag
                    // makes SetLeaseExtendDate skip recomputing for it.
                    IsUserInteraction = true;
                    SetSpinnerSelection();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }

        }

        /// <summary>
        /// Matches on the Day label; since DayList labels are unique, exactly one entry ends up
        /// marked selected.
        /// </summary>
        private void SetDropDownItemSellection(DayModel day)
        {
            foreach (DayModel dayModel in _monthToExtendes)
            {
                if (dayModel.Day.Equals(day.Day))
                {
                    dayModel.IsSelected = true;
                }
                else
                {
                    dayModel.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Works as a toggle. When the flag is clear, it sets the flag and recomputes the date;
        /// when the flag is already set, it only clears it, so one selection event is skipped.
        /// </summary>
        private void SetLeaseExtendDate()
        {
            if (!IsUserInteraction)
            {
                IsUserInteraction = true;
                SetNewLeaseEndDate();
            }
            else
            {
                IsUserInteraction = false;
            }
        }

        /// <summary>
        /// Moves the spinner to the default month position without animation.
        /// </summary>
        private void SetSpinnerSelection()
        {
            IsSpinner_ItemSelected = true;
            _control.SpinnerPeriodDays.SetSelection(SetSelectionValue(), false);
        }

        private void SetSelectedDayValue(DayModel day)
        {
            if (day != null)
            {
                _selectedDayValue = day.Value;
            }
        }

        /// <summary>
        /// The arrow sits at 270 degrees while HasBeenOpened reports true and at 90 otherwise.
        /// OnSpinnerClosed uses the same test, so both callbacks agree.
        /// </summary>
        public void OnSpinnerOpened()
        {
            if (_control.SpinnerPeriodDays.HasBeenOpened())
            {
                _control.ImageViewDropDown.Rotation = 270;

            }
            else
            {
                _control.ImageViewDropDown.Rotation = 90;

            }
        }

        public void OnSpinnerClosed()
        {
            if (_control.SpinnerPeriodDays.HasBeenOpened())
            {
                _control.ImageViewDropDown.Rotation = 270;

            }
            else
            {
                _control.ImageViewDropDown.Rotation = 90;

            }
        }

        /// <summary>
        /// Position i holds i+1 months for i from 0 to 11. Position 12 is "12+", which
        /// SetSelectionValue and DisableIndex treat as the last slot.
        /// </summary>
        List<DayModel> DayList()
        {
            List<DayModel> list = new List<DayModel>();
            list.Add(new DayModel() { Day = "1 Month", Value = "1" });
            list.Add(new DayModel() { Day = "2 Month", Value = "2" });
            list.Add(new DayModel() { Day = "3 Month", Value = "3" });
            list.Add(new DayModel() { Day = "4 Month", Value = "4" });
            list.Add(new DayModel() { Day = "5 Month", Value = "5" });
            list.Add(new DayModel() { Day = "6 Month", Value = "6" });
            list.Add(new DayModel() { Day = "7 Month", Value = "7" });
            list.Add(new DayModel() { Day = "8 Month", Value = "8" });
            list.Add(new DayModel() { Day = "9 Month", Value = "9" });
            list.Add(new DayModel() { Day = "10 Month", Value = "10" });
            list.Add(new DayModel() { Day = "11 Month", Value = "11" });
            list.Add(new DayModel() { Day = "12 Month", Value = "12" });
            list.Add(new DayModel() { Day = "12+ Month", Value = "12+" });
            return list;
        }
        /// <summary>
        /// Adds the chosen months through the view model. On the first run, DisableDefultmonth also
        /// captures the default month. A non-numeric value throws in Convert.ToInt32 and is only
        /// logged.
        /// </summary>
        private void SetNewLeaseEndDate()
        {
            try
            {
                _control.TextViewLeaseEndDate.Text = _extendLeaseViewModel.GetNewLeaseEndDateByAddingMonths(Convert.ToInt32(_selectedDayValue));
                DisableDefultmonth();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// The first branch runs once per view: it stores the view model's MonthValue as the
        /// default, moves the spinner there and disables the earlier months. Both branches clear
        /// IsUserInteraction.
        /// </summary>
        private void DisableDefultmonth()
        {
            if (!IsDefultDateValue)
            {
                DefultMonthValue = _extendLeaseViewModel.MonthValue;
                _control.SpinnerPeriodDays.SetSelection(SetSelectionValue(), false);
                SetDisableSpinnerData();
                IsDefultDateValue = true;
                IsUserInteraction = false;
            }
            else
            {
                IsUserInteraction = false;
            }
        }

        /// <summary>
        /// Maps MonthValue to a spinner position: 4 gives 3 ("4 Month"), while 13 or more gives 12,
        /// the "12+" entry.
        /// </summary>
        private int SetSelectionValue()
        {
            if (_extendLeaseViewModel.MonthValue < _monthToExtendes.Count)
            {
                return _extendLeaseViewModel.MonthValue - 1;
            }
            else
            {
                return _monthToExtendes.Count - 1;
            }
        }

        /// <summary>
        /// Disables positions 0 through DisableIndex; when DisableIndex is -1 the loop does not
        /// run. NotifyDataSetChanged makes the adapter redraw the rows.
        /// </summary>
        private void SetDisableSpinnerData()
        {
            int disableIndex = DisableIndex();
            for (int i = 0; i <= disableIndex; i++)
            {
                DayModel dayModel = _monthToExtendes[i];
                dayModel.IsDisable = true;
                _monthToExtendes[i] = dayModel;
            }
            _control.SpinnerPeriodDays.dayAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Returns the highest disabled position: clamp the default to 13 (writing back to the
        /// static field), then subtract 2. A default of 4 gives 2, disabling 1 to 3 months. A
        /// default of 13 or more gives 11, leaving only "12+". The initial -1 gives -1, so nothing
        /// is disabled.
        /// </summary>
        private int DisableIndex()
        {
            if (DefultMonthValue > 13)
            {
                DefultMonthValue = 13;
            }
            int monthIndex = DefultMonthValue - 1;
            int disableIndex = monthIndex - 1;
            if (disableIndex >= 0)
            {
                return disableIndex;
            }
            else
            {
                return -1;
            }

        }

        /// <summary>
        /// Registered through SetOnItemSelectedEvenIfUnchangedListener, so it also sees reselection
        /// of the same entry. It shows the "12+" dialog only once SetSpinnerSelection has run.
        /// </summary>
        public void OnItemSelected(AdapterView parent, View view, int position, long id)
        {
            try
            {
                if (IsSpinner_ItemSelected && day.Value == "12+")
                {
                    DialogFragmentLeaseExtention fragmentLeaseExtention = DialogFragmentLeaseExtention.NewInstance(new Bundle());
                    fragmentLeaseExtention.Show(ChildFragmentManager, "");
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        public void OnNothingSelected(AdapterView parent)
        {

        }
        #endregion
    }
}
