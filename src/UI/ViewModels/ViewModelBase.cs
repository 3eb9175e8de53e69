using System.ComponentModel;

namespace DesktopLock.UI.ViewModels
{
    /// <summary>
    /// Raises PropertyChanged so that the XAML bindings follow the view models.
    /// </summary>
    class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
