/*
 * Runs a local named-pipe server that accepts a receiver connection, checks the connecting
 * process's file signature and feeds its launch messages to the lock screen. StartServerInSsp
 * builds the pipe's access rules and starts a background task that creates the pipe, waits for a
 * client and gets its process id. That task hands the stream to ValidateClientAndProcessRequest.
 * It reads JSON messages line by line, drops the connection on anything not allowed, and passes
 * each message to ProcessNewClientMessage, which forwards it to DesktopLockUIHandler. Reading
 * continues only while each message is a progress update, and the stream is disposed whenever
 * reading stops.
 */
using Dazzle.Logger;
using Shared;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using UpdaterServiceUtility.Models;
using Newtonsoft.Json;
using Dazzle.BaseClassLibrary.Shims;

namespace DesktopLock
{
    [SupportedOSPlatform("windows")]
    public class ReceiverToSspIpc
    {
        /// <summary>
        /// Message types the read loop accepts; any other type ends the connection without
        /// processing.
        /// </summary>
        public static HashSet<ReceiverSspIpcMessageType> AllowedMsgTypesForUpdaterServiceIpc = new HashSet<ReceiverSspIpcMessageType>
        {
            ReceiverSspIpcMessageType.SessionLaunchProgress,
            ReceiverSspIpcMessageType.SessionLaunchError,
            ReceiverSspIpcMessageType.SessionLaunchComplete
        };

        /// <summary>
        /// Each call creates one pipe instance and serves a single client connection; accepting
        /// another client needs another call.
        /// </summary>
        public void StartServerInSsp()
        {
            NamedPipeServerStream server = null;
            int defaultBufferSize = 0;
            PipeSecurity pipeSecurity = new PipeSecurity();

            var remoteNetworkRule = new PipeAccessRule(
                new SecurityIdentifier(WellKnownSidType.NetworkSid, null),
                PipeAccessRights.FullControl,
                AccessControlType.Deny);// It will deny network access to this named pipe server

            // Local authenticated users may read, write and create new instances, but get no
            // change-permission or ownership rights.
            var remoteAuthenticatedRule = new PipeAccessRule(
                new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
                PipeAccessRights.ReadWrite | PipeAccessRights.CreateNewInstance | PipeAccessRights.ReadAttributes | PipeAccessRights.WriteAttributes | PipeAccessRights.ReadPermissions | PipeAccessRights.ReadExtendedAttributes | PipeAccessRights.WriteExtendedAttributes,
                AccessControlType.Allow);

            // The access list keeps deny entries ahead of allow entries, so the network deny
            // blocks remote clients even though they also match the authenticated-users allow.
            pipeSecurity.AddAccessRule(remoteAuthenticatedRule);
            pipeSecurity.AddAccessRule(remoteNetworkRule);
            try
            {
                // The task is discarded, so this method returns at once. The outer catch only sees
                // failures in starting the task; failures inside it go to the inner handler.
                _ = Task.Run(async () =>
                {
                    try
                    {
                        int clientProcessId = 0;
                        IntPtr namedPipeClientHandle = IntPtr.Zero;

                        Tracer.DesktopLock.Trace("Named pipe server instance created for receiving msgs from Receiver.");
                        // MaxAllowedServerInstances lets several servers with this name exist at
                        // once, so repeated calls do not collide.
                        server = NamedPipeServerStreamAcl.Create(
                            "ReceiverToSspNamedPipe-B975DEC8-A3B8-442F-B9BF-78A827ADDAAC",
                            PipeDirection.InOut,
                            NamedPipeServerStream.MaxAllowedServerInstances,
                            PipeTransmissionMode.Message,// "Message" creates pipe for transfering data to other side using read and write messages (data flow is divided into messages). "Byte" crates pipe for transfering data to other side as a byte stream independently on user defined read and write buffers) 
                            PipeOptions.Asynchronous,
                            defaultBufferSize,
                            defaultBufferSize,
                            pipeSecurity,
                            HandleInheritability.None,
                            0);
                        // Blocks this pool thread until a client opens the pipe.
                        server?.WaitForConnection();
                        namedPipeClientHandle = server.SafePipeHandle.DangerousGetHandle();

                        Tracer.DesktopLock.Trace($"Receiver connected for sending msgs, client handle: {namedPipeClientHandle}");
                        // IsClientValid checks this process id; if it cannot be obtained, the
                        // connection is dropped and the stream disposed.
                        if (!WinApi.GetNamedPipeClientProcessId(namedPipeClientHandle, ref clientProcessId))
                        {
                            Tracer.DesktopLock.Error($"Failed to get client process id for named pipe client handle: {namedPipeClientHandle}");
                            server.Dispose();
                            return;
                        }

                        // Not awaited, so this task ends here and the read loop continues on its
                        // own; it owns the server from here and disposes it.
                        ValidateClientAndProcessRequest(server, namedPipeClientHandle, clientProcessId);
                    }
                    catch (Exception ex)
                    {
                        Tracer.DesktopLock.Error($"Exception occurred in named pipe server loop : {ex}.");
                        server?.Dispose();
                        Tracer.DesktopLock.Trace("SelfService named pipe server instance disposed off successfully.");
                    }
                });
            }
            catch (Exception ex)
            {
                Tracer.DesktopLock.Error($"Exception while creating named pipe server: {ex}.");
            }
        }

