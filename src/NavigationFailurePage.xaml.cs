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

        async void OnClick_OkButton(object sender, EventArgs args)
        {
            // Pushes a fresh MainPage on top, which starts again at the portal address with new
            // web history.
            await Navigation.PushAsync(new MainPage());
        }
    }
}
