/*
 * Top-level view model that picks which screen the window shows by replacing CurrentViewModel with
 * a connecting, error or status view model. Status calls reuse the connecting view model when it
 * is current, and receiver messages update or replace it. Show, hide and close requests are passed
 * to the window as events.
 */
using Shared;
using System;

namespace DesktopLock.UI.ViewModels
{
    class DesktopLockUIWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// The window subscribes when it loads; if raised before then, these events do nothing.
        /// </summary>
        public event Action HideWindow;
        public event Action ShowWindow;
        public event Action CloseWindow;

        private ViewModelBase _currentViewModel;
        public ViewModelBase CurrentViewModel
        {
            get { return _currentViewModel; }
            set
            {
                _currentViewModel = value;
                NotifyPropertyChanged(nameof(CurrentViewModel));
            }
        }

        public void UpdateConnectionStatus(string title, string status, bool isLaunchInProgress)
        {
            // After an error or status screen, a fresh connecting view model replaces it.
            if (!(CurrentViewModel is ConnectingScreenViewModel))
            {
                CurrentViewModel = new ConnectingScreenViewModel();
            } 

            (CurrentViewModel as ConnectingScreenViewModel).UpdateStatus(title, status, isLaunchInProgress);
        }

        public void UpdateStatusForLaunchProgress(ReceiverToSspIpcMessage progressInfo)
        {
            if (progressInfo.MessageType == ReceiverSspIpcMessageType.SessionLaunchError)
            {
                UpdateError(progressInfo.TransactionId, progressInfo.ResourceName, progressInfo.Message, progressInfo.MessageDetail);
            }
            else
            {
                // Text is updated only on the connecting screen, with the resource name as title;
                // a Complete message sets in-progress to false, and a progress message that
                // arrives while an error shows changes nothing.
                if (CurrentViewModel is ConnectingScreenViewModel)
                {
                    (CurrentViewModel as ConnectingScreenViewModel).UpdateStatusForLaunchProgress(
                        progressInfo.ResourceName, progressInfo.Message, progressInfo.MessageType == ReceiverSspIpcMessageType.SessionLaunchProgress);
                }

                // On Complete, the status screen replaces the connecting view with empty text, and
                // the window is asked to hide.
                if (progressInfo.MessageType == ReceiverSspIpcMessageType.SessionLaunchComplete)
                {
                    ShowObrotroStatus("");
                    Hide();
                }
            }
        }

        public void UpdateError(string transactionId, string resourceName, string message, string messageDetails)
        {
            var currentViewModel = new ErrorViewModel();
            currentViewModel.UpdateError(transactionId, message, messageDetails);
            // Filled before it is assigned, so the single change notification exposes a complete
            // error.
            CurrentViewModel = currentViewModel;
        }

        public void Hide()
        {
            HideWindow?.Invoke();
        }
        public void Close()
        {
            CloseWindow?.Invoke();
        }
        public void Show()
        {
            ShowWindow?.Invoke();
        }
        internal void ShowObrotroStatus(string status)
        {
            CurrentViewModel = new ObrotroStatusViewModel(status);
        }
    }
}
