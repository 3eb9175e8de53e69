/*
 * Static front end that the rest of DesktopLock calls to drive the lock screen.
 * InitalizeDesktopLockUI creates a DesktopLockUI_V2, stores it in a shared static field and
 * initializes it. Every other call traces and then forwards to that object. Each forwarding method
 * other than ProcessReceiverProgressInfo needs the initialize call first, because the field is
 * only assigned there. A static flag records whether an error has been shown, set either by
 * ShowError or by a launch-error message from the receiver pipe.
 */
using Dazzle.Logger;
using Shared;
using System;

namespace DesktopLock
{
    public class DesktopLockUIHandler
    {
        /// <summary>
        /// Shared by all callers and replaced on every InitalizeDesktopLockUI call.
        /// </summary>
        private static IDesktopLockUI desktopLockUI;
        /// <summary>
        /// Set by ShowError or a SessionLaunchError message; nothing here clears it once true.
        /// </summary>
        private static bool isErrorShown;

        public static void InitalizeDesktopLockUI(string strLogoff, string strRestart, string strPleaseWait, string strMsg, string strRestartingMsg, string strLoggingOffMsg, string strPlzWait)
        {
            Tracer.DesktopLock.Trace("Initalize new desktop lock UI");
            desktopLockUI = new DesktopLockUI_V2();
            desktopLockUI.InitializeDesktopLockUI( strLogoff, strRestart, strPleaseWait, strMsg, strRestartingMsg, strLoggingOffMsg, strPlzWait);
        }

        public static void SetConnectionStatus(string status, bool isLaunchInProgress = false, bool hide = false)
        {
            Tracer.DesktopLock.Trace($"Update DesktopLock Status:{status}, InProgress:{isLaunchInProgress} Hide: {hide}");
            desktopLockUI.SetConnectionStatus(status, isLaunchInProgress, hide);
        }

        public static void ShowError(string title, string errorDetails, Action callback = null)
        {
            Tracer.DesktopLock.Trace("ShowError: " + errorDetails);
            isErrorShown = true;
            desktopLockUI.ShowError(title, errorDetails, callback);
        }

        public static void LogOff(string status)
        {
            Tracer.DesktopLock.Trace("DesktopLock LogOff " + status);
            desktopLockUI.SignOff(status);
        }

        public static void CloseDesktopLockUI()
        {
            Tracer.DesktopLock.Trace("CloseDesktopLockUI");
            desktopLockUI.CloseDesktopLockUI();
        }


        public static void ProcessReceiverProgressInfo(ReceiverToSspIpcMessage info)
        {
            Tracer.DesktopLock.Trace($"ProcessReceiverProgressInfo {info.TransactionId}, {info.Message}, {info.MessageDetail}, {info.ResourceName}, {info.MessageType}");
            if (info.MessageType == ReceiverSspIpcMessageType.SessionLaunchError)
            {
                isErrorShown = true;
            }

            // Progress messages come from the pipe reader and can arrive before initialization; in
            // that case only the error flag is updated.
            if(desktopLockUI != null)
            {
                desktopLockUI.UpdateProgressInfo(info);
            }
        }

        public static bool IsErrorShown()
        {
            return isErrorShown;
        }

    }
}
