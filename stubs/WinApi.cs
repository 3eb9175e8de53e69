// Stand-in for the maker's library Dazzle.BaseClassLibrary.Shims: kernel32's
// GetNamedPipeClientProcessId, which exists on Windows only.
using System;
using System.Runtime.InteropServices;

namespace Dazzle.BaseClassLibrary.Shims
{
    public static class WinApi
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool GetNamedPipeClientProcessId(IntPtr pipe, ref int clientProcessId);
    }
}
