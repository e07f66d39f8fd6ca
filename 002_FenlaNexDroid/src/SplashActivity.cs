using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The launcher. It asks the server whether this app version may still be used: an update the
    /// server marks as forced blocks the app with "Update Required" and a link to the store; an
    /// update that is only available is offered with "Update Available"; an offline device or a
    /// failed call shows the message and asks again. Otherwise it goes on to LoginActivity with
    /// the intent's extras (a tapped notification's NotificationTemplateId and NotificationId).
    /// NoHistory keeps it off the back stack.
    /// </summary>
    [Activity(Label = "Fenlanex", MainLauncher = true, NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : AppCompatActivity
    {
        //fields
        AppVersionViewModel _appVersionViewModel;
        Android.Support.V7.App.AlertDialog.Builder _alertDialog;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AppVersionServiceCall();
        }

        /// <summary>
        /// Sends the platform and the installed version name to /AppVersion.
        /// </summary>
        void AppVersionServiceCall()
        {
            try
            {
                _appVersionViewModel = new AppVersionViewModel();
                _appVersionViewModel.OpeartaionEvent += AppVersionViewModel_OpeartaionEvent;
                AppVersionModel appVersionModel = new AppVersionModel()
                {
                    Platform = AppConstant._android,
                    AppVersion = PackageManager.GetPackageInfo(PackageName, 0).VersionName
                };
                _appVersionViewModel.AppVersionServiceCall(appVersionModel);
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
                GotoLogin();
            }
        }

        //Event
        void AppVersionViewModel_OpeartaionEvent(object sender, OperationEventArgs e)
        {
            RunOnUiThread(() =>
            {
                var response = _appVersionViewModel.AppVersionAPIResponse;
                if (e.Result != 0)
                {
                    ShowRetryAlert(e.Message);
                }
                else if (response != null && response.DATA != null && (response.DATA.IsForceUpdate || response.DATA.IsUpdateAvailable))
                {
                    ShowUpdateAlert(response.DATA.IsForceUpdate, response.DATA.AppLink);
                }
                else
                {
                    GotoLogin();
                }
            });
        }

        /// <summary>
        /// A non-cancelable alert; its "Update" button opens the store page and closes the app's
        /// screen, so a forced update leaves the old version unusable. An update that is not forced
        /// also gets a "Later" button that goes on to LoginActivity.
        /// </summary>
        void ShowUpdateAlert(bool isForceUpdate, string appLink)
        {
            _alertDialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            _alertDialog.SetMessage(isForceUpdate ? AppConstant.UPDATE_REQUIRED : AppConstant.UPDATE_AVAILABLE);
            _alertDialog.SetCancelable(false);
            _alertDialog.SetPositiveButton("Update", (senderAlert, args) =>
            {
                try
                {
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(appLink)));
                }
                catch (Exception ex)
                {
                    LogWrapper.Info(ex.Message);
                }
                Finish();
            });
            if (!isForceUpdate)
            {
                _alertDialog.SetNegativeButton("Later", (senderAlert, args) =>
                {
                    GotoLogin();
                });
            }
            _alertDialog.Show();
        }

        /// <summary>
        /// A non-cancelable alert with the view model's message (offline, a failed call); its
        /// button asks /AppVersion again.
        /// </summary>
        void ShowRetryAlert(string message)
        {
            _alertDialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            _alertDialog.SetMessage(message);
            _alertDialog.SetCancelable(false);
            _alertDialog.SetPositiveButton("Retry", (senderAlert, args) =>
            {
                AppVersionServiceCall();
            });
            _alertDialog.Show();
        }

        /// <summary>
        /// LoginActivity routes a signed-in user on to the main screen and forwards the
        /// notification extras, so they are passed on unchanged.
        /// </summary>
        void GotoLogin()
        {
            Intent intent = new Intent(this, typeof(LoginActivity));
            if (Intent != null && Intent.Extras != null)
            {
                intent.PutExtras(Intent.Extras);
            }
            StartActivity(intent);
            Finish();
        }
    }
}
