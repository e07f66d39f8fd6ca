/*
 * Runs a screen that asks for a device to be removed at a service center. It shows the last
 * shipping address, lets the user pick two available dates and times, and takes one contact
 * method, either phone or email, before sending the request through ViewModelServiceCenterRemoval.
 * OnViewCreated looks up the views, attaches handlers, applies the arguments and default dates,
 * and then requests the last shipping info. Both service calls report back through the view
 * model's OpeartaionEvent, which is routed by result and service code. The wait indicator is shown
 * before each request and dismissed in the response paths. Phone input is reformatted as the user
 * types by two text-change handlers that share three fields.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using FenlaNex.Droid.Controller.TimePicker;
using Android.Text;
using System.Text.RegularExpressions;
using Fenlanex;
using Android.Support.V7.App;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Graphics;

namespace FenlaNex.Droid
{
    public class ServiceCenterRemovalFragment : Fragment
    {
        #region Variables Declaration

        View _view;
        /// <summary>
        /// Spinner shown before each service call and dismissed by the response or error path of
        /// the OpeartaionEvent handler.
        /// </summary>
        Progress _waitIndicator;

        /// <summary>
        /// Set by BeforeTextChanged when an edit removes more characters than it adds, so
        /// AfterTextChanged leaves the text alone while the user deletes.
        /// </summary>
        bool _backspacingFlag = false;
        /// <summary>
        /// Guards the phone formatter against itself: assigning editTextPhone.Text inside
        /// AfterTextChanged raises the text events again, and this flag makes that nested call skip
        /// formatting and reset.
        /// </summary>
        bool _editedFlag = false;
        /// <summary>
        /// Number of characters after the cursor before an edit, recorded so the cursor can be
        /// placed the same distance from the end after reformatting.
        /// </summary>
        int _cursorComplement;

        /// <summary>
        /// Built on first use by ShowOkAlert and then reused for later alerts.
        /// </summary>
        AlertDialog.Builder _alert;

        TextView textViewCurrentServiceCenterName, textViewFirstDate, textViewFirstTime, textViewSecondDate, textViewSecondTime, textViewAddress, textViewCity, textViewState, textViewZipCode;
        AppCompatRadioButton radioButtonPhone, radioButtonEmail;
        EditText editTextPhone, editTextEmail;

        TimePickerFragment fragFirstTime;
        DateTime firstTime, secondTime;
        TimePickerFragment fragSecondTime;
        Button buttonSubmit;
        /// <summary>
        /// Removal date from the fragment arguments; when it is non-empty, SetDefultDateValue uses
        /// it in place of tomorrow as the default for both dates.
        /// </summary>
        private string _removalDate = string.Empty;

        #endregion

        ActivityMain _mainActivity;
        Fenlanex.ViewModelServiceCenterRemoval _viewModelServiceCenterRemoval;

        #region Overrided Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override void OnResume()
        {
            base.OnResume();
            // Records the screen view for analytics each time the fragment resumes.
            LogEvent.SetCurrentScreen((AppCompatActivity)this.Activity, AnalyticsConst.ScreenName.ContactUs, null);
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
              // If inflation throws, the exception is only logged and whatever _view holds is
              // returned.
              try
              {
                _waitIndicator = new Progress(Activity);
                _view = inflater.Inflate(Resource.Layout.ServiceCenterRemovalFragment, container, false);

            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            return _view; 
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Order matters: UIReference fills the view fields that the handler wiring and
            // RadioButtonDisable use, and OnArgumentReceived must set _removalDate before
            // SetDefultDateValue reads it.
            UIReference();
            UIClickEvent();
            OnArgumentReceived();
            SetDefultDateValue();
            // Creates the view model and subscribes to its event, so the handler is attached
            // before LastShippingInfoServiceCall starts the first request.
            ClassInitilization();
            RadioButtonDisable();
            LastShippingInfoServiceCall();
        }

        void ClassInitilization()
        {
            _mainActivity = (ActivityMain)Activity;

            _viewModelServiceCenterRemoval = new ViewModelServiceCenterRemoval();
            _viewModelServiceCenterRemoval.OpeartaionEvent += this.ViewModelServiceCenterRemoval_OpeartaionEvent;
        }

        void OnArgumentReceived()
        {
            var bundle = Arguments;
            if(bundle != null)
            {
                _removalDate = bundle.GetString(Constants.ARG_REMOVAL_DATE);
            }
        }

        void UIReference()
        {
            radioButtonPhone = _view.FindViewById<AppCompatRadioButton>(Resource.Id.radioButtonPhone);
            radioButtonEmail = _view.FindViewById<AppCompatRadioButton>(Resource.Id.radioButtonEmail);
            textViewCurrentServiceCenterName = _view.FindViewById<TextView>(Resource.Id.textViewCurrentServiceCenterName);
            textViewFirstDate = _view.FindViewById<TextView>(Resource.Id.textViewFirstDate);
            textViewFirstTime = _view.FindViewById<TextView>(Resource.Id.textViewFirstTime);
            textViewSecondDate = _view.FindViewById<TextView>(Resource.Id.textViewSecondDate);
            textViewSecondTime = _view.FindViewById<TextView>(Resource.Id.textViewSecondTime);
            textViewAddress = _view.FindViewById<TextView>(Resource.Id.textViewAddress);
            textViewCity = _view.FindViewById<TextView>(Resource.Id.textViewCity);
            textViewState = _view.FindViewById<TextView>(Resource.Id.textViewState);
            textViewZipCode = _view.FindViewById<TextView>(Resource.Id.textViewZipCode);

            editTextPhone = _view.FindViewById<EditText>(Resource.Id.editTextPhone);
            editTextEmail = _view.FindViewById<EditText>(Resource.Id.editTextEmail);

            // Both times start as the default DateTime, while the labels show the current time;
            // the time pickers open at these stored values until the user makes a pick.
            firstTime = new DateTime();
            secondTime = new DateTime();
            textViewFirstTime.Text = DateTime.Now.ToString("hh:mm tt");
            textViewSecondTime.Text = DateTime.Now.ToString("hh:mm tt");

            buttonSubmit = _view.FindViewById<Button>(Resource.Id.buttonSubmit);
        }

        void UIClickEvent()
        {
            radioButtonPhone.Click += RadioButtonPhone_Click;
            radioButtonEmail.Click += RadioButtonEmail_Click;
            textViewFirstDate.Click += TextViewFirstDate_Click;
            textViewFirstTime.Click += TextViewFirstTime_Click;
            textViewSecondDate.Click += TextViewSecondDate_Click;
            textViewSecondTime.Click += TextViewSecondTime_Click;
            buttonSubmit.Click += ButtonSubmit_Click;
            editTextPhone.AfterTextChanged += EditTextPhone_AfterTextChanged;
            editTextPhone.BeforeTextChanged += EditTextPhone_BeforeTextChanged;
        }
        #endregion

        private void TextViewFirstTime_Click(object sender, EventArgs e)
        {
            // The callback stores the picked time for the next opening of the picker and updates
            // the label. Submission reads the label text, not firstTime.
            fragFirstTime = TimePickerFragment.NewInstance(delegate (DateTime time)
            {
                firstTime = time;
                textViewFirstTime.Text = time.ToString("hh:mm tt");
            }, firstTime);
            fragFirstTime.Show(ChildFragmentManager, TimePickerFragment.TAG);
        }

        private void TextViewSecondTime_Click(object sender, EventArgs e)
        {
            fragSecondTime = TimePickerFragment.NewInstance(delegate (DateTime time)
            {
                secondTime = time;
                textViewSecondTime.Text = time.ToString("hh:mm tt");
            }, secondTime);
            fragSecondTime.Show(ChildFragmentManager, TimePickerFragment.TAG);
        }

        /// <summary>
        /// Formats digits as "(xxx) xxx-xxxx" as the user types. For example, the digits 5551234
        /// become "(555) 123-4", and 5551 becomes "(555) 1". The formatting is skipped while the
        /// user is deleting.
        /// </summary>
        void EditTextPhone_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            string phone = e.Editable.ToString();

            // cleanString this the string which would not contain any formatting elements
            string cleanString = new Regex("[^\\d]").Replace(phone, "");
            // On the nested call caused by the Text assignment below, this branch is skipped and
            // the flag is cleared, so the next real keystroke gets formatted again.
            if (!_editedFlag)
            {
                // there is no formatting applied 
                if (cleanString.Length >= 6 && !_backspacingFlag)
                {
                    // here is the core. we substring the raw digits and add the formatting elements
                    _editedFlag = true;
                    String formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3, 3) + "-" + cleanString.Substring(6);
                    editTextPhone.Text = formattedFlatString;
                    // With the cursor at the end, _cursorComplement is 0 and the cursor stays at
                    // the end of the new text.
                    editTextPhone.SetSelection(editTextPhone.Text.Length - _cursorComplement);
                }
                else if (cleanString.Length >= 3 && !_backspacingFlag)
                {
                    // With three to five digits only the area code is wrapped. Exactly three
                    // digits, such as 555, gives "(555) " with nothing after the space.
                    _editedFlag = true;
                    String formattedFlatString = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3);
                    editTextPhone.Text = formattedFlatString;
                    editTextPhone.SetSelection(editTextPhone.Text.Length - _cursorComplement);
                }
            }
            else
            {
                _editedFlag = false;
            }
        }

        private void EditTextPhone_BeforeTextChanged(object sender, TextChangedEventArgs e)
        {
            // e.Text is the text before the change. For example, with "(555) 123" (length 9) and
            // the cursor at 5, the complement is 4.
            _cursorComplement = e.Text.ToString().Length - editTextPhone.SelectionStart;
            if (e.BeforeCount > e.AfterCount) // we check if the user presses backspace
            {
                _backspacingFlag = true;
            }
            else
            {
                _backspacingFlag = false;
            }
        }

        /// <summary>
        /// Both dates default to the argument date when one was passed, otherwise to tomorrow. A
        /// parse failure is only logged, which leaves the labels as they were.
        /// </summary>
        private void SetDefultDateValue()
        {
            try
            {
                DateTime date = DateTime.Now.AddDays(1);
                if (!string.IsNullOrEmpty(_removalDate))
                {
                    date = DateUtil.GetDateFormatInDateTime(_removalDate);
                }
                textViewFirstDate.Text = date.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                textViewSecondDate.Text = date.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }

        void LastShippingInfoServiceCall()
        {
            _waitIndicator.Show();

            _viewModelServiceCenterRemoval.LastShippinginfoServiceCall();
        }


        /// <summary>
        /// Result 0 is the success path and is routed by service code. Any other result dismisses
        /// the spinner, logs the message to analytics and shows it in an alert. Success never sets
        /// errorMessage, so no alert comes from this method on that path.
        /// </summary>
        private void ViewModelServiceCenterRemoval_OpeartaionEvent(object sender, DashbordOpeartaionEventArgs e)
        {
            string errorMessage = string.Empty;
            try
            {
                if (e.Result == 0)
                {
                    ServiceResponseOnCode(e);
                }
                else
                {
                    _waitIndicator.Dismiss();
                    errorMessage = e.Message;
                }
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.DeviceRemoval, errorMessage);
                    AppAlertDialog.ShowAlert((AppCompatActivity)Activity, errorMessage);
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void ServiceResponseOnCode(DashbordOpeartaionEventArgs e)
        {
            try
            {
                // Service codes other than these two cases are ignored here.
                switch (e.ServiceNameCode)
                {
                    case ServiceCode.DeviceRemovalConfiramationAndCompleteAPI:
                        {
                            DeviceRemovalConfiramationServiceResponse(e.Message);
                            break;
                        }

                    case ServiceCode.LastShippingInfoAPI:
                        {
                            LastShippinginfoResponse();
                            break;
                        }

                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Dismisses the spinner. A confirmation alert appears only when the response has DATA and
        /// the message is non-empty; tapping its Ok button returns to the dashboard.
        /// </summary>
        void DeviceRemovalConfiramationServiceResponse(string message)
        {
            try
            {
                _waitIndicator.Dismiss();

                if (_viewModelServiceCenterRemoval.DeviceRemovalConfirmationAPIResponse.DATA != null)
                {
                    if (!string.IsNullOrEmpty(message))
                    {
                        ShowOkAlert(message);
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void ShowOkAlert(string message)
        {
            try
            {
                if (_alert == null)
                {
                    _alert = new AlertDialog.Builder(Activity);
                }
                // The builder is reused, so every call resets the title, message, cancelability
                // and button. Non-cancelable means the dialog closes only through Ok, which
                // navigates away.
                _alert.SetTitle("Fenlanex");
                _alert.SetMessage(message);
                _alert.SetCancelable(false);
                _alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    _mainActivity.ReplaceToDashboard();
                });

                var dialog = _alert.Show();
                // The message TextView is looked up after Show, and only then centered.
                TextView textView = (TextView)dialog.FindViewById(Android.Resource.Id.Message);
                textView.Gravity = Android.Views.GravityFlags.Center;
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        void LastShippinginfoResponse()
        {
            try
            {
                _waitIndicator.Dismiss();

                // With no DATA the labels are left unchanged. Each address label is prefixed with
                // ": ", and the two address lines are joined with a space.
                if (_viewModelServiceCenterRemoval.LastShippinginfoAPIResponse.DATA != null)
                {
                    var lastShippingInfoData = _viewModelServiceCenterRemoval.LastShippinginfoAPIResponse.DATA;
                    textViewCurrentServiceCenterName.Text = lastShippingInfoData.ShipToName;
                    textViewAddress.Text = $": {lastShippingInfoData.ShipToAddress1} {lastShippingInfoData.ShipToAddress2}";
                    textViewCity.Text = $": {lastShippingInfoData.ShipToCity}";
                    textViewState.Text = $": {lastShippingInfoData.ShipToState}";
                    textViewZipCode.Text = $": {lastShippingInfoData.ShipToZip}";

                }
            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Both contact fields stay disabled until one of the radio buttons is chosen.
        /// </summary>
        void RadioButtonDisable()
        {
            editTextEmail.Enabled = false;
            editTextPhone.Enabled = false;
        }

        /// <summary>
        /// Keeps each radio button's checked state and its edit field's enabled state in step.
        /// Callers pass opposite values, so only one contact method is active at a time.
        /// </summary>
        void RadioButtonEnableDisable(bool email, bool phone)
        {
            radioButtonEmail.Checked = email;
            editTextEmail.Enabled = email;

            radioButtonPhone.Checked = phone;
            editTextPhone.Enabled = phone;
        }

        private void RadioButtonPhone_Click(object sender, EventArgs e)
        {
            // Choosing phone clears the email text, so only the chosen contact value remains.
            editTextEmail.Text = string.Empty;
            RadioButtonEnableDisable(false, true);
        }

        private void RadioButtonEmail_Click(object sender, EventArgs e)
        {
            // Choosing email clears the phone text for the same reason.
            editTextPhone.Text = string.Empty;
            RadioButtonEnableDisable(true, false);
        }

        private void TextViewFirstDate_Click(object sender, EventArgs e)
        {
            SetDataPickerForFirstDate();
        }

        void SetDataPickerForFirstDate()
        {
            try
            {
                // The picker opens at the date currently shown, or at tomorrow when the label is
                // empty.
                var beginCalendar = DateTime.MinValue;
                if (!string.IsNullOrEmpty(textViewFirstDate.Text))
                {
                    beginCalendar = DateUtil.GetDateFormatInDateTime(textViewFirstDate.Text);
                }
                else
                {
                    beginCalendar = DateTime.Now.AddDays(1);
                }
                var fragFirstDate = StartDateDatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    textViewFirstDate.Text = time.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                    // After a new first date is picked, the second date is cleared if it now falls
                    // before the first.
                    StartDateValidation();
                }, beginCalendar);
                fragFirstDate.Show(ChildFragmentManager, EndDatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }

        private void TextViewSecondDate_Click(object sender, EventArgs e)
        {
            SetSecondDateDatePicker();
        }

        void SetSecondDateDatePicker()
        {
            try
            {
                var beginCalendar = DateTime.MinValue;
                var endCalendar = DateTime.MinValue;

                // Three cases. If only the first date is set, the picker is given the first date
                // for both date arguments. If both are set, it gets the first and second dates. If
                // the first date is empty, a toast asks for a start date and no picker opens.
                if (!string.IsNullOrEmpty(textViewFirstDate.Text) && string.IsNullOrEmpty(textViewSecondDate.Text))
                {
                    beginCalendar = DateUtil.GetDateFormatInDateTime(textViewFirstDate.Text);
                    var fragEndDate = EndDatePickerFragment.NewInstance(delegate (DateTime time)
                    {
                        textViewSecondDate.Text = time.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                    }, beginCalendar, beginCalendar);
                    fragEndDate.Show(ChildFragmentManager, EndDatePickerFragment.TAG);
                }
                else if (!string.IsNullOrEmpty(textViewFirstDate.Text) && !string.IsNullOrEmpty(textViewSecondDate.Text))
                {
                    beginCalendar = DateUtil.GetDateFormatInDateTime(textViewFirstDate.Text);
                    endCalendar = DateUtil.GetDateFormatInDateTime(textViewSecondDate.Text);

                    var fragEndDate = EndDatePickerFragment.NewInstance(delegate (DateTime time)
                    {
                        textViewSecondDate.Text = time.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                    }, beginCalendar, endCalendar);
                    fragEndDate.Show(ChildFragmentManager, EndDatePickerFragment.TAG);
                }else
                {
                    ToastWrapper.ShowToast(Activity, "Please select start date.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns false and clears the second date when the first is later. For example, a first
        /// date of 05/10 and a second of 05/08 clears the second. The comparison is skipped if
        /// either text is empty or parses to DateTime.MinValue.
        /// </summary>
        bool StartDateValidation()
        {
            bool flag = true;
            try
            {
                DateTime beginCalendar = DateTime.MinValue;
                DateTime endCalendar = DateTime.MinValue;

                if (!string.IsNullOrEmpty(textViewFirstDate.Text) && !string.IsNullOrEmpty(textViewSecondDate.Text))
                {
                    beginCalendar = DateUtil.GetDateFormatInDateTime(textViewFirstDate.Text);
                    endCalendar = DateUtil.GetDateFormatInDateTime(textViewSecondDate.Text);
                    if (beginCalendar != DateTime.MinValue && endCalendar != DateTime.MinValue)
                    {
                        if (beginCalendar > endCalendar)
                        {
                            textViewSecondDate.Text = string.Empty;
                            flag = false;
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
            return flag;
        }

        private void ButtonSubmit_Click(object sender, EventArgs e)
        {
            // The spinner shown here is dismissed by the confirmation response handler or by the
            // error branch of the event handler.
            _waitIndicator.Show();
            SetRemovalDataServiceRquest();
        }

        void SetRemovalDataServiceRquest()
        {
            try
            {
                DeviceRemovalConfirmationModel requestModel = new DeviceRemovalConfirmationModel();

                // Each available date is sent as the date label text, a space, and the time label
                // text, for example "… 09:30 AM".
                requestModel.FirstAvailableDate = $"{textViewFirstDate.Text} {textViewFirstTime.Text}";
                requestModel.SecondAvailableDate = $"{textViewSecondDate.Text} {textViewSecondTime.Text}";
                // ContactCustomer stays unset when neither radio button is checked. The checked
                // states are also passed to the view model alongside the model.
                if (radioButtonPhone.Checked)
                {
                    requestModel.ContactCustomer = editTextPhone.Text.Trim();
                }
                else if (radioButtonEmail.Checked)
                {
                    requestModel.ContactCustomer = editTextEmail.Text.Trim();
                }

                _viewModelServiceCenterRemoval.DeviceRemovalConfirationServiceCall(requestModel, radioButtonPhone.Checked, radioButtonEmail.Checked);
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }
        }
    }
}
