using System;
using Android.OS;
using Android.Views;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Fetches the user manual of the customer's state (/UserManual) and has ActivityMain save it
    /// as "&lt;state name&gt;_UserManual.pdf" in Downloads and open it; a manual saved before is
    /// opened again instead. The statics carry the manual to ActivityMain, which writes the file
    /// only after the storage permission comes back.
    /// </summary>
    public class FragmentUserManual : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        Progress _progress;
        UserManualServices _userManualServices;

        /// <summary>
        /// The PDF bytes of the last manual fetched.
        /// </summary>
        public static byte[] base64stringUserManual { get; set; }

        /// <summary>
        /// True when the manual is already in Downloads at PdfPath.
        /// </summary>
        public static bool IsFileExist { get; set; }

        public static string PdfPath { get; set; }

        /// <summary>
        /// The state name the server gave with the manual; part of the file name.
        /// </summary>
        public static string StateName { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_user_manual, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _progress = new Progress(Activity);
            UserManualServiceCall();
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, AnalyticsConst.ScreenName.UserManual, null);
        }

        /// <summary>
        /// Asks for the manual of the account's state.
        /// </summary>
        async void UserManualServiceCall()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    Account account = new AccountDB().Account;
                    _progress.Show();
                    _userManualServices = new UserManualServices();
                    _userManualServices.ServiceEvent += UserManualServices_ServiceEvent;
                    await _userManualServices.PostUserManual(new UserManualModel() { StateCode = account?.CustomerState }, AppConstant.SERVICE_TYPE);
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

        //Event
        void UserManualServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                try
                {
                    _progress.Dismiss();
                    var response = _userManualServices.ApiResponse;
                    if (e.Result == 0 && response != null && response.DATA != null && !string.IsNullOrEmpty(response.DATA.UserManual))
                    {
                        StateName = response.DATA.Name;
                        string downloads = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
                        PdfPath = System.IO.Path.Combine(downloads, StateName + "_UserManual.pdf");
                        IsFileExist = System.IO.File.Exists(PdfPath);
                        base64stringUserManual = Convert.FromBase64String(response.DATA.UserManual);
                        // The activity's permission callback writes or reopens the file for code 1.
                        ActivityMain.PDFFileCode = (int)EnmPdfFileCode.FragmentUserManual;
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
    }
}