        /// <summary>
        /// Owns the server from here on: every exit path, including a rejected client, runs the
        /// finally block that disposes it.
        /// </summary>
        private async Task ValidateClientAndProcessRequest(NamedPipeServerStream server, IntPtr namedPipeClientHandle, int clientProcessId)
        {
            try
            {
                // Messages are read as lines, so each JSON message must sit on its own line.
                var reader = new StreamReader(server);
                if (!IsClientValid(clientProcessId))
                {
                    Tracer.DesktopLock.Trace("Invalid client, no processing needed, disposing off the server instance.");
                    return;
                }

                string clientMessage;
                while (true)
                {
                    // Returns null once the client closes its end, and the blank check below
                    // treats that as a disconnect.
                    clientMessage = await reader.ReadLineAsync();
                    if (string.IsNullOrWhiteSpace(clientMessage))
                    {
                        Tracer.DesktopLock.Trace("Receiver has crashed or got disconnected, disposing off the server instance.");
                        return;
                    }

                    // Only the type is read here; ProcessNewClientMessage parses the full message
                    // again. Text that is not valid JSON throws and ends the connection through
                    // the catch below.
                    ReceiverSspIpcMessageType msgType = JsonConvert.DeserializeObject<NamedPipeBaseMessage>(clientMessage).MessageType;

                    // Check wether received message type is allowed
                    if (!AllowedMsgTypesForUpdaterServiceIpc.Contains(msgType))
                    {
                        Tracer.DesktopLock.Trace($"Receiver has sent unsupported msg type {msgType}, so rejecting request.");
                        return;
                    }

                    string response = ProcessNewClientMessage(namedPipeClientHandle, clientMessage);
                    Tracer.DesktopLock.Trace("Receiver message processed response: " + response);

                    // Only a progress reply keeps reading. For example, Progress, Progress,
                    // Complete gives two UI updates that continue the loop, and then the reply
                    // SessionLaunchComplete breaks out. An unknown type or a parse failure returns
                    // SessionLaunchError and also ends the loop.
                    if (response != ReceiverSspIpcMessageType.SessionLaunchProgress.ToString())
                    {
                        Tracer.DesktopLock.Trace($"Processing of message {msgType} finished, disconnecting now.");
                        break;
                    } 
                }
            }
            catch (Exception ex)
            {
                Tracer.DesktopLock.Error($"Error occurred while processing client request: {ex}.");
            }
            finally
            {
                server?.Dispose();
                Tracer.DesktopLock.Trace("Self service named pipe server instance disposed off successfully.");
            }
        }

        /// <summary>
        /// Checks whether caller of named pipe is signed with Obrotro certificate
        /// </summary>
        /// <param name="clientProcessId"> Clinet process id for which you want to validate</param>
        public bool IsClientValid(int clientProcessId)
        {
            bool isClientValid = false;
            try
            {
                // The client's executable path comes from its main module. If the process has
                // exited or cannot be opened, the call throws and the client counts as invalid.
                using (var clientProcess = System.Diagnostics.Process.GetProcessById(clientProcessId))
                {
                    isClientValid = FileSignatureVerifier.GetFileSignatureVerifier(clientProcess.MainModule.FileName, SignatureVerificationEntity.Receiver).IsObrotroSigned();
                }
            }
            catch (Exception ex)
            {
                Tracer.DesktopLock.Error($"Error occurred while validating client: {ex}.");   
            }
            Tracer.DesktopLock.Trace($"Client valid: {isClientValid}");
            return isClientValid;
        }

        /// <summary>
        /// Returns the enum name of the message type it handled, which the read loop compares as a
        /// string; anything unhandled or failing to parse reports SessionLaunchError.
        /// </summary>
        public string ProcessNewClientMessage(IntPtr namedPipeClientHandle, string clientMessage)
        {
            try
            {
                NamedPipeBaseMessage clientMessageBase = JsonConvert.DeserializeObject<NamedPipeBaseMessage>(clientMessage);
                // The same text is parsed twice: once for the switch and once for the fields
                // passed to the UI.
                var message = JsonConvert.DeserializeObject<ReceiverToSspIpcMessage>(clientMessage);

                Tracer.DesktopLock.Trace($"New client message of type: {clientMessageBase.MessageType}");
                switch (clientMessageBase.MessageType)
                {
                    case ReceiverSspIpcMessageType.SessionLaunchProgress:
                        Tracer.DesktopLock.Trace("Session launch progress update message received:" + clientMessage + ".");
                        // Runs on the pipe reader's thread, not the UI thread.
                        DesktopLockUIHandler.ProcessReceiverProgressInfo(message);
                        return ReceiverSspIpcMessageType.SessionLaunchProgress.ToString();
                    case ReceiverSspIpcMessageType.SessionLaunchComplete:
                        Tracer.DesktopLock.Trace("Session launch progress update complete message received:" + clientMessage + ".");
                        DesktopLockUIHandler.ProcessReceiverProgressInfo(message);
                        return ReceiverSspIpcMessageType.SessionLaunchComplete.ToString();
                    case ReceiverSspIpcMessageType.SessionLaunchError:
                        Tracer.DesktopLock.Trace("Session launch progress update complete message received:" + clientMessage + ".");
                        DesktopLockUIHandler.ProcessReceiverProgressInfo(message);
                        return ReceiverSspIpcMessageType.SessionLaunchError.ToString();
                    default:
                        return ReceiverSspIpcMessageType.SessionLaunchError.ToString();
                }
            }
            catch (Exception ex)
            {
                Tracer.DesktopLock.Trace(
                    $"Error occurred while processing incoming message from the named pipe.",
                    ex);
                return ReceiverSspIpcMessageType.SessionLaunchError.ToString();
            }
        }
    }
}
