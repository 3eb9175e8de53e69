using Dazzle.BaseClassLibrary.Shims;
using System.Drawing;
using System.Windows.Forms;

namespace DesktopLockUI
{
    /// <summary>
    /// Content of the Windows Forms lock screen: the message, a please-wait line, and Log off and
    /// Restart buttons.
    /// </summary>
    public class ConnectingScreen : UserControl
    {
        // ExitWindowsEx flags: EWX_LOGOFF and EWX_REBOOT.
        private const uint LogOffFlag = 0x0;
        private const uint RebootFlag = 0x2;

        private static string logoffText;
        private static string restartText;
        private static string pleaseWaitText;
        private static string messageText;
        private static string restartingText;
        private static string loggingOffText;

        private readonly Label messageLabel;

        /// <summary>
        /// Keeps the texts for every screen created after this call.
        /// </summary>
        public static void InitString(string logoff, string restart, string pleaseWait, string msg, string restartingMsg, string loggingOffMsg)
        {
            logoffText = logoff;
            restartText = restart;
            pleaseWaitText = pleaseWait;
            messageText = msg;
            restartingText = restartingMsg;
            loggingOffText = loggingOffMsg;
        }

        public ConnectingScreen()
        {
            BackColor = Color.Black;
            ForeColor = Color.White;
            Font = new Font(FontFamily.GenericSansSerif, 16);

            messageLabel = new Label { Text = messageText, AutoSize = true };
            var pleaseWaitLabel = new Label { Text = pleaseWaitText, AutoSize = true };
            var logOffButton = new Button { Text = logoffText, AutoSize = true, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
            logOffButton.Click += (sender, e) => ExitWindows(loggingOffText, LogOffFlag);
            var restartButton = new Button { Text = restartText, AutoSize = true, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText };
            restartButton.Click += (sender, e) => ExitWindows(restartingText, RebootFlag);

            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(40) };
            layout.Controls.AddRange(new Control[] { messageLabel, pleaseWaitLabel, logOffButton, restartButton });
            Controls.Add(layout);
        }

        public void SetMessage(string message)
        {
            messageLabel.Text = message;
        }

        private void ExitWindows(string message, uint flags)
        {
            SetMessage(message);
            AppReceiver.ExitWindowsEx(flags, 0);
        }
    }
}
