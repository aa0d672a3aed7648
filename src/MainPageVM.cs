/*
 * Backs refresh binding with a command and an IsRefreshing flag. Running the command reloads the
 * web view the page passed in and then clears the flag, raising PropertyChanged so bound controls
 * see the change.
 */
using Xamarin.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PRIVETIX.Samplecupboard.Mobile
{
    public class MainPageVM : INotifyPropertyChanged
    {
        bool isRefreshing;
        WebView _webView;
        public MainPageVM(WebView webView)
        {
            _webView = webView;
            RefreshCommand = new Command(RefreshExecute);
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set
            {
                isRefreshing = value;
                NotifyPropertyChanged("IsRefreshing");
            }
        }

        public Command RefreshCommand { set; get; }

        private void RefreshExecute()
        {
            _webView.Reload();
            // The flag is cleared as soon as the reload is requested, without waiting for the load
            // to finish.
            IsRefreshing = false;
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
