/*
 * Declares kernel32 P/Invoke signatures and the Win32 constants passed to or compared against
 * them. CreateFile returns a raw IntPtr handle that the caller owns and must release with
 * CloseHandle.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	internal class NativeMethods
	{
		/// <summary>
		/// Returns the length written without the terminator; if the buffer is too small it returns
		/// the size needed instead, and 0 on failure.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		internal static extern UInt32 GetShortPathName(string szLongPath, System.Text.StringBuilder szShortPath, UInt32 cchBufferSize);

		/// <summary>
		/// GetFileType results are compared against these values.
		/// </summary>
		internal const int FILE_TYPE_DISK = 0x0001;
		internal const int FILE_TYPE_CHAR = 0x0002;
		internal const int FILE_TYPE_PIPE = 0x0003;

		[DllImport("kernel32.dll")]
		internal static extern int GetFileType(IntPtr handle);

		/// <summary>
		/// CreateFile creation disposition: fails rather than creating a file that does not exist.
		/// </summary>
		internal const int OPEN_EXISTING = 3;

		internal const int FILE_ATTRIBUTE_NORMAL = 0x00000080;

		/// <summary>
		/// SetLastError lets a false result be read through Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
		internal static extern bool CloseHandle(IntPtr handle);

		// Create File
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, BestFitMapping = false)]
		internal static extern IntPtr CreateFile(
		   String lpFileName,                               // file name
		   int dwDesiredAccess,                      // access mode
		   int dwShareMode,                          // share mode
		   IntPtr lpSecurityAttributes,             // SD
		   int dwCreationDisposition,                // how to create
		   int dwFlagsAndAttributes,                 // file attributes

		   IntPtr hTemplateFile                      // handle to template file
		   );

		// private ctor
		private NativeMethods() { }
	}
}
