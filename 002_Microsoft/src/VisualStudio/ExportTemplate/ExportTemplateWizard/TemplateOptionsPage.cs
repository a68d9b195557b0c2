/*
 * Collects a template's name, description, icon, preview image and two checkbox options, and
 * writes each value into the wizard's shared user data as soon as its control changes. The
 * constructor seeds a default output zip path from the exported templates directory and the
 * "TemplateName" user data, and asks the DTE's service provider for IVsUIShell2. Edits to the name
 * re-validate it, recompute "OutputLocation" and enable or disable Finish. The browse buttons go
 * through BrowseForImageFile, which shows the shell's open-file dialog and fills a text box whose
 * TextChanged handler then stores the path.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;
using System.ComponentModel;
using Microsoft.WizardFramework;
using System.IO;
using System.Reflection;
using System.Resources;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
    /// <summary>
    /// Just a normal wizard page.  Utilized in the WizardForm!  
    /// </summary>
    [ComVisible(false)]
    public class TemplateOptionsPage : WizardPage
    {
        #region Fields (3)

        /// <summary>
        /// Stays null when the QueryService call in the constructor fails; BrowseForImageFile then
        /// shows an error box instead of a dialog.
        /// </summary>
        private IVsUIShell2 vsUIShell2 = null;
        /// <summary>
        /// Supplies the open-file dialog's filter and title strings in BrowseForImageFile.
        /// </summary>
        private System.ComponentModel.ComponentResourceManager resources;
        /// <summary>
        /// Empty until the first browse, then set to the Visual Studio or Personal folder, and
        /// afterwards to the folder of each picked file, shared by both browse buttons.
        /// </summary>
        private string iconBrowseStartPath = String.Empty;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// The constructor.  Initializes all of hte wizard page to default strings.
        /// </summary>
        public TemplateOptionsPage(WizardForm parentForm, WizardPage parentPage)
            : base(parentForm, parentPage)
        {
            // Must run first: every control used below is created here.
            InitializeComponent();
            this.resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateOptionsPage));

            // The parent form must have stored the automation object under "DTE"; it is used below
            // as an OLE service provider.
            EnvDTE.DTE dte = (EnvDTE.DTE)parentForm.GetUserData("DTE");

            // The output location is written after this, so any text the name handler may have put
            // in txtOutputLocation is replaced by the default path.
            txtTemplateName.Text = "";

            string templatesDir = TemplateWizardForm.GetExportedTemplatesDirectory();
            // For a templates directory "C:\T" and a "TemplateName" of "App", this yields
            // "C:\T\App.zip".
            string zipPath = Path.Combine(templatesDir, (string)Wizard.GetUserData("TemplateName") + ".zip");

            txtOutputLocation.Text = zipPath;
            // Stored now so "OutputLocation" is set even if the user never edits the name.
            Wizard.SetUserData("OutputLocation", zipPath);

            // Get the DTE interface
            Microsoft.VisualStudio.OLE.Interop.IServiceProvider provider = dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

            // Create GUIDs
            Guid UISHELL2Guid = typeof(IVsUIShell2).GUID;
            // The service is looked up by IVsUIShell's GUID, while the interface returned is
            // IVsUIShell2.
            Guid sidUIShell = typeof(IVsUIShell).GUID;
            IntPtr pUnk = IntPtr.Zero;
            // Query for the object.
            int hr = provider.QueryService(ref sidUIShell,
                                           ref UISHELL2Guid, out pUnk);
            // On any other result vsUIShell2 keeps its null value.
            if (hr == Microsoft.VisualStudio.VSConstants.S_OK)
            {
                // The runtime wrapper holds its own reference, so the raw pointer from
                // QueryService is released right after wrapping.
                vsUIShell2 =
                    (IVsUIShell2)Marshal.GetObjectForIUnknown(pUnk);
                // Release the IUnknown
                Marshal.Release(pUnk);
            }
        }

        #endregion Constructors

        #region Methods (12)

        // Public Methods (1) 

        /// <summary>
        /// Resets the wizard text as necessary.
        /// </summary>
        public override void OnActivated()
        {


            // Refills the name from the project when the box is empty or when another page has set
            // the "ResetTemplateNameText" flag.
            if (txtTemplateName.Text.Length == 0 || (bool)Wizard.GetUserData("ResetTemplateNameText"))
            {                
                txtTemplateName.Text = TemplateWizardForm.GetSimpleProjectName((EnvDTE.Project)Wizard.GetUserData("Project"));
            }

            //Always reset the user data to false so if the user clicks the options page before adding a new project in the TemplateWizard
            //ResetTemplateNameText is still false, and the txtTemplateName.Text won't be mistakenly cleared.
            Wizard.SetUserData("ResetTemplateNameText", false);
        }

        // Protected Methods (1) 

        /// <summary>
        /// Disposes of any used memory in the wizard page!
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        // Private Methods (10) 

        private void chkAutoImport_CheckedChanged(object sender, EventArgs e)
        {
            // Fires only on a change; the checked default is set in InitializeComponent before
            // this handler is attached, so "AutoImport" is written only once the user toggles the
            // box.
            Wizard.SetUserData("AutoImport", this.chkAutoImport.Checked);
        }

        private void chkDisplayExplorerOnZipOutputDirectory_CheckedChanged(object sender, EventArgs e)
        {
            // Same as the auto-import box: "ExplorerOnZip" is written only after the user toggles
            // it.
            Wizard.SetUserData("ExplorerOnZip", this.chkDisplayExplorerOnZipOutputDirectory.Checked);
        }

        private void txtTemplateDescription_TextChanged(object sender, EventArgs e)
        {
            Wizard.SetUserData("TemplateDescription", txtTemplateDescription.Text);
        }

        /// <summary>
        /// Runs on every keystroke; checks run in order empty, illegal file name, then full path
        /// length, and the first failure disables Finish.
        /// </summary>
        private void txtTemplateName_TextChanged(object sender, EventArgs e)
        {
            // "Strings" resources give the error texts that replace the output path while the name
            // is invalid.
            ResourceManager resourceManager = new ResourceManager("Strings", Assembly.GetExecutingAssembly());
            if (String.IsNullOrEmpty(this.txtTemplateName.Text))
            {
                this.Wizard.EnableButton(Microsoft.WizardFramework.ButtonType.Finish, false);
                this.txtOutputLocation.Text = resourceManager.GetString("nameMakesBadPath");
            }
            else if (TemplateWizardForm.IsIllegalFileName(this.txtTemplateName.Text))
            {
                // The read-only output box shows the error text in place of a path.
                this.Wizard.EnableButton(Microsoft.WizardFramework.ButtonType.Finish, false);
                this.txtOutputLocation.Text = resourceManager.GetString("nameMakesBadPath");
            }
            else
            {
                string outputLocation = TemplateWizardForm.GetExportedTemplatesDirectory();
                // Path.Combine inserts a separator if needed, so "C:\T" and "App" give
                // "C:\T\App.zip".
                outputLocation = Path.Combine(outputLocation, this.txtTemplateName.Text + ".zip");

                // The limit counts the whole path: a 240-character directory plus a 10-character
                // name gives 240 + 1 + 10 + 4 = 255, which passes, and one more character fails.
                if (outputLocation.Length > 255)
                {
                    this.Wizard.EnableButton(Microsoft.WizardFramework.ButtonType.Finish, false);
                    this.txtOutputLocation.Text = resourceManager.GetString("nameTooLong");
                }
                else
                {
                    // User data changes only for valid names; while Finish is disabled, the last
                    // valid name and path stay stored.
                    Wizard.SetUserData("TemplateName", this.txtTemplateName.Text);
                    Wizard.SetUserData("OutputLocation", outputLocation);

                    this.txtOutputLocation.Text = outputLocation;
                    this.Wizard.EnableButton(Microsoft.WizardFramework.ButtonType.Finish, true);
                }

            }
        }

        private void txtTemplateIcon_TextChanged(object sender, EventArgs e)
        {
            Wizard.SetUserData("IconPath", txtTemplateIcon.Text);
        }

        private void txtPreviewImage_TextChanged(object sender, EventArgs e)
        {
            Wizard.SetUserData("PreviewImagePath", txtPreviewImage.Text);
        }

        private void btnBrowsePreviewImage_Click(object sender, EventArgs e)
        {
            string tempPath;
            // The text box is updated only when a file was picked, and its TextChanged handler
            // then stores "PreviewImagePath".
            if (BrowseForImageFile(out tempPath))
            {
                this.txtPreviewImage.Text = tempPath;
            }
        }

        private void btnBrowseIcon_Click(object sender, EventArgs e)
        {
            string tempPath;
            if (BrowseForImageFile(out tempPath))
            {
                // Setting the text fires txtTemplateIcon_TextChanged, which stores "IconPath".
                this.txtTemplateIcon.Text = tempPath;
            }

        }

        /// <summary>
        /// Browses for an image file through the Open File Dialog
        /// </summary>
        /// <param name="path">Sets the path that the image file browsed for is at.</param>
        /// <returns>True if a file was selected or false otherwise.</returns>
        private bool BrowseForImageFile(out string path)
        {
            // Stays null on every path that returns false.
            path = null;
            ResourceManager resourceManager = new ResourceManager("Strings", Assembly.GetExecutingAssembly());
            // The start folder is worked out once, then reused and updated by later browses.
            if (String.IsNullOrEmpty(this.iconBrowseStartPath))
            {
                string rootDir = String.Empty;
                //  Get the Visual Studio Root Directory
                rootDir = ExportTemplatePackage.GetVisualStudioDirectory();

                // Valid root directory?
                if (String.IsNullOrEmpty(rootDir))
                {
                    // Falls back to the Personal (My Documents) folder when no Visual Studio
                    // directory is found.
                    rootDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

                // Set the default icon start path to the VS Directory or My Documents
                this.iconBrowseStartPath = rootDir;
            }

            // If the VS IDE interface was found, use it. 
            if (vsUIShell2 != null)
            {
                // Set title and filter
                string filter = (string)resources.GetObject("openFileDialog.Filter");
                string title = (string)resources.GetObject("openFileDialog.Title");

                try
                {
                    // Failure results from the dialog arrive here as a COMException thrown by
                    // GetOpenFileNameFromVSShell.
                    string pszLocation = GetOpenFileNameFromVSShell(vsUIShell2, title, filter, this.iconBrowseStartPath);

                    try
                    {
                        // If FileInfo cannot parse the returned name, the exception is swallowed
                        // and the method falls through to return false with path still null.
                        this.iconBrowseStartPath = new FileInfo(pszLocation).Directory.FullName;
                        path = pszLocation;
                        return true;
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (COMException e)
                {
                    // A cancelled dialog ends without a message; any other COM error is shown to
                    // the user.
                    if (e.ErrorCode != Microsoft.VisualStudio.VSConstants.OLE_E_PROMPTSAVECANCELLED)
                    {
                        // We want to show these errors...
                        string appTitle = resourceManager.GetString("appTitle");
                        MessageBox.Show(e.Message, appTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // No shell interface was obtained, so no dialog can open; the user is told to
                // reinstall instead.
                string appTitle = resourceManager.GetString("appTitle");
                MessageBox.Show(resourceManager.GetString("ReinstallVS"), appTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        private string GetOpenFileNameFromVSShell(IVsUIShell2 vsUIShell2, string title, string filter, string initialDirectory)
        {
            // Length in characters; the buffer below is twice this in bytes because each UTF-16
            // character takes two.
            int dwLen = 256;
            IntPtr filenameBuffer = IntPtr.Zero;
            string selectedFileName = null;
            try
            {
                // Allocate and initialise a buffer for the filename
                filenameBuffer = Marshal.AllocCoTaskMem(dwLen * 2);
                // Zeroing the buffer makes PtrToStringUni read an empty string if the dialog
                // writes nothing.
                for (int i = 0; i < dwLen * 2; i++)
                {
                    Marshal.WriteByte(new System.IntPtr(filenameBuffer.ToInt64() + i), 0);
                }
                VSOPENFILENAMEW[] openInfo = new VSOPENFILENAMEW[1];

                // In VSOPENFILENAMEW - set:
                //		pwzDlgTitle = Title of the Dialog
                //		dwHelpTopic = F1 help topic for this dialog
                //		pwzInitialDir = Initial Directory to browse
                //		hwndOwner = Who owns this dialog (need the parent handle here)
                //		pwzFileName = File name buffer
                //		nMaxFileName = Size of File Buffer
                //		pwzFilter = File filter string
                //		nFilterIndex = Initial file filter
                //		lStructSize = Size of this structure

                openInfo[0].pwzDlgTitle = title;
                openInfo[0].pwzFileName = filenameBuffer;
                openInfo[0].pwzInitialDir = initialDirectory;
                // Owning the dialog by this page's window keeps it modal to the wizard.
                openInfo[0].hwndOwner = this.Handle;
                // Given in characters, matching dwLen rather than the byte size of the buffer.
                openInfo[0].nMaxFileName = (uint)dwLen;
                openInfo[0].lStructSize = (uint)Marshal.SizeOf(typeof(VSOPENFILENAMEW));
                openInfo[0].dwHelpTopic = 0;
                openInfo[0].dwFlags = 0;
                openInfo[0].nFileExtension = 0;
                openInfo[0].nFileOffset = 0;
                openInfo[0].nFilterIndex = 0;

                // Create filter w/ double-null termination
                filter = filter.Replace('|', '\0') + "\0";
                openInfo[0].pwzFilter = filter;

                // The shell writes the chosen path into filenameBuffer.
                int hr = vsUIShell2.GetOpenFileNameViaDlgEx(openInfo, null);

                if (hr < 0)
                {
                    // Turns the failure code into an exception, which BrowseForImageFile catches
                    // as a COMException.
                    Marshal.ThrowExceptionForHR(hr);
                }

                selectedFileName = Marshal.PtrToStringUni(filenameBuffer);
            }
            finally
            {
                // The unmanaged buffer is freed in every case, including when the dialog throws.
                if (filenameBuffer != IntPtr.Zero)
                    Marshal.FreeCoTaskMem(filenameBuffer);
            }
            return selectedFileName;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer container disposed in Dispose; InitializeComponent as shown does not assign it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateOptionsPage));
            this.MainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblTemplateName = new System.Windows.Forms.Label();
            this.txtTemplateName = new System.Windows.Forms.TextBox();
            this.lblTemplateDescription = new System.Windows.Forms.Label();
            this.txtTemplateDescription = new System.Windows.Forms.TextBox();
            this.lblTemplateIcon = new System.Windows.Forms.Label();
            this.txtTemplateIcon = new System.Windows.Forms.TextBox();
            this.btnBrowseIcon = new System.Windows.Forms.Button();
            this.lblPreviewImage = new System.Windows.Forms.Label();
            this.txtPreviewImage = new System.Windows.Forms.TextBox();
            this.btnBrowsePreviewImage = new System.Windows.Forms.Button();
            this.lblOutputLocation = new System.Windows.Forms.Label();
            this.txtOutputLocation = new System.Windows.Forms.TextBox();
            this.chkAutoImport = new System.Windows.Forms.CheckBox();
            this.chkDisplayExplorerOnZipOutputDirectory = new System.Windows.Forms.CheckBox();
            this.MainTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainTableLayoutPanel
            // 
            resources.ApplyResources(this.MainTableLayoutPanel, "MainTableLayoutPanel");
            this.MainTableLayoutPanel.Name = "MainTableLayoutPanel";
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.MainTableLayoutPanel.Controls.Add(this.lblTemplateName, 0, 0);
            this.MainTableLayoutPanel.Controls.Add(this.txtTemplateName, 0, 1);
            this.MainTableLayoutPanel.Controls.Add(this.lblTemplateDescription, 0, 2);
            this.MainTableLayoutPanel.Controls.Add(this.txtTemplateDescription, 0, 3);
            this.MainTableLayoutPanel.Controls.Add(this.lblTemplateIcon, 0, 4);
            this.MainTableLayoutPanel.Controls.Add(this.txtTemplateIcon, 0, 5);
            this.MainTableLayoutPanel.Controls.Add(this.btnBrowseIcon, 1, 5);
            this.MainTableLayoutPanel.Controls.Add(this.lblPreviewImage, 0, 6);
            this.MainTableLayoutPanel.Controls.Add(this.txtPreviewImage, 0, 7);
            this.MainTableLayoutPanel.Controls.Add(this.btnBrowsePreviewImage, 1, 7);
            this.MainTableLayoutPanel.Controls.Add(this.lblOutputLocation, 0, 8);
            this.MainTableLayoutPanel.Controls.Add(this.txtOutputLocation, 0, 9);
            this.MainTableLayoutPanel.Controls.Add(this.chkAutoImport, 0, 10);
            this.MainTableLayoutPanel.Controls.Add(this.chkDisplayExplorerOnZipOutputDirectory, 0, 11);
            // 
            // lblTemplateName
            // 
            resources.ApplyResources(this.lblTemplateName, "lblTemplateName");
            this.MainTableLayoutPanel.SetColumnSpan(this.lblTemplateName, 2);
            this.lblTemplateName.Name = "lblTemplateName";
            // 
            // txtTemplateName
            // 
            resources.ApplyResources(this.txtTemplateName, "txtTemplateName");
            this.MainTableLayoutPanel.SetColumnSpan(this.txtTemplateName, 2);
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.TextChanged += new System.EventHandler(this.txtTemplateName_TextChanged);
            // 
            // lblTemplateDescription
            // 
            resources.ApplyResources(this.lblTemplateDescription, "lblTemplateDescription");
            this.MainTableLayoutPanel.SetColumnSpan(this.lblTemplateDescription, 2);
            this.lblTemplateDescription.Name = "lblTemplateDescription";
            // 
            // txtTemplateDescription
            // 
            resources.ApplyResources(this.txtTemplateDescription, "txtTemplateDescription");
            this.MainTableLayoutPanel.SetColumnSpan(this.txtTemplateDescription, 2);
            this.txtTemplateDescription.Name = "txtTemplateDescription";
            this.txtTemplateDescription.TextChanged += new System.EventHandler(this.txtTemplateDescription_TextChanged);
            // 
            // lblTemplateIcon
            // 
            resources.ApplyResources(this.lblTemplateIcon, "lblTemplateIcon");
            this.MainTableLayoutPanel.SetColumnSpan(this.lblTemplateIcon, 2);
            this.lblTemplateIcon.Name = "lblTemplateIcon";
            // 
            // txtTemplateIcon
            // 
            resources.ApplyResources(this.txtTemplateIcon, "txtTemplateIcon");
            this.txtTemplateIcon.Name = "txtTemplateIcon";
            this.txtTemplateIcon.TextChanged += new System.EventHandler(this.txtTemplateIcon_TextChanged);
            // 
            // btnBrowseIcon
            // 
            resources.ApplyResources(this.btnBrowseIcon, "btnBrowseIcon");
            this.btnBrowseIcon.Name = "btnBrowseIcon";
            this.btnBrowseIcon.Click += new System.EventHandler(this.btnBrowseIcon_Click);
            // 
            // lblPreviewImage
            // 
            resources.ApplyResources(this.lblPreviewImage, "lblPreviewImage");
            this.MainTableLayoutPanel.SetColumnSpan(this.lblPreviewImage, 2);
            this.lblPreviewImage.Name = "lblPreviewImage";
            // 
            // txtPreviewImage
            // 
            resources.ApplyResources(this.txtPreviewImage, "txtPreviewImage");
            this.txtPreviewImage.Name = "txtPreviewImage";
            this.txtPreviewImage.TextChanged += new System.EventHandler(this.txtPreviewImage_TextChanged);
            // 
            // btnBrowsePreviewImage
            // 
            resources.ApplyResources(this.btnBrowsePreviewImage, "btnBrowsePreviewImage");
            this.btnBrowsePreviewImage.Name = "btnBrowsePreviewImage";
            this.btnBrowsePreviewImage.Click += new System.EventHandler(this.btnBrowsePreviewImage_Click);
            // 
            // lblOutputLocation
            // 
            resources.ApplyResources(this.lblOutputLocation, "lblOutputLocation");
            this.MainTableLayoutPanel.SetColumnSpan(this.lblOutputLocation, 2);
            this.lblOutputLocation.Name = "lblOutputLocation";
            // 
            // txtOutputLocation
            // 
            resources.ApplyResources(this.txtOutputLocation, "txtOutputLocation");
            this.MainTableLayoutPanel.SetColumnSpan(this.txtOutputLocation, 2);
            this.txtOutputLocation.Name = "txtOutputLocation";
            this.txtOutputLocation.ReadOnly = true;
            // 
            // chkAutoImport
            // 
            resources.ApplyResources(this.chkAutoImport, "chkAutoImport");
            this.MainTableLayoutPanel.SetColumnSpan(this.chkAutoImport, 2);
            this.chkAutoImport.Checked = true;
            this.chkAutoImport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAutoImport.Name = "chkAutoImport";
            this.chkAutoImport.CheckedChanged += new System.EventHandler(this.chkAutoImport_CheckedChanged);
            // 
            // chkDisplayExplorerOnZipOutputDirectory
            // 
            resources.ApplyResources(this.chkDisplayExplorerOnZipOutputDirectory, "chkDisplayExplorerOnZipOutputDirectory");
            this.MainTableLayoutPanel.SetColumnSpan(this.chkDisplayExplorerOnZipOutputDirectory, 2);
            this.chkDisplayExplorerOnZipOutputDirectory.Checked = true;
            this.chkDisplayExplorerOnZipOutputDirectory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDisplayExplorerOnZipOutputDirectory.Name = "chkDisplayExplorerOnZipOutputDirectory";
            this.chkDisplayExplorerOnZipOutputDirectory.CheckedChanged += new System.EventHandler(this.chkDisplayExplorerOnZipOutputDirectory_CheckedChanged);
            // 
            // TemplateOptionsPage
            // 
            this.Controls.Add(this.MainTableLayoutPanel);
            this.Name = "TemplateOptionsPage";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            resources.ApplyResources(this, "$this");
            this.MainTableLayoutPanel.ResumeLayout(false);
            this.MainTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Twelve auto-sized rows in two columns: labels and text boxes span both columns, and the
        /// two browse buttons sit in the second column beside their text boxes.
        /// </summary>
        private TableLayoutPanel MainTableLayoutPanel;
        private Label lblTemplateName;
        private TextBox txtTemplateName;
        private Label lblTemplateDescription;
        private TextBox txtTemplateDescription;
        private Label lblTemplateIcon;
        private TextBox txtTemplateIcon;
        private Button btnBrowseIcon;
        private Label lblPreviewImage;
        private TextBox txtPreviewImage;
        private Button btnBrowsePreviewImage;
        private Label lblOutputLocation;
        /// <summary>
        /// Read-only: shows either the computed zip path or the validation error text.
        /// </summary>
        private TextBox txtOutputLocation;
        private CheckBox chkAutoImport;
        private CheckBox chkDisplayExplorerOnZipOutputDirectory;
        #endregion
    }
}
