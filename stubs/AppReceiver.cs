// Stand-in for the maker's library Dazzle.BaseClassLibrary.Shims: user32's ExitWindowsEx, which
// logs the user off or restarts the machine on Windows only.
using System.Runtime.InteropServices;

namespace Dazzle.BaseClassLibrary.Shims
{
    public static class AppReceiver
    {
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool ExitWindowsEx(uint flags, uint reason);
    }
}
