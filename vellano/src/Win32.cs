/*
 * Binds each declaration by name to a system library: advapi32 builds a security descriptor, and
 * kernel32 creates and maps a named file mapping and frees local memory. msvcrt supplies memcpy
 * for copying into a mapped view.
 */
using System;
using System.Runtime.InteropServices;

namespace vellano
{
    /// <summary>
    /// The Windows calls that VellaNoClass uses to publish a card's values in named shared memory.
    /// </summary>
    public class Win32
    {
        public const uint SECURITY_DESCRIPTOR_REVISION = 1;
        public const int PAGE_READWRITE = 0x04;
        /// <summary>
        /// Passed as hFile to CreateFileMapping, this handle asks for a mapping backed by the
        /// paging file instead of a disk file.
        /// </summary>
        public static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_ATTRIBUTES
        {
            /// <summary>
            /// Must hold the structure's size, for example from Marshal.SizeOf, before the
            /// structure is passed.
            /// </summary>
            public int nLength;
            public IntPtr lpSecurityDescriptor;
            /// <summary>
            /// A bool field marshals here as a four-byte Win32 BOOL.
            /// </summary>
            public bool bInheritHandle;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SECURITY_DESCRIPTOR
        {
            /// <summary>
            /// The fields follow the absolute security descriptor layout: revision and size bytes,
            /// control flags, then the owner, group, SACL and DACL pointers.
            /// </summary>
            public byte revision;
            public byte size;
            public short control;
            public IntPtr owner;
            public IntPtr group;
            public IntPtr sacl;
            public IntPtr dacl;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool InitializeSecurityDescriptor(IntPtr pSecurityDescriptor, uint dwRevision);

        [DllImport("advapi32.dll", SetLastError = true)]
        public static extern bool SetSecurityDescriptorDacl(IntPtr pSecurityDescriptor, bool bDaclPresent, IntPtr pDacl, bool bDaclDefaulted);

        /// <summary>
        /// CharSet.Unicode binds the wide-character entry point, and the maximum size is split into
        /// high and low 32-bit halves.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern IntPtr CreateFileMapping(IntPtr hFile, ref SECURITY_ATTRIBUTES lpAttributes, int flProtect, int dwMaximumSizeHigh, int dwMaximumSizeLow, string lpName);

        /// <summary>
        /// A byte count of zero maps the whole mapping; the returned address must be released with
        /// UnmapViewOfFile.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile(IntPtr hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool UnmapViewOfFile(IntPtr lpBaseAddress);

        /// <summary>
        /// memcpy uses the C calling convention, so Cdecl is required; count is in bytes.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr MemCopy(IntPtr dest, IntPtr src, uint count);

        /// <summary>
        /// Returns IntPtr.Zero on success; otherwise it returns the handle it failed to free.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr LocalFree(IntPtr hMem);
    }
}
