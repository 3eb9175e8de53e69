/*
 * View model for the connecting screen, exposing a title, status text and two flags; each setter
 * raises a change notification for the binding. Its two update methods set all four together and
 * differ only in whether the status is marked as coming from receiver launch progress.
 */
using Resource = DesktopLock.Resources.DesktopLock;

namespace DesktopLock.UI.ViewModels
{
    class ConnectingScreenViewModel : ViewModelBase
    {
        private string _title;
        private string _status;
        private bool _isLaunchInProgress;
        private bool _isStatusFromLaunchProgress;

        /// <summary>
        /// Fixed resource text, so these raise no change notifications.
        /// </summary>
        public string ConnectingText => Resource.DesktopLockStartScreenTitle;

        public string CancelButtonText => Resource.CancelButtonText;

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged(nameof(Title));
            }
        }

        public string Status
        {
            get { return _status; }
            set
            {
                _status = value;
                NotifyPropertyChanged(nameof(Status));
            }
        }

        public bool IsLaunchInProgress
        {
            get { return _isLaunchInProgress; }
            set
            {
                _isLaunchInProgress = value;
                NotifyPropertyChanged(nameof(IsLaunchInProgress));
            }
        }

        public bool IsStatusFromLaunchProgress
        {
            get { return _isStatusFromLaunchProgress; }
            set
            {
                _isStatusFromLaunchProgress = value;
                NotifyPropertyChanged(nameof(IsStatusFromLaunchProgress));
            }
        }

        public void UpdateStatus(string title, string status, bool isLaunchInProgress)
        {
            Title = title;
            Status = status;
            IsLaunchInProgress = isLaunchInProgress;
            // Plain status updates always clear the launch-progress mark.
            IsStatusFromLaunchProgress = false;
        }

        public void UpdateStatusForLaunchProgress(string title, string status, bool isLaunchInProgress)
        {
            // Order matters: UpdateStatus clears the mark first and it is then set true, so one
            // call raises five notifications and ends with the mark set.
            UpdateStatus(title, status, isLaunchInProgress);
            IsStatusFromLaunchProgress = true;
        }
    }
}
