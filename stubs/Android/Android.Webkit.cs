// Stand-in for Android.Webkit of the Android host (Mono.Android): only the members the app calls; a WebView fetches the page's text and draws nothing.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Webkit
{
    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;

        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    /// <summary>
    /// LoadUrl fetches the page with HttpClient, keeps its text and tells the client when it is
    /// loaded; FollowLink is a tap on a link in the page.
    /// </summary>
    public class WebView : ViewGroup
    {
        private readonly List<string> history = new List<string>();
        private WebViewClient client;

        public WebView(Context context) : base(context)
        {
        }

        public string Url { get; private set; }

        /// <summary>The text of the page loaded, or the error (stand-in only).</summary>
        public string PageText { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        public void LoadUrl(string url)
        {
            history.Add(url);
            Load(url);
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (CanGoBack())
            {
                history.RemoveAt(history.Count - 1);
                Load(history[history.Count - 1]);
            }
        }

        public void FollowLink(string url)
        {
            if (client?.ShouldOverrideUrlLoading(this, new Request(url)) != true)
            {
                LoadUrl(url);
            }
        }

        private void Load(string url)
        {
            Url = url;
            var looper = Looper.MainLooper;
            looper.BeginWork();
            Task.Run(async () =>
            {
                string text;
                try
                {
                    using (var http = new HttpClient())
                    {
                        text = await http.GetStringAsync(url).ConfigureAwait(false);
                    }
                }
                catch (Exception e)
                {
                    text = e.Message;
                }

                new Handler().Post(() =>
                {
                    if (Url == url)
                    {
                        PageText = text;
                        client?.OnPageFinished(this, url);
                    }
                });
                looper.EndWork();
            });
        }

        private class Request : IWebResourceRequest
        {
            public Request(string url)
            {
                Url = Android.Net.Uri.Parse(url);
            }

            public Android.Net.Uri Url { get; }
        }
    }
}
