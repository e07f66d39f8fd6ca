using System;
using Android.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Fetches a lease document and hands it to ActivityMain to be written as a PDF and shown. The
    /// document and its title are kept in the statics because, on API 23 and above, the activity
    /// writes the file only after the storage permission comes back.
    /// </summary>
    public class PDFViewer
    {
        //fields
        readonly ActivityMain _activityMain;
        readonly Progress _progress;
        ViewLeaseServices _viewLeaseServices;
        Activity _activity;
        string _successMessage;

        /// <summary>
        /// The base64 PDF of the last lease fetched.
        /// </summary>
        public static string base64string { get; set; }

        /// <summary>
        /// The lease description, used as the PDF's file name and screen title.
        /// </summary>
        public static string TitleText { get; set; }

        public PDFViewer(ActivityMain activityMain)
        {
            _activityMain = activityMain;
            _progress = new Progress(activityMain);
        }

        /// <summary>
        /// Asks the server for the lease document. On success successMsg is shown as a toast and the
        /// PDF opens; on failure the server's message is shown.
        /// </summary>
        public async void ViewSignDocumentServiceCall(CustomerLease customerLease, Activity activity, string successMsg)
        {
            try
            {
                _activity = activity;
                _successMessage = successMsg;
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    TitleText = customerLease.LeaseDescription;
                    _progress.Show();
                    _viewLeaseServices = new ViewLeaseServices();
                    _viewLeaseServices.ServiceEvent += ViewLeaseServices_ServiceEvent;
                    await _viewLeaseServices.PostLeaseDocument(customerLease, AppConstant.SERVICE_TYPE);
                }
                else
                {
                    ToastWrapper.ShowToast(activity, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        //Event
        void ViewLeaseServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            _activity.RunOnUiThread(() =>
            {
                try
                {
                    _progress.Dismiss();
                    var response = _viewLeaseServices.ApiResponse;
                    if (e.Result == 0 && response != null && response.DATA != null && !string.IsNullOrEmpty(response.DATA.LeaseDocument))
                    {
                        base64string = response.DATA.LeaseDocument;
                        ToastWrapper.ShowToast(_activity, _successMessage);
                        // The activity's permission callback writes the PDF for code 0; older
                        // versions need no runtime permission and write it at once.
                        ActivityMain.PDFFileCode = (int)EnmPdfFileCode.PDFViewer;
                        if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                        {
                            _activityMain.RequestPermission(_activity);
                        }
                        else
                        {
                            _activityMain.ConverBase64ToPdf(base64string, TitleText, true);
                        }
                    }
                    else
                    {
                        ToastWrapper.ShowToast(_activity, e.Message);
                    }
                }
                catch (Exception ex)
                {
                    LogWrapper.Info(ex.Message);
                }
            });
        }
    }
}
