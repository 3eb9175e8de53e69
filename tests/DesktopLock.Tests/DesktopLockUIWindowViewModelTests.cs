using DesktopLock.UI.ViewModels;
using Shared;
using System.Collections.Generic;
using Xunit;

namespace DesktopLock.Tests
{
    public class DesktopLockUIWindowViewModelTests
    {
        private readonly DesktopLockUIWindowViewModel viewModel = new DesktopLockUIWindowViewModel();

        private static ReceiverToSspIpcMessage Message(ReceiverSspIpcMessageType type) => new ReceiverToSspIpcMessage
        {
            MessageType = type, TransactionId = "tx-1", ResourceName = "Desktop", Message = "Launching", MessageDetail = "details"
        };

        [Fact]
        public void ConnectionStatusShowsTheConnectingScreenAndKeepsIt()
        {
            var changed = new List<string>();
            viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            viewModel.UpdateConnectionStatus("Obrotro", "Connecting", true);
            var screen = Assert.IsType<ConnectingScreenViewModel>(viewModel.CurrentViewModel);
            Assert.Equal("Cancel", screen.CancelButtonText);
            Assert.False(string.IsNullOrEmpty(screen.ConnectingText));

            viewModel.UpdateConnectionStatus("Obrotro", "Connected", false);
            Assert.Same(screen, viewModel.CurrentViewModel);
            Assert.Equal(("Obrotro", "Connected", false, false), (screen.Title, screen.Status, screen.IsLaunchInProgress, screen.IsStatusFromLaunchProgress));
            Assert.Equal(new[] { nameof(viewModel.CurrentViewModel) }, changed);
        }

        [Fact]
        public void ErrorShowsTheErrorView()
        {
            viewModel.UpdateError("", "", "Launch failed", "No desktop available");
            var error = Assert.IsType<ErrorViewModel>(viewModel.CurrentViewModel);
            Assert.Equal(("", "Launch failed", "No desktop available"), (error.TransactionId, error.Message, error.MessageDetails));
        }

        [Fact]
        public void SignOffShowsTheWindowWithTheStatusView()
        {
            var shown = false;
            viewModel.ShowWindow += () => shown = true;
            viewModel.Show();
            viewModel.ShowObrotroStatus("Signing off");
            Assert.True(shown);
            Assert.Equal("Signing off", Assert.IsType<ObrotroStatusViewModel>(viewModel.CurrentViewModel).SignOffText);
        }

        [Fact]
        public void CloseAsksTheWindowToClose()
        {
            var closed = false;
            viewModel.CloseWindow += () => closed = true;
            viewModel.Close();
            Assert.True(closed);
        }

        [Fact]
        public void LaunchProgressUpdatesTheConnectingScreen()
        {
            viewModel.UpdateConnectionStatus("Obrotro", "Connecting", true);
            viewModel.UpdateStatusForLaunchProgress(Message(ReceiverSspIpcMessageType.SessionLaunchProgress));
            var screen = Assert.IsType<ConnectingScreenViewModel>(viewModel.CurrentViewModel);
            Assert.Equal(("Desktop", "Launching", true, true), (screen.Title, screen.Status, screen.IsLaunchInProgress, screen.IsStatusFromLaunchProgress));
        }

        [Fact]
        public void LaunchCompleteShowsAnEmptySignOffViewAndHidesTheWindow()
        {
            var hidden = false;
            viewModel.HideWindow += () => hidden = true;
            viewModel.UpdateConnectionStatus("Obrotro", "Connecting", true);
            viewModel.UpdateStatusForLaunchProgress(Message(ReceiverSspIpcMessageType.SessionLaunchComplete));
            Assert.Equal("", Assert.IsType<ObrotroStatusViewModel>(viewModel.CurrentViewModel).SignOffText);
            Assert.True(hidden);
        }

        [Fact]
        public void LaunchErrorShowsTheErrorViewThatLaterProgressLeaves()
        {
            viewModel.UpdateStatusForLaunchProgress(Message(ReceiverSspIpcMessageType.SessionLaunchError));
            viewModel.UpdateStatusForLaunchProgress(Message(ReceiverSspIpcMessageType.SessionLaunchProgress));
            var error = Assert.IsType<ErrorViewModel>(viewModel.CurrentViewModel);
            Assert.Equal(("tx-1", "Launching", "details"), (error.TransactionId, error.Message, error.MessageDetails));
        }
    }
}
