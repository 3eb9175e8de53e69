using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DesktopLock.Tests
{
    public class DesktopLockUIV1Tests
    {
        [Fact]
        public void LockScreenShowsEachStatusHidesAndCloses()
        {
            var ui = new DesktopLockUI_V1();
            ui.InitializeDesktopLockUI("Log off", "Restart", "Please wait", "Connecting", "Restarting", "Logging off", "Please wait");
            var window = DesktopLockUI_V1.DesktopLockUIInstance;
            Assert.True(OnWindow(window, () => window.Visible && Shows(window, "Connecting")));

            ui.SetConnectionStatus("Launching your desktop");
            Assert.True(OnWindow(window, () => Shows(window, "Launching your desktop")));

            ui.SetConnectionStatus("Ready", hide: true);
            Assert.False(OnWindow(window, () => window.Visible));

            ui.CloseDesktopLockUI();
            Assert.True(SpinWait.SpinUntil(() => window.IsDisposed, 5000));
        }

        private static T OnWindow<T>(Control window, Func<T> read)
        {
            return (T)window.Invoke(read);
        }

        private static bool Shows(Control control, string text)
        {
            return control.Text == text || control.Controls.Cast<Control>().Any(child => Shows(child, text));
        }
    }
}
