/*
 * Drives the export-template package end to end inside a StandInDte built over freshly written
 * sample projects. Each test sites an ExportTemplatePackage, invokes its menu command through the
 * IDE's IMenuCommandService, and then inspects or operates the wizard window that opens.
 * RunCommand is the shared harness: a WinForms timer hands the opened form to a callback and
 * closes it afterwards, so the blocking command call can return. AnswerFileDialog uses the same
 * polling idea for the IDE's image picker. The last tests call TemplateWizardForm's static helpers
 * directly, without any window.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using IdeStandIn;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.ExportTemplate;
using Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.WizardFramework;
using Xunit;

namespace Tests
{
    public class ExportTemplateTests
    {
        /// <summary>
        /// Every test that invokes or finds the command uses this one CommandID: the package's
        /// command-set GUID with id 1033.
        /// </summary>
        static readonly CommandID ExportCommand = new CommandID(ExportTemplatePackage.GuidExportTemplatePackageCmd, 1033);

        /// <summary>
        /// Searches the whole control tree below parent and casts the first match. A missing name
        /// throws IndexOutOfRangeException and a control of another type throws
        /// InvalidCastException, so the test fails at that spot.
        /// </summary>
        internal static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true)[0];

        internal static StandInDte Ide(params string[] projects)
        {
            // Each call writes a new sample tree under a random temp folder, so tests never see
            // each other's files. The IDE folder and each project path are rooted there; for
            // example, "App/App.csproj" becomes root/App/App.csproj.
            string root = SampleProjects.Create();
            return new StandInDte(Path.Combine(root, "ide"), projects.Select(p => Path.Combine(root, p)).ToArray());
        }

        /// <summary>Sites the package in the stand-in IDE and clicks its command; drive sees the window that opens.</summary>
        internal static void RunCommand(StandInDte dte, Action<Form> drive)
        {
            using (ExportTemplatePackage package = new ExportTemplatePackage())
            {
                package.SetSite(dte);
                // An exception thrown inside the Tick handler would surface on the message loop
                // rather than in the test, so it is captured here and rethrown after the command
                // returns.
                Exception failure = null;
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    // The newest open form is taken as the window the command opened. Until one
                    // appears the tick simply returns, and the timer fires again 50 ms later.
                    Form open = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (open == null)
                    {
                        return;
                    }
                    // The timer is stopped before drive runs, so a slow or modal callback cannot
                    // let a second tick drive the same form again.
                    timer.Stop();
                    try
                    {
                        drive(open);
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    // drive may already have closed the window, for example through Finish.
                    // Otherwise closing it here lets the command finish so GlobalInvoke can
                    // return.
                    if (!open.IsDisposed && open.Visible)
                    {
                        open.Close();
                    }
                };
                timer.Start();
                // GlobalInvoke returns true only when the command was found and run; the timer
                // ticks while the command's window is up.
                Assert.True(((IMenuCommandService)dte.GetService(typeof(IMenuCommandService))).GlobalInvoke(ExportCommand));
                timer.Dispose();
                if (failure != null)
                {
                    // The captured exception is kept as the inner exception, so its stack trace
                    // still points into drive.
                    throw new Exception(failure.Message, failure);
                }
            }
        }

        [Fact]
        public void SitedPackageRegistersItsCommand()
        {
            StandInDte dte = Ide("App/App.csproj");
            ExportTemplatePackage package = new ExportTemplatePackage();
            // PackageInstance is static: it is null before siting, set by SetSite and cleared
            // again by Dispose, which is why the assertions bracket those two calls.
            Assert.Null(ExportTemplatePackage.PackageInstance);
            package.SetSite(dte);
            Assert.Same(package, ExportTemplatePackage.PackageInstance);
            Assert.NotNull(((IMenuCommandService)dte.GetService(typeof(IMenuCommandService))).FindCommand(ExportCommand));
            package.Dispose();
            Assert.Null(ExportTemplatePackage.PackageInstance);
        }

        [Fact]
        public void CommandOpensTheWizardOrSaysWhyNot()
        {
            Form seen = null;
            RunCommand(Ide("App/App.csproj"), form => seen = form);
            // With one project the wizard opens on TemplateTypePage as its active page.
            Assert.IsType<TemplateWizardForm>(seen);
            Assert.Equal("Export Template Wizard", seen.Text);
            Assert.IsType<TemplateTypePage>(((WizardForm)seen).ActivePage);

            // A solution with no project leaves the option pages without a template name.
            RunCommand(Ide(), form => seen = form);
            // With no project, a different form opens under the same title instead of the wizard.
            Assert.IsNotType<TemplateWizardForm>(seen);
            Assert.Equal("Export Template Wizard", seen.Text);
        }

        [Fact]
        public void FrontPageOffersTheTemplateTypesAndProjects()
        {
            // App has a .csproj file, while Web is only a folder of pages.
            RunCommand(Ide("App/App.csproj", "Web"), form =>
            {
                WizardForm wizard = (WizardForm)form;
                ComboBox projects = Find<ComboBox>(form, "projectsComboBox");
                Assert.Equal(new object[] { "App", "Web" }, projects.Items.Cast<object>());
                // The front page preselects the first project, seeds TemplateName with its name
                // and defaults to a project template, so NextPage is the options page. Choosing an
                // item template routes NextPage through ItemPage instead.
                Assert.Equal("App", wizard.GetUserData("TemplateName"));
                Assert.Equal(true, wizard.GetUserData("ProjectTemplate"));
                Assert.IsType<TemplateOptionsPage>(wizard.NextPage);

                Find<RadioButton>(form, "itemTemplateRadioButton").Checked = true;
                Assert.IsType<ItemPage>(wizard.NextPage);
                Assert.Equal(false, wizard.GetUserData("ProjectTemplate"));

                Find<RadioButton>(form, "projectTemplateRadioButton").Checked = true;
                // Switching to Web, which has no project file, disables the project-template
                // choice and forces the item-template radio on, whatever was checked before. It
                // also replaces TemplateName with "Web" and sets ResetTemplateNameText.
                projects.SelectedIndex = 1;
                Assert.False(Find<RadioButton>(form, "projectTemplateRadioButton").Enabled);
                Assert.True(Find<RadioButton>(form, "itemTemplateRadioButton").Checked);
                Assert.IsType<ItemPage>(wizard.NextPage);
                Assert.Equal("Web", wizard.GetUserData("TemplateName"));
                Assert.Equal(true, wizard.GetUserData("ResetTemplateNameText"));
            });
        }

        /// <summary>
        /// Renders nodes as comma-separated texts, with children in parentheses at any depth; for
        /// example, a Helpers folder holding TextTools.cs gives "Helpers(TextTools.cs)".
        /// </summary>
        static string Tree(TreeNodeCollection nodes) => string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Tree(n.Nodes) + ")" : "")));

        [Fact]
        public void ItemPageShowsTheProjectTreeAndNeedsACheckedLeaf()
        {
            RunCommand(Ide("App/App.csproj", "Web"), form =>
            {
                WizardForm wizard = (WizardForm)form;
                Find<RadioButton>(form, "itemTemplateRadioButton").Checked = true;
                wizard.OnNext();
                TreeView tree = Find<TreeView>(form, "itemsToExportTreeView");
                // MainForm.Designer.cs, the linked Common.cs and the .vspscc file get no node.
                // Next stays disabled until a leaf is checked.
                Assert.Equal("Program.cs,MainForm.cs,Helpers(TextTools.cs)", Tree(tree.Nodes));
                Assert.False(Find<Button>(form, "_btnNext").Enabled);
                tree.Nodes[1].Checked = true;
                Assert.True(Find<Button>(form, "_btnNext").Enabled);
                // Checking a second leaf clears the first, so at most one leaf stays checked.
                tree.Nodes[0].Checked = true;
                Assert.False(tree.Nodes[1].Checked);

                // Another project empties the stored tree, so the page rebuilds it.
                wizard.OnPrevious();
                Find<ComboBox>(form, "projectsComboBox").SelectedIndex = 1;
                wizard.OnNext();
                Assert.Equal("Default.aspx", Tree(Find<TreeView>(form, "itemsToExportTreeView").Nodes));
            });
        }

        [Fact]
        public void ReferencesPageListsReferencesAndWarnsOfNonFrameworkOnes()
        {
            RunCommand(Ide("App/App.csproj", "Web"), form =>
            {
                WizardForm wizard = (WizardForm)form;
                Find<RadioButton>(form, "itemTemplateRadioButton").Checked = true;
                wizard.OnNext();
                Find<TreeView>(form, "itemsToExportTreeView").Nodes[0].Checked = true;
                wizard.OnNext();
                ListView references = Find<ListView>(form, "referencesListView");
                // References appear in the order the project file lists them, and the warning
                // label starts hidden.
                Assert.Equal(new[] { "System", "Widgets, Version=1.2.0.0, Culture=neutral, PublicKeyToken=", "Ghost" }, references.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.False(Find<Label>(form, "referenceWarningLabel").Visible);
                // An unresolved reference has no path, and is not warned of.
                references.Items[2].Checked = true;
                Assert.False(Find<Label>(form, "referenceWarningLabel").Visible);
                // Widgets has a HintPath to a real DLL that is not part of the framework, so
                // checking it shows the warning.
                references.Items[1].Checked = true;
                Assert.True(Find<Label>(form, "referenceWarningLabel").Visible);

                // The wizard jumps back by page id to change the project and then forward again.
                // The list is rebuilt for Web from the assembly copied into Web/Bin, and the
                // expected strong name is read from that same file.
                wizard.GotoPage("someID");
                Find<ComboBox>(form, "projectsComboBox").SelectedIndex = 1;
                wizard.GotoPage("someID3");
                string strongName = System.Reflection.AssemblyName.GetAssemblyName(typeof(Assert).Assembly.Location).FullName;
                Assert.Equal(new[] { strongName }, Find<ListView>(form, "referencesListView").Items.Cast<ListViewItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void OptionsPageAcceptsOnlyNamesThatMakeAFile()
        {
            StandInDte dte = Ide("App/App.csproj");
            RunCommand(dte, form =>
            {
                WizardForm wizard = (WizardForm)form;
                // The project-template default leads straight to the options page.
                wizard.OnNext();
                TextBox name = Find<TextBox>(form, "txtTemplateName");
                TextBox output = Find<TextBox>(form, "txtOutputLocation");
                Button finish = Find<Button>(form, "_btnFinish");
                // The default output path is the template name plus .zip inside "My Exported
                // Templates" under the IDE directory.
                string zip = Path.Combine(dte.IdeDirectory, "My Exported Templates", "App.zip");
                Assert.Equal("App", name.Text);
                Assert.Equal(zip, output.Text);
                Assert.True(finish.Enabled);

                // Each bad name disables Finish, and the output box shows a reason instead of a
                // path. An empty name and "a|b" get the file-name message; 260 characters pass 255
                // and get the length message.
                foreach (string bad in new[] { "", "a|b", new string('x', 260) })
                {
                    name.Text = bad;
                    Assert.False(finish.Enabled);
                    Assert.Equal(bad.Length > 255 ? "The template name is too long: the path of the template file would pass 255 characters." : "The name cannot be used as a file name.", output.Text);
                }
                // While the name is invalid, OutputLocation keeps the last valid path, App.zip. It
                // then follows the next valid name, so "Starter" gives Starter.zip.
                Assert.Equal(zip, wizard.GetUserData("OutputLocation"));
                name.Text = "Starter";
                Assert.True(finish.Enabled);
                Assert.Equal(Path.Combine(dte.IdeDirectory, "My Exported Templates", "Starter.zip"), wizard.GetUserData("OutputLocation"));
                Find<TextBox>(form, "txtTemplateDescription").Text = "A starter";
                Find<CheckBox>(form, "chkAutoImport").Checked = false;
                Assert.Equal("A starter", wizard.GetUserData("TemplateDescription"));
                Assert.Equal(false, wizard.GetUserData("AutoImport"));
            });
        }

        /// <summary>Answers the IDE's open-file dialog, when it opens, with a file or with Cancel.</summary>
        static Func<string> AnswerFileDialog(string file)
        {
            // The tick handler writes seen and the returned function reads it, so callers read it
            // only after the click that opened the dialog has returned.
            string seen = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The dialog is found by its title, and the timer is disposed at the first
                // sighting, so each call answers one dialog only.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Select an image");
                if (dialog != null)
                {
                    timer.Dispose();
                    try
                    {
                        ComboBox[] boxes = dialog.Controls.OfType<ComboBox>().ToArray();
                        // The editable file-name box is the single plain ComboBox with DropDown
                        // style. The texts of the other combo boxes are joined with "|", so the
                        // test can check what the dialog was opened with.
                        ComboBox fileName = boxes.Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                        seen = string.Join("|", boxes.Where(c => c != fileName).Select(c => c.Text));
                        fileName.Text = file;
                        // A null file presses Cancel, otherwise Open. The finally block closes the
                        // dialog even if no such button exists.
                        dialog.Controls.OfType<Button>().First(b => b.Text == (file == null ? "Cancel" : "Open")).PerformClick();
                    }
                    finally
                    {
                        dialog.Close();
                    }
                }
            };
            timer.Start();
            return () => seen;
        }

        [Fact]
        public void OptionsPageBrowsesForImagesThroughTheIde()
        {
            RunCommand(Ide("App/App.csproj"), form =>
            {
                WizardForm wizard = (WizardForm)form;
                wizard.OnNext();
                string image = Path.Combine(SampleProjects.Root, "icon.png");
                // The file only needs to exist for the picker, so a few bytes are enough.
                File.WriteAllBytes(image, new byte[] { 137, 80, 78, 71 });
                Func<string> seen = AnswerFileDialog(image);
                Find<Button>(form, "btnBrowseIcon").PerformClick();
                // The dialog shows the image filter and the IDE folder name. The chosen path then
                // fills both the icon box and the IconPath user data.
                Assert.Equal("Image files (*.ico;*.bmp;*.png;*.jpg;*.gif)|ide", seen());
                Assert.Equal(image, Find<TextBox>(form, "txtTemplateIcon").Text);
                Assert.Equal(image, wizard.GetUserData("IconPath"));

                // The returned reader is not needed here; cancelling leaves the preview box empty.
                AnswerFileDialog(null);
                Find<Button>(form, "btnBrowsePreviewImage").PerformClick();
                Assert.Equal("", Find<TextBox>(form, "txtPreviewImage").Text);
            });
        }

        [Fact]
        public void PackageHelpersAnswerFromTheIdeOnlyWhileSited()
        {
            StandInDte dte = Ide("App/App.csproj");
            using (ExportTemplatePackage package = new ExportTemplatePackage())
            {
                package.SetSite(dte);
                // While sited, each helper answers from the dte: its directory, its registry root
                // and its DTE service.
                Assert.Equal(dte.IdeDirectory, ExportTemplatePackage.GetVisualStudioDirectory());
                Assert.Equal(dte.RegistryRoot, ExportTemplatePackage.GetVsVirtualRegistryRoot());
                Assert.Same(dte, ExportTemplatePackage.StaticGetService(typeof(_DTE)));
                Assert.Equal("", ExportTemplatePackage.GetPackageString(1));
                // Opening with create set to true makes the key under the IDE's registry root, so
                // the later read-only open finds it. A machine key that does not exist gives null.
                using (Microsoft.Win32.RegistryKey key = ExportTemplatePackage.GetVSUserRegistryKey(@"\ExportTemplateTests", true, true))
                {
                    Assert.EndsWith(dte.RegistryRoot + @"\ExportTemplateTests", key.Name, StringComparison.OrdinalIgnoreCase);
                }
                Assert.NotNull(ExportTemplatePackage.GetVSUserRegistryKey(@"\ExportTemplateTests", false));
                Assert.Null(ExportTemplatePackage.GetVSMachineRegistryKey(@"\NoSuchKey", false));
            }
            // After Dispose the static helpers have no site and return null or an empty directory.
            Assert.Null(ExportTemplatePackage.StaticGetService(typeof(_DTE)));
            Assert.Equal("", ExportTemplatePackage.GetVisualStudioDirectory());
            Assert.Null(ExportTemplatePackage.GetVsVirtualRegistryRoot());
            Assert.Null(ExportTemplatePackage.GetVSUserRegistryKey(@"\ExportTemplateTests", false));
        }

        /// <summary>
        /// Maps a path through the Shared folder onto the App folder, so a file linked from Shared
        /// looks as if it lies inside the project.
        /// </summary>
        class Translation : IVsSccEnlistmentPathTranslation
        {
            public int TranslateProjectPathToEnlistmentPath(string path, out string enlistment, out string unc)
            {
                // Both out paths get the same mapped value, and S_OK reports success.
                enlistment = unc = path.Replace("Shared", "App");
                return VSConstants.S_OK;
            }
        }

        [Fact]
        public void HelpersKnowFileNamesLinksAndProjectNames()
        {
            // Illegal names: a wildcard character, reserved device names in any case or with an
            // extension, and names ending in a dot, a space or a control character. Names that
            // only start with a device name, such as "Console" or "com10", stay legal.
            foreach (string bad in new[] { "a?b", "con", "Com1.txt", "LPT9", "end.", "end ", "tab\t" })
            {
                Assert.True(TemplateWizardForm.IsIllegalFileName(bad), bad);
            }
            foreach (string good in new[] { "Console", "com10", "My.Template", "a b" })
            {
                Assert.False(TemplateWizardForm.IsIllegalFileName(good), good);
            }
            // User option and solution option files are refused regardless of case, as is anything
            // under an obj folder; an ordinary source file such as Binder.cs is not.
            Assert.True(TemplateWizardForm.IsInRestrictedList("/p/App.csproj.user"));
            Assert.True(TemplateWizardForm.IsInRestrictedList(@"C:\p\App.SUO"));
            Assert.True(TemplateWizardForm.IsInRestrictedList("/p/obj/Debug/App.cs"));
            Assert.False(TemplateWizardForm.IsInRestrictedList("/p/Binder.cs"));

            StandInDte dte = Ide("App/App.csproj", "Web");
            Project[] projects = dte.Solution.Projects.Cast<Project>().ToArray();
            // The project with a file takes its name from App.csproj; the folder-only project is
            // named "Web".
            Assert.Equal("App", TemplateWizardForm.GetSimpleProjectName(projects[0]));
            Assert.Equal("Web", TemplateWizardForm.GetSimpleProjectName(projects[1]));
            // This dte offers no enlistment path translation service, so null comes back.
            Assert.Null(TemplateWizardForm.GetSccEnlistmentPathTranslation((DTE)dte));

            ProjectItem common = projects[0].ProjectItems.Cast<ProjectItem>().Single(i => i.Name == "Common.cs");
            ProjectItem program = projects[0].ProjectItems.Cast<ProjectItem>().Single(i => i.Name == "Program.cs");
            // Common.cs is linked from ../Shared, outside App's folder, so it counts as a link.
            // With Translation its path maps into App, and it no longer does.
            Assert.True(TemplateWizardForm.IsFileALink(null, null, common));
            Assert.False(TemplateWizardForm.IsFileALink(null, null, program));
            Assert.False(TemplateWizardForm.IsFileALink(new Translation(), null, common));
        }
    }
}
