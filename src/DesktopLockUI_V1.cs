/*
 * WinForms implementation of IDesktopLockUI built on one lazily created MainWindow form.
 * ShowDesktopLockUI runs that form's message loop on its own thread. Status, sign-off and error
 * calls pass text to the same form from the caller's thread. An error is shown by writing its
 * details as the status text, then holding the caller for 30 seconds before the callback runs.
 * Receiver progress messages are not supported and throw.
 */
using Dazzle.Logger;
using Shared;
using System;
using System.Threading;
using DesktopLockUI;
using System.Windows.Forms;

namespace DesktopLock
{
    public class DesktopLockUI_V1 : IDesktopLockUI
    {
        private const int WaitForErrorScreen = 30000;

        private static MainWindow instance;
        
        /// <summary>
        /// Created on first access and then reused, so every call in this class and the UI thread
        /// share one form.
        /// </summary>
        public static MainWindow DesktopLockUIInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MainWindow();
                }
                return instance;
            }            
        }

        public void InitializeDesktopLockUI(string strLogoff, string strRestart, string strPleaseWait, string strMsg, string strRestartingMsg, string strLoggingOffMsg, string strPlzWait)
        {
            Tracer.DesktopLock.Trace("InitializeDesktopLockUI");

            ConnectingScreen.InitString(strLogoff, strRestart, strPleaseWait, strMsg, strRestartingMsg, strLoggingOffMsg);
            DesktopLockUIInstance.InitString(strPleaseWait);
            ShowDesktopLockUI();

            SetConnectionStatus(strMsg, true);
        }

        public void ShowDesktopLockUI()
        {
            Tracer.UI.Trace("ShowDesktopLockUI");

            // Application.Run keeps this new thread in the form's message loop until the form
            // closes.
            Thread t = new Thread(() => Application.Run(DesktopLockUIInstance));
            t.Start();
            // Holds the caller for two seconds after starting the thread; nothing else here waits
            // for the form to load.
            Thread.Sleep(2000);
        }

        public void SetConnectionStatus(string status, bool isLaunchInProgress = true, bool hide = false)
        {
            Tracer.DesktopLock.Trace($"Update DesktopLock Status:{status}, Hide: {hide}");
            DesktopLockUIInstance.setConnectionStatus(status, hide);
        }

        public void ShowError(string title, string errorDetails, Action callback = null)
        {
            Tracer.DesktopLock.Trace("Show DesktopLock error: " + errorDetails);
            // The title is not shown; the details replace the status text, with hide set to false.
            DesktopLockUIInstance.setConnectionStatus(errorDetails, false);

             // Give time for user to see the launch error message
             Thread.Sleep(WaitForErrorScreen);

            callback?.Invoke();
        }

        public void CloseDesktopLockUI()
        {
            Tracer.DesktopLock.Trace("CloseDesktopLockUI");
            DesktopLockUIInstance.Close();
        }

        public void UpdateProgressInfo(ReceiverToSspIpcMessage info)
        {
            throw new NotSupportedException();
        }

        public void SignOff(string status)
        {
            Tracer.DesktopLock.Trace("SignOff V1");
            SetConnectionStatus(status, true);
        }
    }
}
