/*
 * WebView client that keeps link navigation inside the same WebView and reports each finished page
 * URL to OnPageFinishedAction.
 */
using System;
using Android.Webkit;

namespace OBRIVIK.MOB.PRO.Droid.Helpers
{
    public class TcpWebViewClient : WebViewClient
    {
        public Action<string> OnPageFinishedAction { get; set; }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            // Returning true tells the WebView that this client handled the request, after LoadUrl
            // has started loading it in this same view.
            view?.LoadUrl(request?.Url.ToString());
            return true;
        }

        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            OnPageFinishedAction?.Invoke(url);
        }
    }
}
