// Stand-in for the phone's web view renderer: loads addresses into a WebView and keeps its history.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Phone
{
    class WebViewHistory
    {
        readonly WebView view;
        readonly List<string> pages = new List<string>();
        int at = -1;

        public WebViewHistory(WebView view)
        {
            this.view = view;
            view.GoBackRequested += (s, e) => Load(pages[--at], WebNavigationEvent.Back, true);
            view.GoForwardRequested += (s, e) => Load(pages[++at], WebNavigationEvent.Forward, true);
            view.ReloadRequested += (s, e) => Load(Url, WebNavigationEvent.Refresh, true);
            Load(((UrlWebViewSource)view.Source).Url, WebNavigationEvent.NewPage, true);
        }

        public string Url => at < 0 ? null : pages[at];

        public void Load(string url, WebNavigationEvent navigationEvent, bool succeeds)
        {
            Console.WriteLine($"web view loads {url}");
            var controller = (IWebViewController)view;
            // The load goes ahead even when a Navigating handler sets Cancel, unlike a real
            // renderer, which stops it.
            controller.SendNavigating(new WebNavigatingEventArgs(navigationEvent, null, url));
            if (succeeds && navigationEvent == WebNavigationEvent.NewPage)
            {
                pages.RemoveRange(at + 1, pages.Count - at - 1);
                pages.Add(url);
                at++;
            }
            controller.CanGoBack = at > 0;
            controller.CanGoForward = at < pages.Count - 1;
            controller.SendNavigated(new WebNavigatedEventArgs(navigationEvent, null, url,
                succeeds ? WebNavigationResult.Success : WebNavigationResult.Failure));
        }
    }
}
