namespace DesktopLock.UI.ViewModels
{
    /// <summary>
    /// Content for the error view: the message, its details and the transaction id to copy.
    /// </summary>
    class ErrorViewModel : ViewModelBase
    {
        private string _transactionId;
        private string _message;
        private string _messageDetails;

        public string TransactionId
        {
            get { return _transactionId; }
            set
            {
                _transactionId = value;
                NotifyPropertyChanged(nameof(TransactionId));
            }
        }

        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                NotifyPropertyChanged(nameof(Message));
            }
        }

        public string MessageDetails
        {
            get { return _messageDetails; }
            set
            {
                _messageDetails = value;
                NotifyPropertyChanged(nameof(MessageDetails));
            }
        }

        public void UpdateError(string transactionId, string message, string messageDetails)
        {
            TransactionId = transactionId;
            Message = message;
            MessageDetails = messageDetails;
        }
    }
}
