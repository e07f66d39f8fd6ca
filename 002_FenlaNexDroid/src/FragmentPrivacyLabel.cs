/*
 * Shows the policy pages in a single web view, chosen by three text links. OnViewCreated finds the
 * views and attaches the clicks, then loads the KnowledgeCenter row and opens the privacy policy.
 * The click lambdas read _knowledgeCenter when tapped, not when attached, so setting it after
 * UIClickEvent still works, and taps made while it is null load nothing. OnBackPressed lets the
 * host step back through the web view's history before leaving the screen.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using FenlaNex.DBoperation;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Privacy: links to the privacy policy, the data policy and the terms of use, whose addresses
    /// came with sign-in (table KnowledgeCenter). The privacy policy opens first; a link shows its
    /// page in the web view below. Back walks back through the pages.
    /// </summary>
    public class FragmentPrivacyLabel : Android.Support.V4.App.Fragment
    {
        //fields
        View _view;
        WebView _webView;
        TextView _textViewPrivacyPolicy;
        TextView _textViewDataPolicy;
        TextView _textViewTermsOfUse;
        KnowledgeCenterResponse _knowledgeCenter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _view = inflater.Inflate(Resource.Layout.fragment_privacy_label, container, false);
            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            try
            {
                // UIReference must run first, because UIClickEvent subscribes to the text views
                // that it finds.
                UIReference();
                UIClickEvent();
                _knowledgeCenter = new KnowledgeCenterDB().KnowledgeCenterData;
                if (_knowledgeCenter != null)
                {
                    LoadPage(_knowledgeCenter.URLPrivacyPolicy);
                }
            }
            catch (Exception ex)
            {
                // A failure in any step is logged by message only. The steps before it stay done
                // and nothing after it runs, so the web view may show no page.
                LogWrapper.Info(ex.Message);
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            LogEvent.SetCurrentScreen((Android.Support.V7.App.AppCompatActivity)Activity, AnalyticsConst.ScreenName.Privacy, null);
        }

        void UIReference()
        {
            LogEvent.SetContext(Activity);
            _webView = _view.FindViewById<WebView>(Resource.Id.webView);
            _webView.Settings.JavaScriptEnabled = true;
            _webView.SetWebViewClient(new WebViewClient());
            _textViewPrivacyPolicy = _view.FindViewById<TextView>(Resource.Id.textViewPrivacyPolicy);
            _textViewDataPolicy = _view.FindViewById<TextView>(Resource.Id.textViewDataPolicy);
            _textViewTermsOfUse = _view.FindViewById<TextView>(Resource.Id.textViewTermsOfUse);
        }

        void UIClickEvent()
        {
            // Each link passes its own visible label to LogEvent.CE_PrivacyLinkTap, together with
            // its address.
            _textViewPrivacyPolicy.Click += (sender, e) => OpenLink(_textViewPrivacyPolicy.Text, _knowledgeCenter?.URLPrivacyPolicy);
            _textViewDataPolicy.Click += (sender, e) => OpenLink(_textViewDataPolicy.Text, _knowledgeCenter?.URLDataPolicy);
            _textViewTermsOfUse.Click += (sender, e) => OpenLink(_textViewTermsOfUse.Text, _knowledgeCenter?.URLTermsOfUse);
        }

        void OpenLink(string linkName, string url)
        {
            LogEvent.CE_PrivacyLinkTap(linkName);
            LoadPage(url);
        }

        /// <summary>
        /// A null or empty address is skipped and the current page stays. This covers a missing row
        /// as well as a policy link that was never set.
        /// </summary>
        void LoadPage(string url)
        {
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
            // _webView is still null if the view was never created or if UIReference failed before
            // finding it.
            if (_webView != null && _webView.CanGoBack())
            {
                _webView.GoBack();
                return true;
            }
            return false;
        }
    }
}
