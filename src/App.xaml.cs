/*
 * Picks the app's root page from network state: the constructor starts on the portal page inside a
 * navigation page and swaps in the no-connection page when there is no internet access. After
 * start, the connectivity handler replaces the root whenever access changes. It builds a new page
 * only when the current root is of the wrong type, so a page that still fits keeps its state.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PRIVETIX.Samplecupboard.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new NavigationPage(new MainPage());

            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                MainPage = new NavigationPage(new NoInternetConnectionPage());
            }
        }

        void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Takes the navigation stack's root, so a page pushed on top still counts as its root
            // page.
            Page currentPage = (MainPage as NavigationPage)?.RootPage ?? MainPage;

            Type currentType = currentPage.GetType();

            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                if (currentType != typeof(MainPage))
                {
                    MainPage = new NavigationPage(new MainPage());
                }
            }
            else
            {
                if (currentType != typeof(NoInternetConnectionPage))
                {
                    MainPage = new NavigationPage(new NoInternetConnectionPage());
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Changes that happen before start are covered by the constructor's own access check.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
