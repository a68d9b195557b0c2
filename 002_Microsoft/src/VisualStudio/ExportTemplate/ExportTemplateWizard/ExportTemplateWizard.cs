/*
 * Registers one menu command with the IDE and, when it is invoked, has the solution saved before
 * building and running a branching export wizard. The constructor stores the command id and
 * command in static fields, so each new instance replaces them. The callback gets the DTE through
 * the package's static service lookup and asks the solution to save with a prompt. It stops if
 * that save does not return S_OK. Otherwise it builds a front page with two branch pages, one for
 * item files, references and options and one for project options, then starts the form. Exceptions
 * inside its try are shown in an error message box.
 */
using System;
using System.Runtime.InteropServices;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel.Design;
using EnvDTE;
using Microsoft.WizardFramework;
using Microsoft.VisualStudio.ExportTemplate;
using Microsoft.VisualStudio.Shell.Interop;
using System.Drawing;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
    [Guid("f1e4cfca-4573-4345-8718-7bde2b1f0be8"),
    ProgId("Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard.8.0"),
	ComVisible(true)]
    public class ExportTemplateWizard
    {
        private static CommandID exportTemplateCmdID;
        private static MenuCommand exportTemplateMenuCommand;

        public ExportTemplateWizard(IMenuCommandService menuService)
        {
            try
            {
                // The callback fires only when the shell invokes this exact pair, the package
                // command guid with id 1033.
                exportTemplateCmdID = new CommandID(ExportTemplatePackage.GuidExportTemplatePackageCmd, 1033);
                exportTemplateMenuCommand = new MenuCommand(new EventHandler(ExportTemplatesCallback), exportTemplateCmdID);
                // A null menuService throws here, and the empty catch swallows it, as it does any
                // failure in the two lines above, so the command stays unregistered.
                menuService.AddCommand(exportTemplateMenuCommand);
            }
            catch (Exception)
            {
            }
        }

        internal static void ExportTemplatesCallback(object sender, EventArgs e)
        {
            // Created before the try so the catch can build its error message from the same
            // resource set.
            ResourceManager strings = new ResourceManager("Strings", Assembly.GetExecutingAssembly());
            try
            {
                _DTE dte = (_DTE)ExportTemplatePackage.StaticGetService(typeof(_DTE));
                bool solutionSaveNeeded = false;
                // If dte is null, sp is null too and QueryService throws, which ends in the
                // export-failed message box.
                IServiceProvider sp = dte as IServiceProvider;
                Guid guidService = typeof(IVsSolution).GUID;
                Guid guidSrvRetObj = typeof(SVsSolution).GUID;
                IntPtr pObj = IntPtr.Zero;
                int hr = sp.QueryService(ref guidSrvRetObj, ref guidService, out pObj);
                // When the solution service cannot be obtained, solutionSaveNeeded stays false and
                // the wizard opens without a save prompt.
                if (hr == VSConstants.S_OK)
                {
                    IVsSolution solution = (IVsSolution)Marshal.GetObjectForIUnknown(pObj);
                    // With a null hierarchy the whole solution is saved after a prompt; any result
                    // other than S_OK, such as a cancelled prompt, stops the export.
                    hr = solution.SaveSolutionElement((uint)__VSSLNSAVEOPTIONS.SLNSAVEOPT_PromptSave, null, 0);
                    solutionSaveNeeded = (hr != VSConstants.S_OK); // the solution was not saved - do not export
                    // Balances the reference QueryService added to pObj; the wrapper from
                    // GetObjectForIUnknown holds its own.
                    Marshal.Release(pObj);
                }
                if (!solutionSaveNeeded)
                {
                    TemplateWizardForm form = new TemplateWizardForm();
                    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateOptionsPage));
                    // One bitmap from TemplateOptionsPage's resources serves as the logo of every
                    // page.
                    Bitmap bitmap = (Bitmap)resources.GetObject("TemplateOptionsPage.ExportTemplateWizard");
                    form.Title = strings.GetString("formTitle");
                    form.ShowOrientationPanel = false;
                    form.SetUserData("DTE", dte);
                    TemplateTypePage frontPage = new TemplateTypePage(form, null);
                    frontPage.Id = "someID";
                    frontPage.Headline = strings.GetString("firstPageHeadline");
                    frontPage.Logo = bitmap;
                    form.AddPage(frontPage);
                    BranchPage itemBranchPage = new BranchPage(form, frontPage);
                    itemBranchPage.Id = "BP1";
                    itemBranchPage.Logo = bitmap;
                    frontPage.AddSubPage(itemBranchPage);
                    BranchPage projectBranchPage = new BranchPage(form, frontPage);
                    projectBranchPage.Id = "BP2";
                    projectBranchPage.Logo = bitmap;
                    frontPage.AddSubPage(projectBranchPage);
                    ItemPage itemFilesPage = new ItemPage(form, itemBranchPage);
                    itemFilesPage.Id = "someID2";
                    itemFilesPage.Headline = strings.GetString("itemPageHeadline");
                    itemFilesPage.Logo = bitmap;
                    itemBranchPage.AddSubPage(itemFilesPage);
                    ItemReferencesPage itemRefsPage = new ItemReferencesPage(form, itemBranchPage);
                    itemRefsPage.Id = "someID3";
                    itemRefsPage.Headline = strings.GetString("itemReferencePageHeadline");
                    itemRefsPage.Logo = bitmap;
                    itemBranchPage.AddSubPage(itemRefsPage);
                    TemplateOptionsPage itemOptionsPage = new TemplateOptionsPage(form, itemBranchPage);
                    itemOptionsPage.Id = "someID4";
                    itemOptionsPage.Headline = strings.GetString("optionPageHeadline");
                    itemOptionsPage.Logo = bitmap;
                    itemBranchPage.AddSubPage(itemOptionsPage);
                    TemplateOptionsPage projectOptionsPage = new TemplateOptionsPage(form, projectBranchPage);
                    projectOptionsPage.Id = "someID5";
                    projectOptionsPage.Headline = strings.GetString("optionPageHeadline");
                    projectOptionsPage.Logo = bitmap;
                    projectBranchPage.AddSubPage(projectOptionsPage);
                    // Passes projectBranchPage's id, so this string and that page's Id must stay
                    // equal.
                    frontPage.OnBranchChange("BP2");
                    form.Start();
                }
            }
            catch (Exception ex)
             {
                string title = strings.GetString("appTitle");
                string msg = strings.GetString("exportFailed");
                // The exportFailed resource is used as a format string with the exception message
                // as its only argument.
                msg = String.Format(msg, ex.Message);
                MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
