/*
 * Hosts the portal in a web view and shows or hides the navigation bar and back button depending
 * on whether each navigation stays under the portal address. A failed load outside the portal
 * pushes a failure page. The back button steps through web history first and pops this page only
 * when no history is left. Refresh is handed to the view model, which gets the web view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace PRIVETIX.Samplecupboard.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        public string OriginalURL = "https://qa.clinic-portal.example";

        public MainPage()
        {
            InitializeComponent();
            BindingContext = new MainPageVM(webView);
            backButton.IsVisible = false;
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        }

        async void webviewNavigating(object sender, WebNavigatingEventArgs e)
        {
            // Any address starting with the portal address counts as inside the portal, including
            // paths and query strings under it.
            if (e.Url.StartsWith(OriginalURL))
            {
                backButton.IsVisible = false;
                Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            }
            else
            {
                // Outside the portal, the bar and back button are shown so the user can step back.
                Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, true);
                backButton.IsVisible = true;
            }
        }

        async void webviewNavigated(object sender, WebNavigatedEventArgs e)
        {
            // A failed load inside the portal pushes nothing; only failures at outside addresses
            // open the failure page.
            if (!e.Url.StartsWith(OriginalURL) && e.Result == WebNavigationResult.Failure)
            {
                await Navigation.PushAsync(new NavigationFailurePage());
            }
        }

        async void OnBackButtonClicked(object sender, EventArgs e)
        {
            if (webView.CanGoBack)
            {
                webView.GoBack();
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        void OnForwardButtonClicked(object sender, EventArgs e)
        {
            if (webView.CanGoForward)
            {
                webView.GoForward();
            }
        }
    }
}
