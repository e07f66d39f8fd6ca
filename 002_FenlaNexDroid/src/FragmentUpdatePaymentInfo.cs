using System;
using Android.OS;
using Android.Views;
using Android.Webkit;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The secure page that replaces the auto-pay card (Arguments[PrefUrl], the PaymentUrl of
    /// /UpdatePayment). The hosted page ends on an address containing AppConstant.URL_UPDATED
    /// ("updated") or URL_CANCELED ("cancelled"); either one returns to Payment through
    /// ActivityMain.UpdatePaymentInfoCallback.
    /// </summary>
    public class FragmentUpdatePaymentInfo : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        WebView _webView;
        bool _isFinished;

        /// <summary>
        /// True when the web view has an earlier page to go back to.
        /// </summary>
        public bool CanGoback
        {
            get
            {
                return _webView != null && _webView.CanGoBack();
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_webview, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            _webView = _view.FindViewById<WebView>(Resource.Id.webView);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.SetWebViewClient(new PageFinishedWebViewClient(WebView_PageFinished));
            string url = Arguments?.GetString(Constants.PrefUrl);
            if (!string.IsNullOrEmpty(url))
            {
                ToastWrapper.ShowToast(Activity, AppConstant.TAKINGYOU_UPDATE_PAYMENT);
                _webView.LoadUrl(url);
            }
        }

        /// <summary>
        /// Goes back one page; false when there is none, so the caller leaves the screen.
        /// </summary>
        public bool OnBackPressed()
        {
            if (_webView != null && _webView.CanGoBack())
            {
                _webView.GoBack();
                return true;
            }
            return false;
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
                if (url.Contains(AppConstant.URL_UPDATED))
                {
                    _isFinished = true;
                    ToastWrapper.ShowToast(Activity, AppConstant.PAYMENT_DETAILS_HAVE_BEEN_UPDATED);
                    ((ActivityMain)Activity).UpdatePaymentInfoCallback();
                }
                else if (url.Contains(AppConstant.URL_CANCELED))
                {
                    _isFinished = true;
                    ToastWrapper.ShowToast(Activity, AppConstant.TRANSACTION_HAS_BEEN_CANCELLED);
                    ((ActivityMain)Activity).UpdatePaymentInfoCallback();
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
    }
}
