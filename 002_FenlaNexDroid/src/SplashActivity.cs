using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.App;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The launcher. It asks the server whether this app version may still be used: an update the
    /// server marks as forced blocks the app with "Update Required" and a link to the store;
    /// anything else, an offline device or a failed call included, goes on to LoginActivity with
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
                if (e.Result == 0 && response != null && response.DATA != null && response.DATA.IsForceUpdate)
                {
                    ShowUpdateRequiredAlert(response.DATA.AppLink);
                }
                else
                {
                    GotoLogin();
                }
            });
        }

        /// <summary>
        /// A non-cancelable alert; its button opens the store page and closes the app's screen, so
        /// the old version cannot be used.
        /// </summary>
        void ShowUpdateRequiredAlert(string appLink)
        {
            _alertDialog = new Android.Support.V7.App.AlertDialog.Builder(this);
            _alertDialog.SetMessage(AppConstant.UPDATE_REQUIRED);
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
