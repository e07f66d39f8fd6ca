using System;
using Android.Webkit;

namespace FenlaNex.Droid
{
    /// <summary>
    /// Web view client that hands the address of each page that has finished loading to the
    /// screen, which looks in it for the outcome of a hosted payment, card update or signing.
    /// </summary>
    public class PageFinishedWebViewClient : WebViewClient
    {
        //fields
        readonly Action<string> _pageFinished;

        public PageFinishedWebViewClient(Action<string> pageFinished)
        {
            _pageFinished = pageFinished;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            if (!string.IsNullOrEmpty(url))
            {
                _pageFinished(url);
            }
        }
    }
}
