/*
 * Builds the maintenance report screen: when the view is created it takes the view references,
 * wires their events and fills the repair-type spinner. Submitting copies the fields into a model
 * kept in a field and hands it to the validator. The validator answers through its event, and that
 * handler posts the same stored model, so the field must stay set between the two steps. The link
 * follows a separate path: it sends the account's regulatory state to the document service, and
 * the answer is left for ActivityMain in static fields. The date pickers and the phone text
 * handlers keep the fields consistent while the user edits them.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Fenlanex;
using FenlaNex.Droid.Adapter;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Report vehicle maintenance: the repair center's name and phone, the repair dates and type,
    /// and a description, checked by ValidationReportVehicalMaintenance and sent to
    /// /ReportVehicleMaintenance. The phone is shaped as "(555) 123-4567" while typing, the form the
    /// check expects. The link below the form opens the state's instruction document.
    /// </summary>
    public class ReportVehicleMaintenanceFragment : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        ReportVehicleMaintenanceControl _control;
        Progress _progress;
        List<RepairTypeModel> _repairTypes;
        VehicleMaintenanceAdapter _vehicleMaintenanceAdapter;
        /// <summary>
        /// Stays empty while the prompt entry is selected, so the model carries an empty RepairType
        /// until a real type is picked.
        /// </summary>
        string _selectedRepairType = string.Empty;
        ValidationReportVehicalMaintenance _validationReportVehicalMaintenance;
        ReportVehicleMaintenanceService _reportVehicleMaintenanceService;
        /// <summary>
        /// Written by ButtonSubmit_Click and read by the validation handler; the post always uses
        /// the model stored by the last submit.
        /// </summary>
        ReportVehicleMaintenanceModel _reportVehicleMaintenanceModel;
        VehicleMaintenanceDocumentServices _vehicleMaintenanceDocumentServices;
        /// <summary>
        /// True when the last edit removed more characters than it added; AfterTextChanged then
        /// leaves the text unformatted, so deleting a bracket or dash is not undone.
        /// </summary>
        bool _backspacingFlag = false;
        /// <summary>
        /// True only between a formatting assignment to the phone text and the nested
        /// AfterTextChanged that the assignment raises.
        /// </summary>
        bool _editedFlag = false;
        /// <summary>
        /// How many characters stood after the cursor before the last edit; the formatter places
        /// the cursor that far from the new end.
        /// </summary>
        int _cursorComplement;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_report_vehicle_maintenance, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                // UIClickEvent and BindRepairTypeAdapter read the views held by _control, so
                // UIReference, which calls SetReference, has to run first.
                UIReference();
                UIClickEvent();
                BindRepairTypeAdapter();
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, AnalyticsConst.ScreenName.ReportMaintanance, null);
        }

        void UIReference()
        {
            LogEvent.SetContext(Activity);
            _progress = new Progress(Activity);
            _control = new ReportVehicleMaintenanceControl(_view);
            _control.SetReference();
            _validationReportVehicalMaintenance = new ValidationReportVehicalMaintenance();
            // Each handler is subscribed once, for the life of the fragment, and the same service
            // objects are reused on every submit or link tap.
            _validationReportVehicalMaintenance.validationEvent += ValidationReportVehicalMaintenance_validationEvent;
            _reportVehicleMaintenanceService = new ReportVehicleMaintenanceService();
            _reportVehicleMaintenanceService.ServiceEvent += ReportVehicleMaintenanceService_ServiceEvent;
            _vehicleMaintenanceDocumentServices = new VehicleMaintenanceDocumentServices();
            _vehicleMaintenanceDocumentServices.ServiceEvent += VehicleMaintenanceDocumentServices_ServiceEvent;
        }

        void UIClickEvent()
        {
            _control.buttonSubmit.Click += ButtonSubmit_Click;
            _control.textViewStartDate.Click += TextViewStartDate_Click;
            _control.textViewEndDate.Click += TextViewEndDate_Click;
            _control.textViewLinkText.Click += TextViewLinkText_Click;
            // Both phone events are needed: BeforeTextChanged records the cursor distance and
            // whether text is being deleted, and AfterTextChanged then uses both values.
            _control.editTextPhoneNumber.AfterTextChanged += EditTextPhoneNumber_AfterTextChanged;
            _control.editTextPhoneNumber.BeforeTextChanged += EditTextPhoneNumber_BeforeTextChanged;
        }

        /// <summary>
        /// The first entry is a prompt, not a repair type.
        /// </summary>
        void BindRepairTypeAdapter()
        {
            // List indexes match spinner positions, which the ItemSelected handler relies on.
            _repairTypes = new List<RepairTypeModel>()
            {
                new RepairTypeModel() { ReapiarTypeValue = "Select Repair Type" },
                new RepairTypeModel() { ReapiarTypeValue = "Battery" },
                new RepairTypeModel() { ReapiarTypeValue = "Electrical" },
                new RepairTypeModel() { ReapiarTypeValue = "Engine" },
                new RepairTypeModel() { ReapiarTypeValue = "Transmission" },
                new RepairTypeModel() { ReapiarTypeValue = "Body Work" },
                new RepairTypeModel() { ReapiarTypeValue = "Other" }
            };
            _vehicleMaintenanceAdapter = new VehicleMaintenanceAdapter(Activity, _repairTypes);
            _control.spinnerRepairType.Adapter = _vehicleMaintenanceAdapter;
            _control.spinnerRepairType.ItemSelected += SpinnerRepairType_ItemSelected;
        }

        //Event
        void SpinnerRepairType_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            for (int i = 0; i < _repairTypes.Count; i++)
            {
                // Exactly one entry, the chosen one, ends with IsSelected set.
                _repairTypes[i].IsSelected = i == e.Position;
            }
            // Example: position 3 gives "Engine"; position 0, the prompt, gives an empty string.
            _selectedRepairType = e.Position > 0 ? _repairTypes[e.Position].ReapiarTypeValue : string.Empty;
        }

        void TextViewStartDate_Click(object sender, EventArgs e)
        {
            try
            {
                // With no start date yet, the picker opens on today; otherwise it opens on the
                // shown date, parsed back from its text.
                DateTime selectedDate = DateTime.Now;
                if (!string.IsNullOrEmpty(_control.textViewStartDate.Text))
                {
                    selectedDate = DateUtil.GetDateFormatInDateTime(_control.textViewStartDate.Text);
                }
                // A start date after the end date clears the end date.
                var fragStartDate = StartDateDatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    _control.textViewStartDate.Text = time.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                    // Example: the end date shows 03/10 of a year and the start date picked is
                    // 03/12 of that year, so the end date is cleared and must be picked again.
                    if (!string.IsNullOrEmpty(_control.textViewEndDate.Text) && DateUtil.GetDateFormatInDateTime(_control.textViewEndDate.Text) < time)
                    {
                        _control.textViewEndDate.Text = string.Empty;
                    }
                }, selectedDate);
                fragStartDate.Show(ChildFragmentManager, EndDatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// The end date cannot be before the start date, so the start date is picked first.
        /// </summary>
        void TextViewEndDate_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_control.textViewStartDate.Text))
                {
                    ToastWrapper.ShowToast(Activity, AppConstant.PLEASE_SELECT_START_DATE);
                    return;
                }
                // The start date is handed to the picker as its lower bound; the picker opens on
                // the current end date, or on the start date when there is none.
                DateTime startDate = DateUtil.GetDateFormatInDateTime(_control.textViewStartDate.Text);
                DateTime selectedDate = string.IsNullOrEmpty(_control.textViewEndDate.Text) ? startDate : DateUtil.GetDateFormatInDateTime(_control.textViewEndDate.Text);
                var fragEndDate = EndDatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    _control.textViewEndDate.Text = time.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                }, startDate, selectedDate);
                fragEndDate.Show(ChildFragmentManager, EndDatePickerFragment.TAG);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Digits "5551234567" become "(555) 123-4567". Setting the text raises this handler again;
        /// the flag makes that nested call only reset itself. While deleting, nothing is added back.
        /// </summary>
        void EditTextPhoneNumber_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Only digits are kept, so the brackets, space and dash inserted earlier are dropped
            // before the text is rebuilt; "(555) 12" becomes "55512".
            string cleanString = new Regex("[^\\d]").Replace(e.Editable.ToString(), "");
            if (!_editedFlag)
            {
                // Traces: 7 digits "5551234" become "(555) 123-4"; 4 digits "5551" become "(555)
                // 1"; 3 digits "555" become "(555) ". Under 3 digits the text is left as typed,
                // and digits past the tenth are kept after the dash.
                if (cleanString.Length >= 6 && !_backspacingFlag)
                {
                    _editedFlag = true;
                    _control.editTextPhoneNumber.Text = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3, 3) + "-" + cleanString.Substring(6);
                    // Example: typing at the end of "(555) 12" gives a complement of 0, so the
                    // cursor lands at the end of the new text.
                    _control.editTextPhoneNumber.SetSelection(_control.editTextPhoneNumber.Text.Length - _cursorComplement);
                }
                else if (cleanString.Length >= 3 && !_backspacingFlag)
                {
                    _editedFlag = true;
                    _control.editTextPhoneNumber.Text = "(" + cleanString.Substring(0, 3) + ") " + cleanString.Substring(3);
                    _control.editTextPhoneNumber.SetSelection(_control.editTextPhoneNumber.Text.Length - _cursorComplement);
                }
            }
            else
            {
                _editedFlag = false;
            }
        }

        void EditTextPhoneNumber_BeforeTextChanged(object sender, TextChangedEventArgs e)
        {
            // Characters after the cursor, so the cursor keeps its distance from the end.
            _cursorComplement = e.Text.ToString().Length - _control.editTextPhoneNumber.SelectionStart;
            // Example: deleting one character gives BeforeCount 1 and AfterCount 0, which marks a
            // deletion.
            _backspacingFlag = e.BeforeCount > e.AfterCount;
        }

        void ButtonSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                // The keyboard is hidden and the submit is logged before the connection check, so
                // offline taps are logged as well.
                AppManager.getInstance().hideKeyBoard(Activity);
                LogEvent.ReportMaintenanceFormSubmit();
                LogEvent.CE_ReportMaintenanceFormSubmit();
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // The phone is sent as shown, with its brackets, space and dash, and the dates
                    // as the text the pickers wrote.
                    _reportVehicleMaintenanceModel = new ReportVehicleMaintenanceModel()
                    {
                        RepairCenterName = _control.editTextNameOfRepairCenter.Text.Trim(),
                        RepairCenterPhone = _control.editTextPhoneNumber.Text.Trim(),
                        RepairStartDate = _control.textViewStartDate.Text,
                        RepairEndDate = _control.textViewEndDate.Text,
                        RepairType = _selectedRepairType,
                        RepairDescription = _control.editTextDescription.Text.Trim()
                    };
                    // The outcome comes back through validationEvent, not as a return value; the
                    // post happens in that handler.
                    _validationReportVehicalMaintenance.VehicalMaintenanceValidation(_reportVehicleMaintenanceModel);
                }
                else
                {
                    AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        async void ValidationReportVehicalMaintenance_validationEvent(object sender, ValidationEventArgs e)
        {
            try
            {
                // Result 0 means every field passed; any other result carries the message shown to
                // the user.
                if (e.Result == 0)
                {
                    _progress.Show();
                    // The progress shown here is dismissed in the service's event handler, which
                    // reads ApiResponse, not this await.
                    await _reportVehicleMaintenanceService.PostReportVehicleMaintenance(_reportVehicleMaintenanceModel, AppConstant.SERVICE_TYPE);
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
        }

        /// <summary>
        /// A created report clears the form; either way the server's message is shown.
        /// </summary>
        void ReportVehicleMaintenanceService_ServiceEvent(object sender, ServiceEventArgs e)
        {
            // Views and dialogs are touched only inside RunOnUiThread.
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    _progress.Dismiss();
                    var response = _reportVehicleMaintenanceService.ApiResponse;
                    // Success needs all four: Result 0, a response, its DATA and
                    // IsTransactionCreated. Otherwise the form keeps its entries, so the user can
                    // correct them and send again.
                    if (e.Result == 0 && response != null && response.DATA != null && response.DATA.IsTransactionCreated)
                    {
                        LogEvent.ReportMaintenanceFormSubmitSuccess();
                        LogEvent.CE_ReportMaintenanceFormSubmitSuccess();
                        ResetForm();
                    }
                    // The message is shown in both cases, after the form has been reset on
                    // success.
                    AppAlertDialog.ShowAlert((Android.Support.V7.App.AppCompatActivity)Activity, e.Message);
                }
                catch (Exception ex)
                {
                    LogWrapper.Info(ex.Message);
                }
            });
        }

        /// <summary>
        /// Asks for the maintenance instructions of the account's regulatory state.
        /// </summary>
        async void TextViewLinkText_Click(object sender, EventArgs e)
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    // This uses RegulatoryState, while the user manual screen sends CustomerState;
                    // with no stored account, StateCode is null and the request is still sent.
                    Account account = new AccountDB().Account;
                    _progress.Show();
                    // The answer arrives through the ServiceEvent subscribed in UIReference, which
                    // also dismisses the progress.
                    await _vehicleMaintenanceDocumentServices.PostReportVehicleMaintenance(new VehicleMaintenanceDocumentModel() { StateCode = account?.RegulatoryState }, AppConstant.SERVICE_TYPE);
                }
                else
                {
                    ToastWrapper.ShowToast(Activity, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// The document is saved and opened as a lease is: PDFViewer's statics carry it to
        /// ActivityMain, whose permission callback writes and opens it for code 0. The link's text
        /// is its title and file name.
        /// </summary>
        void VehicleMaintenanceDocumentServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    _progress.Dismiss();
                    var response = _vehicleMaintenanceDocumentServices.ApiResponse;
                    // Only a non-empty Document counts as success; anything else shows the
                    // server's message.
                    if (e.Result == 0 && response != null && response.DATA != null && !string.IsNullOrEmpty(response.DATA.Document))
                    {
                        PDFViewer.base64string = response.DATA.Document;
                        PDFViewer.TitleText = _control.textViewLinkText.Text;
                        ActivityMain.PDFFileCode = (int)EnmPdfFileCode.PDFViewer;
                        ((ActivityMain)Activity).RequestPermission(Activity);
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
        /// Clearing the phone text raises its text handlers too; with no digits, nothing is
        /// formatted.
        /// </summary>
        void ResetForm()
        {
            _control.editTextNameOfRepairCenter.Text = string.Empty;
            _control.editTextPhoneNumber.Text = string.Empty;
            _control.textViewStartDate.Text = string.Empty;
            _control.textViewEndDate.Text = string.Empty;
            _control.editTextDescription.Text = string.Empty;
            // This moves back to the prompt; when the position changes, ItemSelected resets
            // _selectedRepairType to empty.
            _control.spinnerRepairType.SetSelection(0);
        }
    }
}
