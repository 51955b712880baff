/*
 * Declares the kernel32 calls used for named mutexes and for reading and writing INI values, all
 * with Unicode strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace VellaNoSvc
{
	public class Win32Calls
	{
		/// <summary>
		/// The Win32 code GetLastError gives when CreateMutex opens a mutex that already exists.
		/// SetLastError on that import lets Marshal.GetLastWin32Error read it.
		/// </summary>
		public const int ERROR_ALREADY_EXISTS = 183; // already exist

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CreateMutex",SetLastError=true)]
		public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, string lpName);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "ReleaseMutex")]
		public static extern bool ReleaseMutex(IntPtr hMutex);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, EntryPoint = "CloseHandle",SetLastError=true)]
		public static extern bool CloseHandle(IntPtr hObject);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		public static extern bool WritePrivateProfileString(string section, string key, string val, string filePath);

		/// <summary>
		/// Copies the value, or def when the key is missing, into retVal, truncated to size
		/// characters, and returns the number of characters copied.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
	}
}
