// Stand-in for the IDE itself, which this machine lacks: a plain DTE over the project files and
// web-site folders that the user names, and the shell services that the package and the wizard
// forms ask for, each doing its work with Windows Forms and the files on disk.
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Help = Microsoft.VisualStudio.VSHelp.Help;

namespace IdeStandIn
{
    /// <summary>
    /// The IDE's automation object, also its service provider by type and by service GUID.
    /// </summary>
    public class StandInDte : DTE, Microsoft.VisualStudio.OLE.Interop.IServiceProvider, System.IServiceProvider
    {
        static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <param name="ideDirectory">The user's IDE folder; null for the default under the user's documents.</param>
        /// <param name="projectPaths">Project files, or folders that open as web sites.</param>
        public StandInDte(string ideDirectory, params string[] projectPaths)
        {
            IdeDirectory = ideDirectory ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "IdeStandIn");
            StandInSolution solution = new StandInSolution(this, projectPaths);
            Solution = solution;
            UIShell = new StandInUIShell();
            services[typeof(_DTE)] = this;
            services[typeof(DTE)] = this;
            services[typeof(SVsSolution)] = solution;
            services[typeof(IVsShell)] = new StandInShell(this);
            services[typeof(IVsUIShell)] = UIShell;
            services[typeof(IUIHostLocale)] = new StandInHostLocale();
            services[typeof(Help)] = new StandInHelp();
            services[typeof(IMenuCommandService)] = new MenuCommandService(this);
        }

        public string IdeDirectory { get; }

        public StandInUIShell UIShell { get; }

        public int LocaleID => CultureInfo.CurrentUICulture.LCID;

        public string RegistryRoot => @"Software\IdeStandIn\8.0";

        public Solution Solution { get; }

        public object GetService(Type serviceType)
        {
            object service;
            services.TryGetValue(serviceType, out service);
            return service;
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            Guid sid = guidService, iid = riid;
            object service = services.Where(s => s.Key.GUID == sid && sid != Guid.Empty).Select(s => s.Value).FirstOrDefault();
            if (service == null)
            {
                return VSConstants.E_FAIL;
            }
            if (iid != IID_IUnknown && !service.GetType().GetInterfaces().Any(i => i.GUID == iid))
            {
                return VSConstants.E_NOINTERFACE;
            }
            ppvObject = Marshal.GetIUnknownForObject(service);
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// The shell: the user's IDE folder and the registry root; no package here ships a string table.
    /// </summary>
    public class StandInShell : IVsShell
    {
        readonly StandInDte dte;

        public StandInShell(StandInDte dte)
        {
            this.dte = dte;
        }

        public int GetProperty(int propid, out object pvar)
        {
            switch ((__VSSPROPID)propid)
            {
                case __VSSPROPID.VSSPROPID_VisualStudioDir:
                    pvar = dte.IdeDirectory;
                    return VSConstants.S_OK;
                case __VSSPROPID.VSSPROPID_VirtualRegistryRoot:
                    pvar = dte.RegistryRoot;
                    return VSConstants.S_OK;
            }
            pvar = null;
            return VSConstants.E_NOTIMPL;
        }

        public int LoadPackageString(ref Guid guidPackage, uint resid, out string pbstrOut)
        {
            pbstrOut = null;
            return VSConstants.E_FAIL;
        }
    }

    /// <summary>
    /// The UI shell: the owner window for dialogs, modeless state, colours and the open-file dialog.
    /// </summary>
    public class StandInUIShell : IVsUIShell, IVsUIShell2
    {
        /// <summary>The IDE's main window that dialogs are owned by; zero for none.</summary>
        public IntPtr OwnerWindow { get; set; }

        public bool ModelessEnabled { get; private set; } = true;

        public int GetDialogOwnerHwnd(out IntPtr phwnd)
        {
            phwnd = OwnerWindow;
            return VSConstants.S_OK;
        }

        public int EnableModeless(int fEnable)
        {
            ModelessEnabled = fEnable != 0;
            return VSConstants.S_OK;
        }

        public int GetVSSysColorEx(int dwSysColIndex, out uint pdwRGBval)
        {
            // The IDE's colour ids that the wizard forms ask for, answered from the system colours.
            Color color = dwSysColIndex == -177 ? SystemColors.GrayText : dwSysColIndex == -178 ? SystemColors.ControlText : Color.Empty;
            pdwRGBval = (uint)ColorTranslator.ToWin32(color);
            return color.IsEmpty ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        public int GetOpenFileNameViaDlgEx(VSOPENFILENAMEW[] pOpenFileName, string pszHelpTopic)
        {
            VSOPENFILENAMEW info = pOpenFileName[0];
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = info.pwzDlgTitle;
                dialog.Filter = info.pwzFilter.TrimEnd('\0').Replace('\0', '|');
                dialog.InitialDirectory = info.pwzInitialDir;
                if (dialog.ShowDialog(Control.FromHandle(info.hwndOwner)) != DialogResult.OK)
                {
                    return VSConstants.OLE_E_PROMPTSAVECANCELLED;
                }
                char[] name = (dialog.FileName + "\0").ToCharArray();
                Marshal.Copy(name, 0, info.pwzFileName, Math.Min(name.Length, (int)info.nMaxFileName));
            }
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// The host locale: the system's dialog font.
    /// </summary>
    public class StandInHostLocale : IUIHostLocale2
    {
        public int GetDialogFont(UIDLGLOGFONT[] pLOGFONT)
        {
            Font font = SystemFonts.DialogFont;
            ushort[] face = new ushort[32];
            for (int i = 0; i < font.Name.Length && i < face.Length - 1; i++)
            {
                face[i] = font.Name[i];
            }
            pLOGFONT[0].lfFaceName = face;
            pLOGFONT[0].lfHeight = (short)-Math.Round(font.SizeInPoints * 96 / 72);
            pLOGFONT[0].lfWeight = (short)(font.Bold ? 700 : 400);
            pLOGFONT[0].lfItalic = (byte)(font.Italic ? 1 : 0);
            pLOGFONT[0].lfUnderline = (byte)(font.Underline ? 1 : 0);
            pLOGFONT[0].lfStrikeOut = (byte)(font.Strikeout ? 1 : 0);
            pLOGFONT[0].lfCharSet = font.GdiCharSet;
            return VSConstants.S_OK;
        }
    }

    /// <summary>
    /// The help system: there are no help topics here, so it says which keyword was asked for.
    /// </summary>
    public class StandInHelp : Help
    {
        public void DisplayTopicFromF1Keyword(string pszKeyword)
        {
            Console.WriteLine("Help topic requested: " + pszKeyword);
        }
    }
}
