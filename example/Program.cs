using DesktopLock;
using System;
using System.Threading;

namespace DesktopLockExample
{
    /// <summary>
    /// Does the host's part for the Windows Forms lock screen: shows it, shows each argument in
    /// turn as the connection status, and closes it when Enter is pressed.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var desktopLockUI = new DesktopLockUI_V1();
            desktopLockUI.InitializeDesktopLockUI("Log off", "Restart", "Please wait", "Connecting to your desktop", "Restarting", "Logging off", "Please wait");

            foreach (var status in args)
            {
                // A pause, so that each status can be seen before the next.
                Thread.Sleep(2000);
                desktopLockUI.SetConnectionStatus(status);
            }

            Console.WriteLine("Press Enter to close the lock screen.");
            Console.ReadLine();
            desktopLockUI.CloseDesktopLockUI();
        }
    }
}
