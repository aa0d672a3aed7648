/*
 * A XAML page whose code only loads its markup and hides the navigation bar it would get inside a
 * NavigationPage.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PRIVETIX.Samplecupboard.Mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetConnectionPage : ContentPage
    {
        public NoInternetConnectionPage()
        {
            InitializeComponent();
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
