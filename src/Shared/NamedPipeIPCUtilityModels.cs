namespace Shared
{
    /// <summary>
    /// The kinds of launch message that the receiver sends over the pipe.
    /// </summary>
    public enum ReceiverSspIpcMessageType
    {
        SessionLaunchProgress,
        SessionLaunchError,
        SessionLaunchComplete
    }

    /// <summary>
    /// Deserialized first so the message type can be checked before the full payload is used.
    /// </summary>
    public class NamedPipeBaseMessage
    {
        public ReceiverSspIpcMessageType MessageType;
    }

    /// <summary>
    /// The full launch progress payload; every field may be null if the JSON omits it.
    /// </summary>
    public class ReceiverToSspIpcMessage : NamedPipeBaseMessage
    {
        public string TransactionId;
        public string Message;
        public string MessageDetail;
        public string ResourceName;
    }
}
