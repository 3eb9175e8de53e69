/*
 * Holds the sign-off text for the status screen; the constructor sets it through the notifying
 * setter.
 */
namespace DesktopLock.UI.ViewModels
{
    class ObrotroStatusViewModel : ViewModelBase
    {
        private string _signOffText;

        public ObrotroStatusViewModel(string signOffText)
        {
            SignOffText = signOffText;
        }

        public string SignOffText
        {
            get { return _signOffText; }
            set
            {
                _signOffText = value;
                NotifyPropertyChanged(nameof(SignOffText));
            }
        }
    }
}
