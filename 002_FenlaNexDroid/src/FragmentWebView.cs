using Android.OS;
using Android.Views;
using Android.Webkit;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows the page given in Arguments[PrefUrl]. Back first walks back through the pages opened
    /// inside it.
    /// </summary>
    public class FragmentWebView : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        WebView _webView;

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
            _webView.SetWebViewClient(new WebViewClient());
            string url = Arguments?.GetString(Constants.PrefUrl);
            if (!string.IsNullOrEmpty(url))
            {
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
    }
}
