/*
 * WPF window that follows its view model's show, hide and close events, which it hooks once
 * loaded, and marshals each one onto its own thread through Dispatcher.Invoke.
 */
using DesktopLock.Resources;
using System.Windows;

namespace DesktopLock.UI
{
    /// <summary>
    /// Interaction logic for DesktopLockUIWindow.xaml
    /// </summary>
    public partial class DesktopLockUIWindow : Window
    {
        public DesktopLockUIWindow()
        {
            InitializeComponent();
            Loaded += DesktopLockUIWindow_Loaded;
        }

        void DesktopLockUIWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must already be a DesktopLockUIWindowViewModel when the window loads;
            // events raised before this point reach no handler.
            var dataContext = DataContext as ViewModels.DesktopLockUIWindowViewModel;
            dataContext.HideWindow += HideWindow;
            dataContext.ShowWindow += ShowWindow;
            dataContext.CloseWindow += CloseWindow;
        }

        private void HideWindow()
        {
            Dispatcher.Invoke(() => Hide());
        }
        public void CloseWindow()
        {
            Dispatcher.Invoke(() => Close());
        }
        public void ShowWindow()
        {
            Dispatcher.Invoke(() => Show());
        }
    }
}
