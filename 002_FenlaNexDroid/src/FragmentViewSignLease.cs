using System;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Webkit;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The lease signing page (Arguments[PrefUrl], the RecipientURL of /SertifiLeaseURL). After
    /// signing the page goes on to an address containing AppConstant.URL_DOCUMENT ("home.aspx");
    /// the screen then stores the signing time, which hides the SIGN card for two minutes. Leaving
    /// without signing goes to one containing URL_LOGIN_DOCUMENT ("login.aspx"). Both return through
    /// ActivityMain.ViewSignLeaseCallback.
    /// </summary>
    public class FragmentViewSignLease : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        WebView _webView;
        ISharedPreferences _preferences;
        bool _isFinished;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_webview, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            LogEvent.SetContext(Activity);
            LogEvent.AgreementSignView();
            LogEvent.CE_AgreementSignView();
            _preferences = PreferenceManager.GetDefaultSharedPreferences(Activity);
            _webView = _view.FindViewById<WebView>(Resource.Id.webView);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.SetWebViewClient(new PageFinishedWebViewClient(WebView_PageFinished));
            string url = Arguments?.GetString(Constants.PrefUrl);
            if (!string.IsNullOrEmpty(url))
            {
                ToastWrapper.ShowToast(Activity, AppConstant.TAKINGYOU_SIGN_LEASE);
                _webView.LoadUrl(url);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, AnalyticsConst.ScreenName.SignLease, null);
        }

        //Event
        void WebView_PageFinished(string url)
        {
            try
            {
                if (_isFinished)
                {
                    return;
                }
                if (url.Contains(AppConstant.URL_DOCUMENT))
                {
                    _isFinished = true;
                    SaveSignLease();
                    LogEvent.AgreementSignSuccess();
                    LogEvent.CE_AgreementSignSuccess();
                    ToastWrapper.ShowToast(Activity, AppConstant.SUCCESS_SIGN_LEASE);
                    ((ActivityMain)Activity).ViewSignLeaseCallback();
                }
                else if (url.Contains(AppConstant.URL_LOGIN_DOCUMENT))
                {
                    // Left without signing.
                    _isFinished = true;
                    ((ActivityMain)Activity).ViewSignLeaseCallback();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        /// <summary>
        /// The dashboard reads the time under the customer ID followed by KEY_SIGN_LEASE; device
        /// removal reads DEINSTALL_SIGNLEASE to know the user is back from signing.
        /// </summary>
        void SaveSignLease()
        {
            Account account = new AccountDB().Account;
            if (account != null)
            {
                _preferences.Edit().PutString(account.CustomerID.ToString() + AppConstant.KEY_SIGN_LEASE, DateTime.Now.ToString("o")).Apply();
            }
            if (_preferences.GetBoolean(Constants.IsFromDeInstall, false))
            {
                _preferences.Edit().PutBoolean(AppConstant.DEINSTALL_SIGNLEASE, true).Apply();
            }
        }
    }
}
