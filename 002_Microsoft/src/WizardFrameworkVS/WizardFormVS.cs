namespace Microsoft.WizardFrameworkVS
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Microsoft.VisualStudio.Shell.Interop;
    using Microsoft.VisualStudio.VSHelp;
    using Microsoft.WizardFramework;
    using Microsoft.WizardFrameworkVS.Properties;
    using VSLangProj80;

    using Exception = System.Exception;
    using Help = Microsoft.VisualStudio.VSHelp.Help;
    using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
    using VsWebSite;

    [ComVisible(false)]
    public class WizardFormVS : WizardForm, EnvDTE.IDTWizard
    {
        // VS environment color identifiers
        const int VsColorGrayText = -177;
        const int VsColorButtonText = -178;

        IServiceProvider _serviceProvider = null;

        // Indicates whether InitializeComponent code executed successfully
        bool _initializedComponent = false;

        EnvDTE._DTE _app = null;

        #region IDTWizard

        /// <summary>
        /// _app must be set before Launch, because Launch re-runs Initialize, which builds the
        /// service provider from _app.
        /// </summary>
        void EnvDTE.IDTWizard.Execute(
            object app,
            int hwndOwner,
            ref object[] ContextParams,
            ref object[] CustomParams,
            ref EnvDTE.wizardResult retval)
        {
            _app = (EnvDTE._DTE)app;
            this.Launch(app, hwndOwner, ref ContextParams, ref CustomParams, ref retval);
        }

        [CLSCompliant(false)]
        protected virtual void Launch(
            object app,
            int hwndOwner,
            ref object[] ContextParams,
            ref object[] CustomParams,
            ref EnvDTE.wizardResult retval)
        {
            this.Launch();
        }

        /// <summary>
        /// Launches the wizard.
        /// </summary>
        public virtual void Launch()
        {
            Win32HwndWrapper vsWindow = null; // Wrap a IWin32Window object around an hwnd
            IVsUIShell shell = null; // Used to enable/disable all modeless dialogs

            // Re-run here so a DTE supplied through IDTWizard.Execute after construction still
            // yields a service provider.
            this.Initialize();

            try
            {
                if (this.ServiceProvider != null)
                {
                    shell = this.ServiceProvider.GetService(typeof(IVsUIShell)) as IVsUIShell;

                    if (shell != null)
                    {
                        // Get the hwnd of the owner dialog.
                        IntPtr hwnd = IntPtr.Zero;
                        int hr = shell.GetDialogOwnerHwnd(out hwnd);
                        // With no usable owner hwnd, vsWindow stays null and the dialog starts
                        // without an owner.
                        if (NativeMethods.Succeeded(hr) && hwnd != IntPtr.Zero)
                        {
                            vsWindow = new Win32HwndWrapper(hwnd);
                        }

                        // Disable all modeless dialogs
                        hr = shell.EnableModeless(0);
                    }
                }

                // Call the Start method of the base class to fire up the dialog
                this.Start(vsWindow);
            }
            finally
            {
                // Modeless dialogs are re-enabled only when the shell was obtained, even if Start
                // throws.
                if (shell != null)
                {
                    // Enable all modeless dialogs
                    shell.EnableModeless(1);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardFormVS"/> class.
        /// </summary>
        /// <remarks>Create a <see cref="WizardFormVS"/> object without a parent window.</remarks>
        public WizardFormVS()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardFormVS"/> class.
        /// </summary>
        /// <param name="serviceProvider"> VS Object that provides access to services exposed by a different object.</param>
        public WizardFormVS(IServiceProvider serviceProvider)
        {
            this._app = (EnvDTE._DTE)serviceProvider.GetService(typeof(EnvDTE._DTE));

            if (this._app != null)
            {
                // Resources.Culture is static, so this sets the language of every resource lookup
                // in the process, not just this form.
                Resources.Culture = new CultureInfo(this._app.LocaleID);
            }

            this._serviceProvider = serviceProvider;
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardFormVS"/> class.
        /// </summary>
        /// <param name="app"> A DTE object that represent the application.</param>
        /// <remarks>Initialize the object model with an DTE object.</remarks>
        [CLSCompliant(false)]
        public WizardFormVS(EnvDTE._DTE app)
        {
            _app = app;

            if (_app != null)
            {
                Resources.Culture = new CultureInfo(_app.LocaleID);
                // Initialize service Provider
                IOleServiceProvider serviceProv = _app as IOleServiceProvider;
                if (serviceProv != null)
                {
                    this._serviceProvider = new ServiceProvider(serviceProv);
                }
            }

            Initialize();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the service provider.
        /// </summary>
        /// <value>The service provider.</value>
        public IServiceProvider ServiceProvider => this._serviceProvider;
        #endregion

        #region Private helpers
        /// <summary>
        /// When _app is set, this replaces any service provider already stored, including one
        /// passed to the constructor.
        /// </summary>
        void Initialize()
        {
            // Intialization allowed multiple times
            this.InitializeComponent();

            if (this._app == null)
            {
                return;
            }

            // Initialize service Provider
            IOleServiceProvider serviceProv = this._app as IOleServiceProvider;
            if (serviceProv != null)
            {
                this._serviceProvider = new ServiceProvider(serviceProv);
            }
        }

        Font FontFromUIDLGLOGFONT(UIDLGLOGFONT logFont)
        {
            char[] name = new char[logFont.lfFaceName.Length];

            int i = 0;
            // Copies every element of the fixed-size face-name array into the name.
            foreach (ushort ch in logFont.lfFaceName)
            {
                name[i++] = (char)ch;
            }

            string familyName = new string(name);
            // A negative lfHeight gives the character height in pixels, so -12 becomes a 12-pixel
            // font (see GraphicsUnit.Pixel below).
            float fontSize = -logFont.lfHeight;

            FontStyle style = FontStyle.Regular;
            if (logFont.lfItalic > 0)
            {
                style |= FontStyle.Italic;
            }
            if (logFont.lfUnderline > 0)
            {
                style |= FontStyle.Underline;
            }
            if (logFont.lfStrikeOut > 0)
            {
                style |= FontStyle.Strikeout;
            }
            // Weight 400 is normal, so any heavier weight counts as bold, e.g. 600 or 700.
            if (logFont.lfWeight > 400)
            {
                style |= FontStyle.Bold;
            }

            return new Font(familyName, fontSize, style, GraphicsUnit.Pixel, logFont.lfCharSet);
        }
        #endregion

        #region Wizard Form Framework overrides

        // Overridden to provide a GrayText color suitable for current VS environment color
        public sealed override bool GetOrientationPanelBackColor(ref Color color)
        {
            if (_serviceProvider != null)
            {
                IVsUIShell2 uiShell2 = (IVsUIShell2) _serviceProvider.GetService(typeof(IVsUIShell));
                if (uiShell2 != null)
                {
                    uint rgbColor = 0;
                    uiShell2.GetVSSysColorEx(VsColorGrayText, out rgbColor);
                    // The shell returns a Win32 COLORREF (0x00BBGGRR), which FromWin32 reads with
                    // red in the low byte.
                    color = ColorTranslator.FromWin32((int)rgbColor);
                    return true;
                }
            }

            // False tells the caller to keep its own colour.
            return false;
        }

        // Overridden to provide a ButtonText color suitable for current VS environment color
        public sealed override bool GetOrientationPanelForeColor(ref Color color)
        {
            if (_serviceProvider != null)
            {
                IVsUIShell2 uiShell2 = (IVsUIShell2) _serviceProvider.GetService(typeof(IVsUIShell));
                if (uiShell2 != null)
                {
                    uint rgbColor = 0;
                    uiShell2.GetVSSysColorEx(VsColorButtonText, out rgbColor);
                    color = ColorTranslator.FromWin32((int)rgbColor);
                    return true;
                }
            }

            return false;
        }

        // Overridden to provide a font suitable for current VS environment color
        public sealed override bool GetEnvironmentFont(ref Font font)
        {
            if (_serviceProvider != null)
            {
                IUIHostLocale2 hostLocale = _serviceProvider.GetService(typeof(IUIHostLocale)) as IUIHostLocale2;
                if (hostLocale != null)
                {
                    UIDLGLOGFONT[] plogFont = new UIDLGLOGFONT[1];
                    int hr = hostLocale.GetDialogFont(plogFont);
                    if (NativeMethods.Succeeded(hr) && plogFont.Length > 0)
                    {
                        font = FontFromUIDLGLOGFONT(plogFont[0]);
                        return true;
                    }
                }
            }

            return false;
        }

        private bool OnHelp()
        {
            if (this._serviceProvider != null)
            {
                Help help = this._serviceProvider.GetService(typeof(Help)) as Help;
                if (help != null)
                {
                    // The active page's keyword wins over the form-wide keyword. If neither is
                    // set, help falls back to the base handling.
                    if (!string.IsNullOrEmpty(this.ActivePage.HelpKeyword))
                    {
                        help.DisplayTopicFromF1Keyword(this.ActivePage.HelpKeyword);
                        return true;
                    }
                    if (!string.IsNullOrEmpty(this.HelpKeyword))
                    {
                        help.DisplayTopicFromF1Keyword(this.HelpKeyword);
                        return true;
                    }
                }
            }

            return false;
        }

        // Override the WM_HELP message to display contextual help via VSHelp
        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            if (!this.OnHelp())
            {
                base.OnHelpRequested(hevent);
            }
            else
            {
                // Marking the event handled stops the default WM_HELP processing after the topic
                // is shown.
                hevent.Handled = true;
            }
        }

        // Overridden to display contextual help via VSHelp
        protected sealed override void OnHelpButtonClicked(CancelEventArgs e)
        {
            if (this.OnHelp())
            {
                // Cancelling keeps the form from entering its own help-cursor mode once the topic
                // has been shown.
                e.Cancel = true;
            }
            else
            {
                base.OnHelpButtonClicked(e);
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            if (this._initializedComponent)
            {
                return;
            }

            //
            //WizardFormVS
            //
            this.ClientSize = new System.Drawing.Size(669, 425);
            this.Name = "WizardFormVS";
            this.StartPosition = FormStartPosition.CenterParent;

            this._initializedComponent = true;
        }
        #endregion
    }

}
