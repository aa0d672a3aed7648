/*
 * Drives the app end to end with xUnit, with the stub phone platform installed and the network
 * state chosen before each App is built. Start resets the static platform services and connection,
 * builds and starts an App and returns its NavigationPage. The helpers then raise web view
 * navigation events by hand and tap buttons found anywhere in a page's logical tree. Each test
 * checks which pages sit on the navigation stack, whether the bar and back button show, and
 * whether the web view was asked to go back, forward or reload.
 */
using System.Collections.Generic;
using System.Linq;
using PRIVETIX.Samplecupboard.Mobile;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Mobile.Tests
{
    // One class: Connectivity and Application.Current are static, so the tests must not run in parallel.
    public class AppTests
    {
        /// <summary>
        /// The connection is set before the App is built, so the state the app reads when it starts
        /// is the one the test asked for.
        /// </summary>
        static NavigationPage Start(NetworkAccess access = NetworkAccess.Internet)
        {
            Phone.Platform.Init();
            Connectivity.NetworkAccess = access;
            var app = new App();
            app.SendStart();
            return (NavigationPage)app.MainPage;
        }

        static WebView WebView(Page page) => page.FindByName<WebView>("webView");

        /// <summary>
        /// Raises Navigating, then Navigated, for a new page directly on the view, without the
        /// stub's history, so CanGoBack and CanGoForward keep whatever values the test gives them.
        /// </summary>
        static void Load(Page page, string url, WebNavigationResult result = WebNavigationResult.Success)
        {
            ((IWebViewController)WebView(page)).SendNavigating(new WebNavigatingEventArgs(WebNavigationEvent.NewPage, null, url));
            ((IWebViewController)WebView(page)).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, null, url, result));
        }

        /// <summary>
        /// Yields the element, then every descendant depth first, hidden ones included, so Tap
        /// finds a button whether or not it is visible.
        /// </summary>
        static IEnumerable<Element> All(Element element) =>
            new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(All));

        /// <summary>
        /// Single throws when no button or more than one has the text, so a missing or duplicated
        /// button fails the test.
        /// </summary>
        static void Tap(Element element, string text) => All(element).OfType<Button>().Single(b => b.Text == text).SendClicked();

        [Fact]
        public void StartShowsMainPageOnlineAndNoInternetPageOffline()
        {
            // Online, MainPage is the root and starts with its navigation bar hidden.
            Assert.False(NavigationPage.GetHasNavigationBar(Assert.IsType<MainPage>(Start().RootPage)));
            Assert.IsType<NoInternetConnectionPage>(Start(NetworkAccess.None).RootPage);
        }

        [Fact]
        public void ConnectionChangesSwapPagesAndARepeatedInternetEventKeepsThem()
        {
            Start();
            // A connection change replaces MainPage with a new NavigationPage, so the test reads
            // it from Application.Current rather than from Start.
            var app = Application.Current;
            // Local access counts as offline here, not only None.
            Connectivity.NetworkAccess = NetworkAccess.Local;
            Assert.IsType<NoInternetConnectionPage>(((NavigationPage)app.MainPage).RootPage);
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            var navigation = (NavigationPage)app.MainPage;
            Assert.IsType<MainPage>(navigation.RootPage);
            navigation.PushAsync(new NavigationFailurePage());
            // A second Internet event while already online must keep the same NavigationPage and
            // the page pushed on it.
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Assert.Same(navigation, app.MainPage);
            Assert.IsType<NavigationFailurePage>(navigation.CurrentPage);
        }

        [Fact]
        public void BrowsingOutsideThePortalShowsTheBarAndBackButton()
        {
            var page = (MainPage)Start().CurrentPage;
            Load(page, "https://example.org/a");
            Assert.True(NavigationPage.GetHasNavigationBar(page) && page.FindByName<Button>("backButton").IsVisible);
            // An address under OriginalURL counts as inside the portal, so the bar and back button
            // hide again, and neither load pushes a page.
            Load(page, page.OriginalURL + "/orders?id=1");
            Assert.False(NavigationPage.GetHasNavigationBar(page) || page.FindByName<Button>("backButton").IsVisible);
            Assert.Single(page.Navigation.NavigationStack);
        }

        [Fact]
        public void FailedLoadPushesTheErrorPageOnlyOutsideThePortal()
        {
            var navigation = Start();
            var page = (MainPage)navigation.CurrentPage;
            // A failed load inside the portal keeps the current page, while the same failure
            // outside pushes NavigationFailurePage.
            Load(page, page.OriginalURL + "/orders", WebNavigationResult.Failure);
            Assert.Same(page, navigation.CurrentPage);
            Load(page, "https://example.org/a", WebNavigationResult.Failure);
            Assert.IsType<NavigationFailurePage>(navigation.CurrentPage);
        }

        [Fact]
        public void BackGoesBackInTheWebViewAndPopsThePageWithoutHistory()
        {
            var navigation = Start();
            // Pushing a second MainPage gives the stack two pages, so Back has one to pop.
            navigation.PushAsync(new MainPage());
            var page = navigation.CurrentPage;
            var asked = 0;
            WebView(page).GoBackRequested += (s, e) => asked++;
            ((IWebViewController)WebView(page)).CanGoBack = true;
            // With CanGoBack true, Back asks the web view to go back once and leaves both pages on
            // the stack.
            Tap(NavigationPage.GetTitleView(page), "Back");
            Assert.Equal((1, 2), (asked, navigation.Navigation.NavigationStack.Count));
            ((IWebViewController)WebView(page)).CanGoBack = false;
            // With no web history, Back pops the page instead: the stack goes from two pages to
            // one, and the request count stays at 1.
            Tap(NavigationPage.GetTitleView(page), "Back");
            Assert.Equal((1, 1), (asked, navigation.Navigation.NavigationStack.Count));
        }

        [Fact]
        public void ForwardGoesForwardOnlyWithForwardHistory()
        {
            var page = Start().CurrentPage;
            var asked = 0;
            WebView(page).GoForwardRequested += (s, e) => asked++;
            // CanGoForward starts false, so this tap must not raise GoForwardRequested.
            Tap(NavigationPage.GetTitleView(page), "Forward");
            Assert.Equal(0, asked);
            ((IWebViewController)WebView(page)).CanGoForward = true;
            Tap(NavigationPage.GetTitleView(page), "Forward");
            Assert.Equal(1, asked);
        }

        [Fact]
        public void PullToRefreshReloadsAndClearsTheSpinner()
        {
            var page = Start().CurrentPage;
            var reloads = 0;
            WebView(page).ReloadRequested += (s, e) => reloads++;
            var refreshView = page.FindByName<RefreshView>("refreshView");
            // Setting IsRefreshing, as a pull does, reloads once, and by the time the setter
            // returns the page has turned the spinner off again.
            refreshView.IsRefreshing = true;
            Assert.Equal((1, false), (reloads, refreshView.IsRefreshing));
        }

        [Fact]
        public void TryAgainStartsAFreshMainPageInPlaceOfTheStack()
        {
            var navigation = Start();
            navigation.PushAsync(new NavigationFailurePage());
            // Try Again replaces Application.Current.MainPage with a new NavigationPage whose only
            // page is a new MainPage, not the old root.
            Tap(navigation.CurrentPage, "Try Again");
            var fresh = (NavigationPage)Application.Current.MainPage;
            Assert.NotSame(navigation.RootPage, Assert.IsType<MainPage>(Assert.Single(fresh.Navigation.NavigationStack)));
        }
    }
}
