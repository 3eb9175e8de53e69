using Shared;
using System;
using System.Diagnostics;
using Xunit;

namespace DesktopLock.Tests
{
    public class ReceiverToSspIpcTests
    {
        private readonly ReceiverToSspIpc ipc = new ReceiverToSspIpc();

        [Theory]
        [InlineData(ReceiverSspIpcMessageType.SessionLaunchProgress)]
        [InlineData(ReceiverSspIpcMessageType.SessionLaunchComplete)]
        [InlineData(ReceiverSspIpcMessageType.SessionLaunchError)]
        public void EachMessageIsAnsweredWithItsType(ReceiverSspIpcMessageType type)
        {
            Assert.Equal(type.ToString(), ipc.ProcessNewClientMessage(IntPtr.Zero, $"{{\"MessageType\":\"{type}\",\"Message\":\"Launching\"}}"));
        }

        [Fact]
        public void ErrorMessageMarksTheErrorAsShown()
        {
            ipc.ProcessNewClientMessage(IntPtr.Zero, "{\"MessageType\":\"SessionLaunchError\",\"TransactionId\":\"tx-1\"}");
            Assert.True(DesktopLockUIHandler.IsErrorShown());
        }

        [Theory]
        [InlineData("not json")]
        [InlineData("{\"MessageType\":7}")]
        public void BadOrUnknownMessageEndsTheConnection(string message)
        {
            Assert.Equal(ReceiverSspIpcMessageType.SessionLaunchError.ToString(), ipc.ProcessNewClientMessage(IntPtr.Zero, message));
        }

        [Fact]
        public void UnsignedClientIsRefused()
        {
            Assert.False(ipc.IsClientValid(Process.GetCurrentProcess().Id));
        }
    }
}
