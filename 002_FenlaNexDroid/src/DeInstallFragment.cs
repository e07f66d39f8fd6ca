/*
 * Runs the device-removal screen: it loads removal details through a view model, builds a panel
 * for each question the server returns, and ends in either a payment call or a removal request.
 * OnViewCreated sets the order: UIReference loads preferences, UIClickEvent wires Pay Now,
 * ClassInitilization subscribes to the view model's OpeartaionEvent, and DeInstallServicecall
 * starts the first request. Each service reply arrives through that one event and is routed by
 * ServiceNameCode to a response method that dismisses the wait indicator and updates the panels.
 * The panels share state through fields: isDocumentUploaded decides whether Pay Now may proceed,
 * bytesToUpload and fileData hold the picked file until upload, and the static FileActionType
 * carries the pending file action across a runtime permission prompt. Downloading the form,
 * uploading a document, signing a lease and picking a removal date each start from a panel's click
 * handler and return through an event.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V4.Text;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Fenlanex;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;
using System;
using System.IO;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Fragment hosted by ActivityMain; handlers cast Activity to that type, so any other host
    /// makes those casts throw.
    /// </summary>
    public class DeInstallFragment : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Starts true so Pay Now works when the server sends no upload question; AddQuestion3 sets
        /// it false, and it turns true again after a successful upload or when a saved file name is
        /// restored on returning from lease signing.
        /// </summary>
        bool isDocumentUploaded = true;
        /// <summary>
        /// Root view from OnCreateView; it stays null if inflation threw, and the FindViewById
        /// calls in UIReference depend on it.
        /// </summary>
        View _view;
        Progress _waitIndicator;
        LinearLayout linearLayoutContainer;
        Button buttonPayNow;
        TextView textViewNotEligibleMessage;
        int[] viewID = { 1, 2, 3, 4, 5, 6 };
        View _viewQuestionDownload;
        TextView textViewQuestion1;
        LinearLayout linearLayoutAnswer1;
        TextView textViewAnswer1;
        Button buttonDownload;
        View _viewQuestion2;
        TextView textViewQuestion2;
        LinearLayout linearLayoutAnswer2;
        TextView textViewAnswer2;
        View _viewQuestionUploadFile;
        TextView textViewQuestion3;
        LinearLayout linearLayoutAnswer3;
        TextView textViewEmail;
        TextView textViewFax;
        TextView textViewUploadInfo;
        TextView textViewChooseFile;
        TextView textViewFileName;
        /// <summary>
        /// Filled only by ConvertFileToBytes for files under 3 MB; DocumentUploadService refuses to
        /// send it while it is null or empty.
        /// </summary>
        byte[] bytesToUpload;
        Button buttonUpload;
        TextView textViewUploadSuccess;
        View _viewQuestionSimple4;
        TextView textViewQuestion4;
        LinearLayout linearLayoutAnswer4;
        TextView textViewAnswer4;
        View _viewQuestionLeaseSign;
        TextView textViewQuestion5;
        LinearLayout linearLayoutAnswer5;
        TextView textViewAnswer5;
        Button buttonLeaseSign;
        View _viewQuestionRemoveDate;
        TextView textViewQuestion6;
        LinearLayout linearLayoutAnswer6;
        TextView textViewRemoveDate;
        TextView textViewExpandFee;
        LinearLayout linearLayoutFee;
        TextView textViewCurrentBalanceDue;
        TextView textViewAdminClosingFee;
        TextView textViewDataProcessingFee;
        TextView textViewAuthorizedReturnShipment;
        TextView textViewEarlyCancellationFee;
        TextView textViewDeposit;
        TextView textViewPastDueEquipment;
        TextView textViewTotalAmountToRemove;

        /// <summary>
        /// Accordion state: lastOpenedView is the answer panel shown most recently, so
        /// OpenClickedView can hide it before showing another.
        /// </summary>
        LinearLayout lastOpenedView;
        LinearLayout viewToOpen;
        ActivityMain _activityMain;
        /// <summary>
        /// Static builder that each call to ShowAlertNotEligible replaces.
        /// </summary>
        private static AlertDialog.Builder alert = null;
        ViewModelDeInstall _viewModelDeInstall = null;
        FileDownloadService _fileDownload;
        UploadDocumentDB _uploadDocumentDB;
        public static int PICKFILE_RESULT_CODE = 1;
        /// <summary>
        /// Request code that OnRequestPermissionsResult matches to know the storage prompt it
        /// started has returned.
        /// </summary>
        public static int REQUEST_STORAGE = 121;
        /// <summary>
        /// Static so the action chosen before a permission prompt is still known in
        /// OnRequestPermissionsResult; CheckStoragePermission sets it only on API 23 and above.
        /// </summary>
        public static FileAction FileActionType;
        /// <summary>
        /// Set to the form's base name by CreatePDF just before the permission request is handed to
        /// ActivityMain.
        /// </summary>
        public static string FileName;



        /// <summary>
        /// Default shared preferences, assigned in UIReference; null until OnViewCreated has run
        /// that step.
        /// </summary>
        public ISharedPreferences _preferences { get; private set; }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reports the removal screen to analytics on every resume, not only on the first
            // display.
            LogEvent.SetCurrentScreen((AppCompatActivity)Activity, AnalyticsConst.ScreenName.DeviceRemoval, null);
        }

        /// <summary>
        /// Inflation errors are logged rather than thrown, so the method can return a null view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            try
            {
                _waitIndicator = new Progress(Activity);
                _view = inflater.Inflate(Resource.Layout.fragment_de_install, container, false);
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
            return _view;
        }

        #region "Life Cycle"
        /// <summary>
        /// The order matters: UIReference must set _preferences before DeInstallServicecall reads
        /// it, and ClassInitilization must attach the event handler before any call can report
        /// back.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            UIReference();
            UIClickEvent();
            ClassInitilization();
            DeInstallServicecall();
        }

        /// <summary>
        /// Creates the view model and the upload-record store and subscribes to the view model's
        /// single result event, which carries the replies for every service call made here.
        /// </summary>
        void ClassInitilization()
        {
            _activityMain = (ActivityMain)Activity;
            _uploadDocumentDB = new UploadDocumentDB();
            _viewModelDeInstall = new ViewModelDeInstall();
            _viewModelDeInstall.OpeartaionEvent += ViewModelDeInstall_OpeartaionEvent;
        }
        #endregion

        #region "Service Call"
        /// <summary>
        /// Shows the wait indicator, which the matching response or failure path dismisses. A
        /// missing DEINSTALL_SIGNLEASE preference reads as false, so IsSignLeaseNavigation is set
        /// only when an earlier step stored true.
        /// </summary>
        void DeInstallServicecall()
        {
            _waitIndicator.Show();
            if (_preferences.GetBoolean(AppConstant.DEINSTALL_SIGNLEASE, false))
            {
                _viewModelDeInstall.IsSignLeaseNavigation = true;
            }
            _viewModelDeInstall.DeInstallServiceCall();

        }
        /// <summary>
        /// Builds credentials from stored preferences, where a missing key becomes an empty string,
        /// and runs the stored password through PasswordCipher.Decrypt. The reply comes back as
        /// getCustomerDashboardInfoByUserID and goes to DashboardResponse; a thrown exception is
        /// only logged.
        /// </summary>
        void DashboardServiceCall()
        {
            try
            {
                LoginModel loginModel = new LoginModel()
                {
                    UserName = _preferences.GetString(Constants.PrefEmail, ""),
                    Password = PasswordCipher.Decrypt(_preferences.GetString(Constants.PrefPassword, "")),
                    DeviceID = _preferences.GetString(Constants.PrefDeviceID, "")
                };
                _viewModelDeInstall.CallDashboardAsync(loginModel);
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }
        /// <summary>
        /// Success goes to the per-service dispatcher. On failure the indicator is dismissed and
        /// the server message, if it is not empty, is logged to analytics and shown in a dialog
        /// that returns to the dashboard.
        /// </summary>
        private void ViewModelDeInstall_OpeartaionEvent(object sender, DashbordOpeartaionEventArgs e)
        {
            string alertMessage = string.Empty;
            try
            {
                if (e.Result == (int)OperationResult.success)
                {
                    ServiceResponseOnCode(e);
                }
                else
                {
                    _waitIndicator.Dismiss();
                    alertMessage = e.Message;
                }

                if (!string.IsNullOrEmpty(alertMessage))
                {
                    LogEvent.CE_GenericModelView(AnalyticsConst.ScreenName.DeviceRemoval, alertMessage);
                    ShowAlertNotEligible(alertMessage);
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        /// <summary>
        /// Chooses the follow-up by the service that answered. Each branch that finishes a request
        /// dismisses the wait indicator itself; the balance and universal-upload codes are matched
        /// but take no action here.
        /// </summary>
        void ServiceResponseOnCode(DashbordOpeartaionEventArgs e)
        {
            try
            {
                switch (e.ServiceNameCode)
                {
                    case ServiceName.getDeinstallDeviceDetailsByInstallID:
                        DeInstallResponse();
                        break;
                    case ServiceName.getCustomerDashboardInfoByUserID:
                        DashboardResponse();
                        break;
                    // Marks the document as uploaded, so Pay Now is no longer blocked, and stores
                    // the shown file name so AddQuestion3 can restore it when the screen is
                    // rebuilt after lease signing.
                    case ServiceName.processUploadedDeInstall:
                        _waitIndicator.Dismiss();
                        isDocumentUploaded = true;
                        textViewUploadSuccess.Visibility = ViewStates.Visible;
                        SaveUploadDatainDB(textViewFileName.Text);
                        ToastWrapper.ShowToast(Activity, "Document uploaded successfully");
                        break;
                    case ServiceName.createSertifiLeaseDocument:
                        SertifiLeaseServiceResponse();
                        break;
                    case ServiceName.updateDeInstallOrder:
                        _waitIndicator.Dismiss();
                        PaymentSuccessResponse();
                        break;
                    case ServiceName.getDeinstallAccountBalance:
                        break;
                    case ServiceName.updateDeinstallWUniversalDocUploadOrder:
                        break;
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        /// <summary>
        /// Clears the sign-lease preference before reloading, so the next DeInstallServicecall
        /// leaves IsSignLeaseNavigation unset.
        /// </summary>
        void DashboardResponse()
        {
            _preferences.Edit().PutBoolean(AppConstant.DEINSTALL_SIGNLEASE, false).Apply();
            _viewModelDeInstall.DeInstallServiceCall();
        }
        /// <summary>
        /// Navigate to HTML Page, on service response of payment
        /// </summary>
        public void PaymentSuccessResponse()
        {
            // Navigates only when the payment reply produced a URL; a null or empty URL leaves the
            // user on this screen.
            if (!string.IsNullOrEmpty(_viewModelDeInstall.PaymentUrl))
            {
                _activityMain.ReplaceToMakePayment(GetString(Resource.String.title_deinstall), _viewModelDeInstall.PaymentUrl);
            }
        }

        /// <summary>
        /// Builds the screen only when both the response and its DATA are present; otherwise the
        /// indicator is dismissed and nothing is shown.
        /// </summary>
        void DeInstallResponse()
        {
            try
            {
                _waitIndicator.Dismiss();
                if (_viewModelDeInstall.DeInstallAPIResponse != null && _viewModelDeInstall.DeInstallAPIResponse.DATA != null)
                {
                    // The eligibility message is set first, then the question panels are appended
                    // to the container in server order.
                    SetNotEligibleMessage();
                    AddViewById();
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        /// <summary>
        /// A non-empty server message means the account is not eligible, so the message is shown
        /// and Pay Now is hidden; an empty message hides the message view and shows the button.
        /// </summary>
        void SetNotEligibleMessage()
        {
            if (!string.IsNullOrEmpty(_viewModelDeInstall.DeInstallAPIResponse.ApiResponse.Message))
            {
                textViewNotEligibleMessage.Visibility = ViewStates.Visible;
                textViewNotEligibleMessage.Text = _viewModelDeInstall.DeInstallAPIResponse.ApiResponse.Message;
                buttonPayNow.Visibility = ViewStates.Gone;
            }
            else
            {
                textViewNotEligibleMessage.Visibility = ViewStates.Gone;
                buttonPayNow.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Opens the signing web view only when the reply carries a recipient URL. The static
        /// IsSigneLeaseDeinstall flag and the IsFromDeInstall preference are set first, so
        /// AddQuestion3 restores the stored file name when this screen is rebuilt.
        /// </summary>
        void SertifiLeaseServiceResponse()
        {
            try
            {
                _waitIndicator.Dismiss();
                if (_viewModelDeInstall.SertifiLeaseAPIResponse.DATA != null)
                {
                    if (!string.IsNullOrEmpty(_viewModelDeInstall.SertifiLeaseAPIResponse.DATA.RecipientURL))
                    {
                        AppConstant.IsSigneLeaseDeinstall = true;
                        _preferences.Edit().PutBoolean(Constants.IsFromDeInstall, true).Apply();
                        _activityMain.ReplaceToViewSignLeaseWebView(GetString(Resource.String.sign_lease_title), _viewModelDeInstall.SertifiLeaseAPIResponse.DATA.RecipientURL);
                    }
                }
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.Message);
            }
        }
        #endregion

        #region "Common Method(s)"
        /// <summary>
        /// Besides looking up views, this loads the preferences and resets IsFromDeInstall to false
        /// each time the view is created; ButtonPayNow_Click and the lease response set it back to
        /// true before leaving.
        /// </summary>
        void UIReference()
        {
            linearLayoutContainer = _view.FindViewById<LinearLayout>(Resource.Id.linearLayoutContainer);
            textViewNotEligibleMessage = _view.FindViewById<TextView>(Resource.Id.textViewNotEligibleMessage);
            buttonPayNow = _view.FindViewById<Button>(Resource.Id.buttonPayNow);
            _preferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
            _preferences.Edit().PutBoolean(Constants.IsFromDeInstall, false).Apply();
        }

        void UIClickEvent()
        {
            buttonPayNow.Click += ButtonPayNow_Click;
        }

        /// <summary>
        /// Blocked until a required document is uploaded; in that case it opens the upload panel
        /// through its title and shows a toast. When AddQuestion6 has relabelled the button
        /// "Request Removal", the chosen removal date is passed on instead of taking a payment.
        /// </summary>
        void ButtonPayNow_Click(object sender, EventArgs e)
        {
            if (isDocumentUploaded)
            {
                // Clears the lease flag and records that navigation starts from this screen before
                // either route leaves it.
                AppConstant.IsSigneLeaseDeinstall = false;
                _preferences.Edit().PutBoolean(Constants.IsFromDeInstall, true).Apply();
                if (buttonPayNow.Text.Contains("Request"))
                {
                    _activityMain.ReplaceToServiceCenterRemoval(textViewRemoveDate.Text);
                }
                else
                {
                    PaymentServiceCall();
                }
            }
            else
            {
                if (textViewQuestion3 != null)
                    textViewQuestion3.PerformClick();
                ToastWrapper.ShowToast(Activity, GetString(Resource.String.message_deinstall_document_upload_alert));
            }
        }

        /// <summary>
        /// The amount is YouOwe converted to a string; for example a YouOwe of 125.50M is sent as
        /// "125.50". PaymentWithDifferentCard is always true here.
        /// </summary>
        void PaymentServiceCall()
        {
            _waitIndicator.Show();
            if (_viewModelDeInstall.DeInstallAPIResponse.DATA != null && _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse != null)
            {
                PaymentModel paymentModel = new PaymentModel() { PaymentWithDifferentCard = true, Amount = Convert.ToString(_viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.YouOwe) };
                _viewModelDeInstall.PaymentServiceCall(paymentModel);
            }
        }

        /// <summary>
        /// Panels are added in the order of the server list, not by ID. IDs outside 1 to 6 are
        /// skipped, and a repeated ID adds a second panel whose views replace the field references
        /// of the first.
        /// </summary>
        void AddViewById()
        {
            foreach (var DeInstallQuestionAnswerDetail in _viewModelDeInstall.DeInstallAPIResponse.DATA.DeInstallQuestionAnswerResponseList.DeInstallQuestionAnswerDetails)
            {
                switch (DeInstallQuestionAnswerDetail.DeInstallQuestionID)
                {
                    case 1:
                        AddQuestion1(DeInstallQuestionAnswerDetail);
                        break;
                    case 2:
                        AddQuestion2(DeInstallQuestionAnswerDetail);
                        break;
                    case 3:
                        AddQuestion3(DeInstallQuestionAnswerDetail);
                        break;
                    case 4:
                        AddQuestion4(DeInstallQuestionAnswerDetail);
                        break;
                    case 5:
                        AddQuestion5(DeInstallQuestionAnswerDetail);
                        break;
                    case 6:
                        AddQuestion6(DeInstallQuestionAnswerDetail);
                        break;
                }
            }
        }
        #endregion

        #region "AddQuestion1"

        /// <summary>
        /// Each panel is inflated with attachToRoot false and added explicitly at the end. The
        /// answer is rendered as compact HTML, and the download button is hidden when the response
        /// has no form value.
        /// </summary>
        void AddQuestion1(DeInstallQuestionAnswerDetail deInstallQuestionAnswerDetail)
        {
            _viewQuestionDownload = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.view_deinstall_question_1, linearLayoutContainer, false);
            textViewQuestion1 = _viewQuestionDownload.FindViewById<TextView>(Resource.Id.textViewQuestion1);
            linearLayoutAnswer1 = _viewQuestionDownload.FindViewById<LinearLayout>(Resource.Id.linearLayoutAnswer1);
            textViewAnswer1 = _viewQuestionDownload.FindViewById<TextView>(Resource.Id.textViewAnswer1);
            buttonDownload = _viewQuestionDownload.FindViewById<Button>(Resource.Id.buttonDownload);
            textViewQuestion1.Text = deInstallQuestionAnswerDetail.DeInstallQuestionDescription;
            textViewAnswer1.TextFormatted = HtmlCompat.FromHtml(deInstallQuestionAnswerDetail.DeInstallAnswerDescription, HtmlCompat.FromHtmlModeCompact);
            if (string.IsNullOrEmpty(_viewModelDeInstall.DeInstallAPIResponse.DATA.GAForm))
            {
                buttonDownload.Visibility = ViewStates.Gone;
            }
            ListenerForQuestion1();
            linearLayoutContainer.AddView(_viewQuestionDownload);
        }

        void ListenerForQuestion1()
        {
            textViewQuestion1.Click += TextViewQuestion1_Click;
            buttonDownload.Click += ButtonDownload_Click;
        }

        void ButtonDownload_Click(object sender, EventArgs e)
        {
            DownloadDeInstallDocument();
        }

        /// <summary>
        /// Checks the form value again, because the button can be clicked at any time. The wait
        /// indicator shown here is dismissed in Download_OpeartaionEvent.
        /// </summary>
        void DownloadDeInstallDocument()
        {
            AppManager.getInstance().hideKeyBoard(Activity);
            if (_viewModelDeInstall.DeInstallAPIResponse != null && _viewModelDeInstall.DeInstallAPIResponse.DATA != null && !string.IsNullOrEmpty(_viewModelDeInstall.DeInstallAPIResponse.DATA.GAForm))
            {
                _waitIndicator.Show();
                FiledownloadfromUrl(_viewModelDeInstall.DeInstallAPIResponse.DATA.GAForm);
            }
        }


        /// <summary>
        /// A new download service is created and subscribed on every click, so a reply is handled
        /// by the handler attached to that instance.
        /// </summary>
        void FiledownloadfromUrl(string Data)
        {
            _fileDownload = new FileDownloadService();
            _fileDownload.OpeartaionEvent += Download_OpeartaionEvent;
            if (!string.IsNullOrEmpty(Data))
            {
                _fileDownload.CreateAndSavePdf(Data);
            }
        }
        /// <summary>
        /// The indicator is dismissed on every outcome, but the bytes are used only on success and
        /// only when at least one byte arrived; failures end silently.
        /// </summary>
        void Download_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            _waitIndicator.Dismiss();
            if (e.Result == (int)OperationResult.success)
            {
                if (_fileDownload.PdfBytes.Length > 0)
                    CreatePDF(_fileDownload.PdfBytes);
            }
        }
        /// <summary>
        /// The downloaded bytes as Base64 text, set only on API 23 and above; for example 3 bytes
        /// become 4 characters.
        /// </summary>
        public static string base64string { get; set; }
        /// <summary>
        /// Marks the pending PDF as the removal form. On API 23 and above the bytes are kept as
        /// Base64 and ActivityMain asks for permission; on older versions the file is written at
        /// once.
        /// </summary>
        void CreatePDF(byte[] base64BinaryStr)
        {
            ActivityMain.PDFFileCode = (int)EnmPdfFileCode.DeInstall;
            if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
            {
                FileName = "GAForm";
                base64string = System.Convert.ToBase64String(base64BinaryStr);
                _activityMain.RequestPermission(Activity);
            }
            else
            {
                ConverBase64ToPdf(_fileDownload.PdfBytes);
            }


        }

        /// <summary>
        /// Writes the bytes as they are to GAForm.pdf at the FileHelper path. A Java
        /// FileOutputStream opened this way replaces an existing file of that name. The toast
        /// appears only when writing succeeds; errors are logged.
        /// </summary>
        public void ConverBase64ToPdf(byte[] base64BinaryStr)
        {
            try
            {

                string fileName = "GAForm";
                var file = FileHelper.GetPdfPath($"{fileName}.pdf");
                using (var fileStream = new Java.IO.FileOutputStream(file))
                {
                    fileStream.Write(base64BinaryStr);
                    fileStream.Flush();
                    fileStream.Close();
                }
                ToastWrapper.ShowToast(base.Activity, GetString(Resource.String.message_saved_pdf));
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// Each question title opens its own answer panel through the shared accordion logic.
        /// </summary>
        void TextViewQuestion1_Click(object sender, EventArgs e)
        {
            OpenClickedView(linearLayoutAnswer1);
        }
        #endregion

        #region "AddQuestion2"
        /// <summary>
        /// Unlike questions 1 and 4, this answer is shown as plain text, so any HTML tags appear as
        /// typed.
        /// </summary>
        void AddQuestion2(DeInstallQuestionAnswerDetail deInstallQuestionAnswerDetail)
        {
            _viewQuestion2 = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.view_deinstall_question_2, linearLayoutContainer, false);
            textViewQuestion2 = _viewQuestion2.FindViewById<TextView>(Resource.Id.textViewQuestion2);
            linearLayoutAnswer2 = _viewQuestion2.FindViewById<LinearLayout>(Resource.Id.linearLayoutAnswer2);
            textViewAnswer2 = _viewQuestion2.FindViewById<TextView>(Resource.Id.textViewAnswer2);
            textViewQuestion2.Text = deInstallQuestionAnswerDetail.DeInstallQuestionDescription;
            textViewAnswer2.Text = deInstallQuestionAnswerDetail.DeInstallAnswerDescription;
            ListenerForQuestion2();
            linearLayoutContainer.AddView(_viewQuestion2);
        }

        void ListenerForQuestion2()
        {
            textViewQuestion2.Click += TextViewQuestion2_Click;
        }

        void TextViewQuestion2_Click(object sender, EventArgs e)
        {
            OpenClickedView(linearLayoutAnswer2);
        }
        #endregion

        #region "AddQuestion3"
        /// <summary>
        /// Setting isDocumentUploaded to false first means that when this panel exists, Pay Now is
        /// blocked until an upload succeeds or a saved upload is restored.
        /// </summary>
        void AddQuestion3(DeInstallQuestionAnswerDetail deInstallQuestionAnswerDetail)
        {
            isDocumentUploaded = false;
            _viewQuestionUploadFile = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.view_deinstall_question_3, linearLayoutContainer, false);
            textViewQuestion3 = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewQuestion3);
            linearLayoutAnswer3 = _viewQuestionUploadFile.FindViewById<LinearLayout>(Resource.Id.linearLayoutAnswer3);
            textViewChooseFile = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewChooseFile);
            textViewEmail = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewEmail);
            textViewFax = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewFax);
            textViewUploadInfo = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewUploadInfo);
            textViewFileName = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewFileName);
            textViewUploadSuccess = _viewQuestionUploadFile.FindViewById<TextView>(Resource.Id.textViewUploadSuccess);
            buttonUpload = _viewQuestionUploadFile.FindViewById<Button>(Resource.Id.buttonUpload);
            textViewQuestion3.Text = deInstallQuestionAnswerDetail.DeInstallQuestionDescription;
            if (!string.IsNullOrEmpty(deInstallQuestionAnswerDetail.DeInstallAnswerDescription))
            {
                try
                {
                    // The answer is expected as three parts separated by "</br>": "a</br>b</br>c"
                    // fills email with a, fax with b and info with c. With fewer parts, indexing
                    // throws after the earlier fields are set, and the exception is logged.
                    string[] splitAnswer = deInstallQuestionAnswerDetail.DeInstallAnswerDescription.Split(new string[] { "</br>" }, StringSplitOptions.None);
                    textViewEmail.Text = splitAnswer[0];
                    textViewFax.Text = splitAnswer[1];
                    textViewUploadInfo.Text = splitAnswer[2];
                }
                catch (Exception exception)
                {
                    LogWrapper.Info(exception.StackTrace.ToString());
                }
            }

            // On return from lease signing, a file name saved after an earlier upload counts as
            // uploaded, so Pay Now is not blocked again.
            if (AppConstant.IsSigneLeaseDeinstall)
            {
                if (_uploadDocumentDB.uploadDocumentsModels != null && !string.IsNullOrEmpty(_uploadDocumentDB.uploadDocumentsModels.FileName))
                {
                    isDocumentUploaded = true;
                    textViewFileName.Visibility = ViewStates.Visible;
                    textViewFileName.Text = _uploadDocumentDB.uploadDocumentsModels.FileName;
                }
            }

            ListenerForQuestion3();
            linearLayoutContainer.AddView(_viewQuestionUploadFile);
        }

        void ListenerForQuestion3()
        {
            textViewQuestion3.Click += TextViewQuestion3_Click;
            textViewChooseFile.Click += TextViewChooseFile_Click;
            buttonUpload.Click += ButtonUpload_Click;
        }

        /// <summary>
        /// A second upload is refused once isDocumentUploaded is true; picking a new file resets
        /// that flag in ConvertFileToBytes.
        /// </summary>
        void ButtonUpload_Click(object sender, EventArgs e)
        {
            if (isDocumentUploaded)
            {
                ToastWrapper.ShowToast(Activity, "File alredy uploaded.");
            }
            else
            {
                DocumentUploadService();
            }

        }

        void TextViewChooseFile_Click(object sender, EventArgs e)
        {
            OpenFilePickerAsync();
        }

        FileData fileData;
        /// <summary>
        /// Fire-and-forget async handler; every exception after the await is caught and logged so
        /// none escapes the event. A null result means the picker was cancelled.
        /// </summary>
        async void OpenFilePickerAsync()
        {
            try
            {
                fileData = await CrossFilePicker.Current.PickFile(new string[] {
                    ".png", ".jpeg", ".jpg", ".pdf", ".doc", ".docx", ".xlsx", ".txt"
                });
                if (fileData == null)
                    return; // user canceled file picking
                // The name is lower-cased so an extension such as ".PDF" matches; for example
                // "Report.PDF" becomes "report.pdf" with the extension ".pdf" and passes.
                string fileType = fileData.FileName.ToLower();
                if (fileType != null)
                {
                    if (!string.IsNullOrEmpty(fileType) && Path.GetExtension(fileType).Contains(".png")
                        || Path.GetExtension(fileType).Contains(".jpeg")
                        || Path.GetExtension(fileType).Contains(".jpg")
                        || Path.GetExtension(fileType).Contains(".pdf")
                        || Path.GetExtension(fileType).Contains(".doc")
                        || Path.GetExtension(fileType).Contains(".docx")
                        || Path.GetExtension(fileType).Contains(".xlsx")
                        || Path.GetExtension(fileType).Contains(".txt"))
                    {
                        // Reading the bytes waits for storage permission; CheckStoragePermission
                        // resumes the upload through FileActionType.
                        CheckStoragePermission(FileAction.Upload);
                    }
                    else
                    {
                        ToastWrapper.ShowToast(Activity, "Only Image or Doc file type is allowed.");
                    }
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        /// <summary>
        /// Treated as granted when the first result, read storage (the one checked before the
        /// request), is granted. The stored FileActionType then decides what resumes.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Only the storage request code is handled here; any other code goes to the base
            // Fragment.
            if (requestCode == REQUEST_STORAGE)
            {
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    Snackbar.Make(_view, "Storage permission is granted.", Snackbar.LengthShort).Show();
                    CheckPermissionType(FileActionType);
                }
                else
                {
                    Snackbar.Make(_view, "Storage permission is not granted.", Snackbar.LengthShort).Show();
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        /// <summary>
        /// Resumes the action that was waiting for permission: Upload reads the picked file from
        /// fileData, and Download writes the bytes held by the last download service.
        /// </summary>
        void CheckPermissionType(FileAction fileAction)
        {
            try
            {
                if (fileAction == FileAction.Upload)
                {
                    ConvertFileToBytes();
                }
                else if (FileAction.Download == fileAction)
                {
                    ConverBase64ToPdf(_fileDownload.PdfBytes);
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }
        /// <summary>
        /// Upload is 0 and Download is 1; the value is stored in FileActionType while a permission
        /// prompt is open.
        /// </summary>
        public enum FileAction
        {
            Upload = 0,
            Download
        }
        /// <summary>
        /// Runtime permissions apply from API 23. The action is stored before any prompt so the
        /// callback can resume it. If permission is already granted the action runs at once; if a
        /// rationale is due, an indefinite snackbar asks for read and write on OK; otherwise only
        /// read is requested. Older versions proceed directly.
        /// </summary>
        void CheckStoragePermission(FileAction fileAction)
        {
            try
            {
                if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                {
                    FileActionType = fileAction;
                    if (ContextCompat.CheckSelfPermission(Activity, Android.Manifest.Permission.ReadExternalStorage) == Permission.Granted)
                    {
                        CheckPermissionType(fileAction);
                    }
                    else if (ActivityCompat.ShouldShowRequestPermissionRationale(Activity, Android.Manifest.Permission.ReadExternalStorage))
                    {
                        var requiredPermissions = new String[] { Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage };
                        Snackbar.Make(_view, "Storage permission is required to upload the document.", Snackbar.LengthIndefinite)
                                .SetAction("Ok", obj =>
                                {
                                    RequestPermissions(requiredPermissions, REQUEST_STORAGE);
                                }).Show();
                    }
                    else
                    {
                        // Finally request the permission directly since rationale is not needed.
                        RequestPermissions(new[] { Android.Manifest.Permission.ReadExternalStorage }, REQUEST_STORAGE);
                    }
                }
                else
                {
                    CheckPermissionType(fileAction);
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        /// <summary>
        /// Accepts files below 3 MB, measured as bytes / 1024 / 1024. For example, 2,621,440 bytes
        /// is 2.5 and is accepted, while 3,145,728 bytes is exactly 3.0 and is rejected. A newly
        /// accepted file resets isDocumentUploaded, so it must be uploaded before Pay Now proceeds.
        /// </summary>
        void ConvertFileToBytes()
        {
            try
            {
                long fileInBytes = fileData.DataArray.Length;
                float fileSizeInMB = (fileInBytes / 1024f) / 1024f;
                if (fileSizeInMB < 3)
                {
                    isDocumentUploaded = false;
                    textViewFileName.Text = Path.GetFileName(fileData.FileName);
                    textViewFileName.Visibility = ViewStates.Visible;
                    bytesToUpload = fileData.DataArray;
                    LogWrapper.Info(bytesToUpload.Length.ToString());
                }
                else
                {
                    ToastWrapper.ShowToast(Activity, GetString(Resource.String.message_upload_document_size));
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        /// <summary>
        /// Only the file name is stored; AddQuestion3 reads it back to restore the uploaded state.
        /// </summary>
        void SaveUploadDatainDB(string fileName)
        {
            UploadDocumentsModel uploadDocuments = new UploadDocumentsModel()
            {
                FileName = fileName
            };
            _uploadDocumentDB.SaveUploadData(uploadDocuments);
        }

        /// <summary>
        /// The name and type come from the picked file's path; for example "/x/Lease.pdf" gives
        /// "Lease.pdf" and ".pdf". The wait indicator is dismissed by the processUploadedDeInstall
        /// branch or by the failure path of the result event.
        /// </summary>
        void DocumentUploadService()
        {
            try
            {
                if (bytesToUpload != null && bytesToUpload.Length != 0)
                {
                    UploadDocumentsModel uploadDocument = new UploadDocumentsModel()
                    {
                        File = bytesToUpload,
                        FileName = Path.GetFileName(fileData.FileName),
                        Type = Path.GetExtension(fileData.FileName)
                    };
                    _waitIndicator.Show();
                    _viewModelDeInstall.UploadDocumentServiceCall(uploadDocument);
                }
                else
                {
                    ToastWrapper.ShowToast(Activity, GetString(Resource.String.message_upload_document));
                }
            }
            catch (Exception exception)
            {
                LogWrapper.Info(exception.Message);
            }
        }

        void TextViewQuestion3_Click(object sender, EventArgs e)
        {
            OpenClickedView(linearLayoutAnswer3);
        }
        #endregion

        #region "AddQuestion4"
        /// <summary>
        /// Answer rendered from compact HTML, as in question 1.
        /// </summary>
        void AddQuestion4(DeInstallQuestionAnswerDetail deInstallQuestionAnswerDetail)
        {
            _viewQuestionSimple4 = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.view_deinstall_question_4, linearLayoutContainer, false);
            textViewQuestion4 = _viewQuestionSimple4.FindViewById<TextView>(Resource.Id.textViewQuestion4);
            linearLayoutAnswer4 = _viewQuestionSimple4.FindViewById<LinearLayout>(Resource.Id.linearLayoutAnswer4);
            textViewAnswer4 = _viewQuestionSimple4.FindViewById<TextView>(Resource.Id.textViewAnswer4);
            textViewQuestion4.Text = deInstallQuestionAnswerDetail.DeInstallQuestionDescription;
            textViewAnswer4.TextFormatted = HtmlCompat.FromHtml(deInstallQuestionAnswerDetail.DeInstallAnswerDescription, HtmlCompat.FromHtmlModeCompact);
            ListenerForQuestion4();
            linearLayoutContainer.AddView(_viewQuestionSimple4);
        }

        void ListenerForQuestion4()
        {
            textViewQuestion4.Click += TextViewQuestion4_Click;
        }

        void TextViewQuestion4_Click(object sender, EventArgs e)
        {
            OpenClickedView(linearLayoutAnswer4);
        }
        #endregion

        #region "AddQuestion5"
        /// <summary>
        /// Only the question text comes from the server here; the sign button starts the
        /// lease-document call, whose reply is handled by the lease response method.
        /// </summary>
        void AddQuestion5(DeInstallQuestionAnswerDetail deInstallQuestionAnswerDetail)
        {
            _viewQuestionLeaseSign = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.view_deinstall_question_5, linearLayoutContainer, false);
            textViewQuestion5 = _viewQuestionLeaseSign.FindViewById<TextView>(Resource.Id.textViewQuestion5);
            linearLayoutAnswer5 = _viewQuestionLeaseSign.FindViewById<LinearLayout>(Resource.Id.linearLayoutAnswer5);
            textViewAnswer5 = _viewQuestionLeaseSign.FindViewById<TextView>(Resource.Id.textViewAnswer5);
            buttonLeaseSign = _viewQuestionLeaseSign.FindViewById<Button>(Resource.Id.buttonLeaseSign);
            textViewQuestion5.Text = deInstallQuestionAnswerDetail.DeInstallQuestionDescription;
            ListenerForQuestion5();
            linearLayoutContainer.AddView(_viewQuestionLeaseSign);
        }

        void ListenerForQuestion5()
        {
            textViewQuestion5.Click += TextViewQuestion5_Click;
            buttonLeaseSign.Click += ButtonLeaseSign_Click;
        }

        void ButtonLeaseSign_Click(object sender, EventArgs e)
        {
            _waitIndicator.Show();
            _viewModelDeInstall.SertifiLeaseServiceCall();
        }

        void TextViewQuestion5_Click(object sender, EventArgs e)
        {
            OpenClickedView(linearLayoutAnswer5);
        }
        #endregion

        #region "AddQuestion6"
        /// <summary>
        /// The removal date defaults to tomorrow. Every amount at or below zero shows "$0", and
        /// larger ones are "$" plus the value's default text: 45.5M shows "$45.5", and -10M shows
        /// "$0". A null balance response throws here, and DeInstallResponse logs it, so no later
        /// panels are built.
        /// </summary>
        void AddQuestion6(DeInstallQuestionAnswerDetail deInstallQuestionAnswerDetail)
        {
            _viewQuestionRemoveDate = Android.Views.LayoutInflater.From(Activity).Inflate(Resource.Layout.view_deinstall_question_6, linearLayoutContainer, false);
            textViewQuestion6 = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewQuestion6);
            linearLayoutAnswer6 = _viewQuestionRemoveDate.FindViewById<LinearLayout>(Resource.Id.linearLayoutAnswer6);
            textViewRemoveDate = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewRemoveDate);
            textViewRemoveDate.Text = DateTime.Now.AddDays(1).ToString(AppConstant.DATEFORMAT_MMDDYYYY);
            textViewExpandFee = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewExpandFee);
            linearLayoutFee = _viewQuestionRemoveDate.FindViewById<LinearLayout>(Resource.Id.linearLayoutFee);
            textViewCurrentBalanceDue = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewCurrentBalanceDue);
            textViewAdminClosingFee = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewAdminClosingFee);
            textViewDataProcessingFee = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewDataProcessingFee);
            textViewAuthorizedReturnShipment = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewAuthorizedReturnShipment);
            textViewEarlyCancellationFee = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewEarlyCancellationFee);
            textViewDeposit = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewDeposit);
            textViewPastDueEquipment = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewPastDueEquipment);
            textViewTotalAmountToRemove = _viewQuestionRemoveDate.FindViewById<TextView>(Resource.Id.textViewTotalAmountToRemove);
            textViewQuestion6.Text = deInstallQuestionAnswerDetail.DeInstallQuestionDescription;
            var currentBalanceDue = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.CurrentBalanceDue;
            textViewCurrentBalanceDue.Text = currentBalanceDue <= 0.0 ? "$0" : "$" + currentBalanceDue;

            var adminClosingFee = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.AdminClosingFee;
            textViewAdminClosingFee.Text = adminClosingFee <= 0.0M ? "$0" : "$" + adminClosingFee;

            var dataProcessingFee = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.DPFFee;
            textViewDataProcessingFee.Text = dataProcessingFee <= 0.0M ? "$0" : "$" + dataProcessingFee;

            var authorizedReturnShipmentFee = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.ARSFee;
            textViewAuthorizedReturnShipment.Text = authorizedReturnShipmentFee <= 0.0M ? "$0" : "$" + authorizedReturnShipmentFee;

            var earlyCancellationFee = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.ETFFee;
            textViewEarlyCancellationFee.Text = earlyCancellationFee <= 0.0M ? "$0" : "$" + earlyCancellationFee;

            var depositCredit = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.DepositCredit;
            textViewDeposit.Text = depositCredit <= 0.0M ? "$0" : "$" + depositCredit;

            var pastDueEquipment = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.PastDueEquipment;
            textViewPastDueEquipment.Text = pastDueEquipment <= 0.0M ? "$0" : "$" + pastDueEquipment;


            var youOwe = _viewModelDeInstall.DeInstallAPIResponse.DATA.GetAccountBalanceResponse.YouOwe;
            textViewTotalAmountToRemove.Text = youOwe <= 0.0M ? "$0" : "$" + youOwe;

            // A balance owed of zero or less relabels Pay Now; ButtonPayNow_Click looks for
            // "Request" in the label to choose the removal request over a payment.
            if (youOwe <= 0.0M)
            {
                buttonPayNow.Text = "Request Removal";
            }

            ListenerForQuestion6();
            linearLayoutContainer.AddView(_viewQuestionRemoveDate);
        }

        void ListenerForQuestion6()
        {
            textViewQuestion6.Click += TextViewQuestion6_Click;
            textViewExpandFee.Click += TextViewExpandFee_Click;
            textViewRemoveDate.Click += TextViewRemoveDate_Click;
        }

        /// <summary>
        /// The picker starts on the date already shown, parsed with DateUtil, or on tomorrow when
        /// the text is empty. The callback writes the chosen date back in the same format that
        /// ButtonPayNow_Click later passes on.
        /// </summary>
        void TextViewRemoveDate_Click(object sender, EventArgs e)
        {
            try
            {
                DateTime selectedDate = DateTime.MinValue;
                if (!string.IsNullOrEmpty(textViewRemoveDate.Text))
                {
                    selectedDate = DateUtil.GetDateFormatInDateTime(textViewRemoveDate.Text);
                }
                else
                {
                    selectedDate = DateTime.Now.AddDays(1);
                }
                DateRemovalDatePickerFragment frag = DateRemovalDatePickerFragment.NewInstance(delegate (DateTime time)
                {
                    textViewRemoveDate.Text = time.ToString(AppConstant.DATEFORMAT_MMDDYYYY);
                }, selectedDate);
                frag.Show(ChildFragmentManager, EndDatePickerFragment.TAG);
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.StackTrace);
            }
        }

        /// <summary>
        /// Toggles the fee breakdown; Selected follows the expanded state so the label's selector
        /// styling can reflect it.
        /// </summary>
        void TextViewExpandFee_Click(object sender, EventArgs e)
        {
            if (linearLayoutFee.Visibility == ViewStates.Gone)
            {
                textViewExpandFee.Selected = true;
                linearLayoutFee.Visibility = ViewStates.Visible;
            }
            else
            {
                textViewExpandFee.Selected = false;
                linearLayoutFee.Visibility = ViewStates.Gone;
            }

        }

        void TextViewQuestion6_Click(object sender, EventArgs e)
        {
            OpenClickedView(linearLayoutAnswer6);
        }

        /// <summary>
        /// Hides only the panel recorded as last opened; other panels are left as they are.
        /// </summary>
        void ViewToCloseLastOpened()
        {
            if (lastOpenedView != null)
            {
                lastOpenedView.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The last panel is hidden first, so clicking the open panel's own title hides it and then
        /// shows it again, while clicking another title moves the single open panel to that
        /// question.
        /// </summary>
        void OpenClickedView(LinearLayout sender)
        {
            ViewToCloseLastOpened();
            viewToOpen = sender;
            if (viewToOpen.Visibility == ViewStates.Gone) //Toggle open and close
            {
                viewToOpen.Visibility = ViewStates.Visible;
                lastOpenedView = viewToOpen;
            }
        }
        #endregion

        #region "Alert Message"
        /// <summary>
        /// Built as non-cancelable, so the only way out is OK, which replaces this screen with the
        /// dashboard. It is skipped if the activity is finishing, and it is shown on the UI thread
        /// because service replies may arrive from another thread.
        /// </summary>
        void ShowAlertNotEligible(string message)
        {
            try
            {
                alert = new AlertDialog.Builder(Activity);
                alert.SetCancelable(false);
                alert.SetTitle("Fenlanex");
                alert.SetMessage(message);

                alert.SetPositiveButton("Ok", (senderAlert, args) =>
                {
                    ((ActivityMain)Activity).ReplaceToDashboard();
                });
                if (!Activity.IsFinishing)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        alert.Show();
                    });
                }
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.StackTrace);
            }
        }
        #endregion
    }
}
