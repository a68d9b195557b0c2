// Stand-in for the IDE's shell SDK (Microsoft.VisualStudio, .Shell, .Shell.Interop, .OLE.Interop,
// .VSHelp): only the types and members that the code of this tree calls, written from those
// callers. Each service interface carries its own [Guid], since callers look services up by
// typeof(T).GUID; the stand-in IDE in StandIn/ implements them.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio
{
    public static class VSConstants
    {
        public const int S_OK = 0;
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_NOTIMPL = unchecked((int)0x80004001);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int OLE_E_PROMPTSAVECANCELLED = unchecked((int)0x8004000C);
    }

    public static class ErrorHandler
    {
        public static bool Failed(int hr)
        {
            return hr < 0;
        }
    }
}

namespace Microsoft.VisualStudio.OLE.Interop
{
    [Guid("6d5140c1-7436-11ce-8034-00aa006009fa")]
    public interface IServiceProvider
    {
        int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject);
    }
}

namespace Microsoft.VisualStudio.VSHelp
{
    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a01")]
    public interface Help
    {
        void DisplayTopicFromF1Keyword(string pszKeyword);
    }
}

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// Base of an IDE package: the host sites it, which initializes it; until then it has no
    /// services.
    /// </summary>
    public abstract class Package : IDisposable
    {
        private System.IServiceProvider site;

        /// <summary>
        /// This takes a System.IServiceProvider, unlike the Managed Package Framework's
        /// Package.SetSite, which takes the OLE IServiceProvider; it stores the site and runs
        /// Initialize whenever the site is not null.
        /// </summary>
        public int SetSite(System.IServiceProvider serviceProvider)
        {
            site = serviceProvider;
            if (site != null)
            {
                Initialize();
            }
            return VSConstants.S_OK;
        }

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Only the site is asked, unlike the Managed Package Framework's Package, which first
        /// looks in the services the package added to its own service container; after Dispose, or
        /// before SetSite, this gives null.
        /// </summary>
        protected object GetService(Type serviceType)
        {
            return site == null ? null : site.GetService(serviceType);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dropping the site is all this stub does, unlike the Managed Package Framework's Package,
        /// which also tears down the services and tool windows it created.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                site = null;
            }
        }
    }
}

namespace Microsoft.VisualStudio.Shell.Interop
{
    public enum __VSSPROPID
    {
        VSSPROPID_VisualStudioDir = 1,
        VSSPROPID_VirtualRegistryRoot = 2
    }

    public enum __VSSLNSAVEOPTIONS
    {
        SLNSAVEOPT_PromptSave = 2
    }

    public enum VSDOCUMENTPRIORITY
    {
        DP_Unsupported = 0,
        DP_Standard = 3
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a02")]
    public interface IVsShell
    {
        int GetProperty(int propid, out object pvar);
        int LoadPackageString(ref Guid guidPackage, uint resid, out string pbstrOut);
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a03")]
    public interface SVsSolution
    {
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a04")]
    public interface IVsSolution
    {
        int SaveSolutionElement(uint grfSaveOpts, IVsHierarchy pHier, uint docCookie);
        int GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy);
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a05")]
    public interface IVsHierarchy
    {
        int GetProperty(uint itemid, int propid, out object pvar);
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a06")]
    public interface IVsProject
    {
        int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid);
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a07")]
    public interface IVsSccEnlistmentPathTranslation
    {
        int TranslateProjectPathToEnlistmentPath(string lpszProjectPath, out string pbstrEnlistmentPath, out string pbstrEnlistmentPathUNC);
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a08")]
    public interface IVsUIShell
    {
        int GetDialogOwnerHwnd(out IntPtr phwnd);
        int EnableModeless(int fEnable);
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a09")]
    public interface IVsUIShell2
    {
        int GetVSSysColorEx(int dwSysColIndex, out uint pdwRGBval);
        int GetOpenFileNameViaDlgEx(VSOPENFILENAMEW[] pOpenFileName, string pszHelpTopic);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct VSOPENFILENAMEW
    {
        public uint lStructSize;
        public IntPtr hwndOwner;
        public string pwzDlgTitle;
        public IntPtr pwzFileName;
        public uint nMaxFileName;
        public string pwzInitialDir;
        public string pwzFilter;
        public uint nFilterIndex;
        public ushort nFileOffset;
        public ushort nFileExtension;
        public uint dwHelpTopic;
        public uint dwFlags;
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a0a")]
    public interface IUIHostLocale
    {
    }

    [Guid("4a0f1c2e-8b3d-4e5f-a617-2c9d0e3b5a0b")]
    public interface IUIHostLocale2 : IUIHostLocale
    {
        int GetDialogFont(UIDLGLOGFONT[] pLOGFONT);
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct UIDLGLOGFONT
    {
        public short lfHeight;
        public short lfWeight;
        public byte lfItalic;
        public byte lfUnderline;
        public byte lfStrikeOut;
        public byte lfCharSet;
        public byte lfPitchAndFamily;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public ushort[] lfFaceName;
    }
}
