// Stand-in for what net48 lacks: NamedPipeServerStreamAcl.Create, which the later frameworks have;
// net48's NamedPipeServerStream constructor takes the PipeSecurity itself.
using System.IO;
using System.Security.AccessControl;

namespace System.IO.Pipes
{
    public static class NamedPipeServerStreamAcl
    {
        public static NamedPipeServerStream Create(string pipeName, PipeDirection direction, int maxNumberOfServerInstances, PipeTransmissionMode transmissionMode, PipeOptions options, int inBufferSize, int outBufferSize, PipeSecurity pipeSecurity, HandleInheritability inheritability, PipeAccessRights additionalAccessRights)
        {
            return new NamedPipeServerStream(pipeName, direction, maxNumberOfServerInstances, transmissionMode, options, inBufferSize, outBufferSize, pipeSecurity, inheritability, additionalAccessRights);
        }
    }
}
