using System;
using Android.OS;
using Android.Views;
using Android.Webkit;
using FenlaNex.DBoperation;

namespace FenlaNex.Droid
{
    /// <summary>
    /// The knowledge center: the Learn page whose address came with sign-in (table
    /// KnowledgeCenter). ActivityMain lets this screen rotate; back walks back through its pages.
    /// </summary>
    public class FragmentLearn : Android.Support.V4.App.Fragment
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
            try
            {
                _webView = _view.FindViewById<WebView>(Resource.Id.webView);
                _webView.Settings.JavaScriptEnabled = true;
                _webView.SetWebViewClient(new WebViewClient());
                KnowledgeCenterResponse knowledgeCenter = new KnowledgeCenterDB().KnowledgeCenterData;
                if (knowledgeCenter != null && !string.IsNullOrEmpty(knowledgeCenter.URLLearn))
                {
                    _webView.LoadUrl(knowledgeCenter.URLLearn);
                }
            }
            catch (Exception ex)
            {
                LogWrapper.Info(ex.Message);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, AnalyticsConst.ScreenName.Learn, null);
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
