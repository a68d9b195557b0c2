/*
 * Wraps a raw window handle as an IWin32Window so it can serve as a WinForms dialog owner.
 */
namespace Microsoft.WizardFrameworkVS
{
    using System;
    using System.Windows.Forms;

    class Win32HwndWrapper : IWin32Window
    {
        public Win32HwndWrapper(IntPtr hwnd)
        {
            Handle = hwnd;
        }

        public IntPtr Handle
        {
            get;
            private set;
        }
    }
}
