/*
 * WPF implementation of IDesktopLockUI in which one DesktopLockUIWindowViewModel, kept in a static
 * field, drives one DesktopLockUIWindow. Status, error, progress and sign-off calls go to the view
 * model, which swaps the screen shown inside the window. Show, hide and close reach the window
 * through events it hooks when it loads. The window lives on a dedicated STA thread that runs its
 * own dispatcher loop.
 */
using Dazzle.Logger;
using Shared;
using System;
using System.Threading;
using DesktopLock.UI;
using DesktopLock.UI.ViewModels;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Threading;

namespace DesktopLock
{
    public class DesktopLockUI_V2 : IDesktopLockUI
    {
        const string ObrotroTitle = "Obrotro";
        /// <summary>
        /// Both fields are static, so they outlive any one instance, and repeated initialization
        /// creates neither of them twice.
        /// </summary>
        private static DesktopLockUIWindowViewModel mainWindowViewModel;
        private static DesktopLockUIWindow mainWindow;
        public void InitializeDesktopLockUI(string strLogoff, string strRestart, string strPleaseWait, string strMsg, string strRestartingMsg, string strLoggingOffMsg, string strPlzWait)
        {
            if (mainWindowViewModel == null)
            {
                mainWindowViewModel = new DesktopLockUIWindowViewModel();
            }
            ShowDesktopLockUI();
            SetConnectionStatus(strMsg, true);
        }

        public void ShowDesktopLockUI()
        {
            Tracer.DesktopLock.Trace("ShowDesktopLockUI");

            // A window made by an earlier call belongs to that call's thread, so it is shown there.
            if (mainWindow != null)
            {
                mainWindow.Dispatcher.Invoke(() => mainWindow.Show());
                return;
            }

            Thread t = new Thread(() =>
            {
                if(mainWindow == null)
                {
                    // The view model is attached before Show so that the window's Loaded handler
                    // can hook its show, hide and close events.
                    mainWindow = new DesktopLockUIWindow { DataContext = mainWindowViewModel };
                }
                mainWindow.Show();
                // Runs this thread's dispatcher loop, which keeps the window responsive until the
                // dispatcher shuts down.
                Dispatcher.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }

        public void SetConnectionStatus(string status, bool isLaunchInProgress = true, bool hide = false)
        {
            // The title is always Obrotro, and the hide flag is not used.
            mainWindowViewModel.UpdateConnectionStatus(ObrotroTitle, status, isLaunchInProgress);
        }

        public void ShowError(string title, string errorDetails, Action callback = null)
        {
            // The title becomes the error message and the details become its detail text, with
            // empty transaction id and resource name.
            mainWindowViewModel.UpdateError("", "",title, errorDetails);
        }

        public void CloseDesktopLockUI()
        {
            mainWindowViewModel.Close();
        }

        public void UpdateProgressInfo(ReceiverToSspIpcMessage info)
        {
            mainWindowViewModel.UpdateStatusForLaunchProgress(info);
        }

        public void SignOff(string status)
        {
            if (!mainWindow.IsVisible)
            {
                // Raising Show lets the window display itself on its own dispatcher before the
                // screen switches to the status view.
                mainWindowViewModel.Show();
            }
            mainWindowViewModel.ShowObrotroStatus(status);
        }
    }
}
