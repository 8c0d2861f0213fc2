/*
 * Declares the Win32 CreateFile entry point in kernel32 with the access, share and creation
 * constants its callers pass to it. The opened handle comes back as a SafeFileHandle, which closes
 * itself.
 */
namespace GenericHid
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Microsoft.Win32.SafeHandles;

    internal sealed class FileIO
    {
        internal const int FILE_SHARE_READ = 1;
        internal const int FILE_SHARE_WRITE = 2;
        internal const uint GENERIC_READ = 2147483648u;
        internal const int GENERIC_WRITE = 1073741824;
        internal const int INVALID_HANDLE_VALUE = -1;
        internal const int OPEN_EXISTING = 3;
        /// <summary>
        /// SetLastError lets callers read the failure code with Marshal.GetLastWin32Error when the
        /// returned handle is invalid.
        /// </summary>
        [DllImport("kernel32.dll", CharSet=CharSet.Auto, SetLastError=true)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, int dwShareMode, IntPtr lpSecurityAttributes, int dwCreationDisposition, int dwFlagsAndAttributes, int hTemplateFile);
    }
}
