using Android.OS;
using Android.Views;
using Android.Webkit;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Shows an article: an info tile's page or the first link of a notification, given in
    /// Arguments[PrefUrl]. ActivityMain lets this screen rotate.
    /// </summary>
    public class FragmentNewsWebView : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        WebView _webView;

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
    }
}
