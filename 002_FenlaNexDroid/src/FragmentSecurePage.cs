using System;
using Android.OS;
using Android.Views;
using Android.Webkit;

namespace FenlaNex.Droid
{
    /// <summary>
    /// A secure hosted page of the payment service (Arguments[PrefUrl]). The page ends on an address
    /// containing the subclass's DoneUrl or AppConstant.URL_CANCELED ("cancelled"); the first of
    /// them is handed to PageDone once.
    /// </summary>
    public abstract class FragmentSecurePage : Android.Support.V4.App.Fragment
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

        /// <summary>
        /// The toast shown while the page loads.
        /// </summary>
        protected abstract string LoadingMessage { get; }

        /// <summary>
        /// The part of the address the page ends on when it is done.
        /// </summary>
        protected abstract string DoneUrl { get; }

        /// <summary>
        /// The page ended: done is true on DoneUrl, false on URL_CANCELED.
        /// </summary>
        protected abstract void PageDone(bool done);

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
                ToastWrapper.ShowToast(Activity, LoadingMessage);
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
                if (url.Contains(DoneUrl))
                {
                    _isFinished = true;
                    PageDone(true);
                }
                else if (url.Contains(AppConstant.URL_CANCELED))
                {
                    _isFinished = true;
                    PageDone(false);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }
    }
}
