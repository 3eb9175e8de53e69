using Shared;
using System;

namespace DesktopLock
{
    /// <summary>
    /// One lock screen version, driven by DesktopLockUIHandler.
    /// </summary>
    public interface IDesktopLockUI
    {
        void InitializeDesktopLockUI(string strLogoff, string strRestart, string strPleaseWait, string strMsg, string strRestartingMsg, string strLoggingOffMsg, string strPlzWait);

        void SetConnectionStatus(string status, bool isLaunchInProgress, bool hide);

        void ShowError(string title, string errorDetails, Action callback);

        void SignOff(string status);

        void CloseDesktopLockUI();

        void UpdateProgressInfo(ReceiverToSspIpcMessage info);
    }
}
