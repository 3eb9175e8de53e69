/*
 * Code-behind for the error screen. One button copies the transaction id text to the clipboard,
 * and the other calls the same AppReceiver.ExitWindowsEx used by the connecting screen's cancel.
 */
using System.Windows;
using System.Windows.Controls;
using Dazzle.BaseClassLibrary.Shims;

namespace DesktopLock.UI
{
    /// <summary>
    /// Interaction logic for ErrorUserControl.xaml
    /// </summary>
    public partial class ErrorUserControl : UserControl
    {
        public ErrorUserControl()
        {
            InitializeComponent();
        }

        private void CopyTransactionIdEvent(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(transactionId.Text);
        }

        private void Close(object sender, RoutedEventArgs e)
        {
            AppReceiver.ExitWindowsEx(0, 0);
        }
    }
}
