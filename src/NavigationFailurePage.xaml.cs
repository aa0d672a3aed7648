using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PRIVETIX.Samplecupboard.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationFailurePage : ContentPage
    {
        public NavigationFailurePage()
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        }

        void OnTryAgainButtonClicked(object sender, EventArgs args)
        {
            // Replaces the whole stack with a fresh MainPage, which starts again at the portal
            // address with new web history.
            Application.Current.MainPage = new NavigationPage(new MainPage());
        }
    }
}
