/*
 * Code-behind for the connecting screen. Its cancel handler calls AppReceiver.ExitWindowsEx with
 * zero arguments, and it has no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Dazzle.BaseClassLibrary.Shims;

namespace DesktopLock.UI
{
    /// <summary>
    /// Interaction logic for ConnectingScreen.xaml
    /// </summary>
    public partial class ConnectingScreen : UserControl
    {
        public ConnectingScreen()
        {
            InitializeComponent();                        
        }

        private void CancelLaunch(object sender, RoutedEventArgs e)
        {
            AppReceiver.ExitWindowsEx(0, 0);
        }
    }
}
