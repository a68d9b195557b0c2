/*
 * Exports real template zip files through the wizard and checks what lands in them. Export runs
 * the command through ExportTemplateTests.RunCommand, lets a callback set up the pages, records
 * OutputLocation and presses Finish. The tests then open the zip, list its entries and parse
 * MyTemplate.vstemplate in the vstemplate namespace. Auto-import, the explorer launch and a
 * failing export are checked around that.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using IdeStandIn;
using Microsoft.WizardFramework;
using Xunit;

namespace Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Every element in MyTemplate.vstemplate is in this namespace, so each Descendants and
        /// Element lookup must prefix it.
        /// </summary>
        static readonly XNamespace Ns = "http://schemas.microsoft.com/developer/vstemplate/2005";

        static T Find<T>(Control parent, string name) where T : Control => ExportTemplateTests.Find<T>(parent, name);

        /// <summary>
        /// Reads one zip entry as text. For a missing name, GetEntry returns null and the Open call
        /// throws.
        /// </summary>
        static string Entry(ZipArchive zip, string name)
        {
            using (StreamReader reader = new StreamReader(zip.GetEntry(name).Open()))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>Exports through the wizard; choose sets the pages up, then Finish is pressed.</summary>
        static string Export(StandInDte dte, Action<WizardForm> choose)
        {
            string zip = null;
            ExportTemplateTests.RunCommand(dte, form =>
            {
                WizardForm wizard = (WizardForm)form;
                choose(wizard);
                // OutputLocation is read before Finish. Finish hides the wizard only on success,
                // as the failure test below shows.
                zip = (string)wizard.GetUserData("OutputLocation");
                wizard.OnFinish();
                Assert.False(wizard.Visible);
            });
            return zip;
        }

        [Fact]
        public void ProjectTemplateHoldsTheProjectWithItsFoldersAndNames()
        {
            StandInDte dte = ExportTemplateTests.Ide("App/App.csproj");
            string zipPath = Export(dte, wizard =>
            {
                wizard.OnNext();
                Find<TextBox>(wizard, "txtTemplateDescription").Text = "Starter app";
                // Unchecking this option keeps the export from launching a file browser on the
                // output folder.
                Find<CheckBox>(wizard, "chkDisplayExplorerOnZipOutputDirectory").Checked = false;
            });
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                // With entries sorted ordinally, the linked Common.cs and the .vspscc file are
                // left out, while MainForm.Designer.cs and the Helpers folder come along.
                Assert.Equal(new[] { "App.csproj", "Helpers/TextTools.cs", "MainForm.Designer.cs", "MainForm.cs", "MyTemplate.vstemplate", "Program.cs" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                XElement root = XDocument.Parse(Entry(zip, "MyTemplate.vstemplate")).Root;
                Assert.Equal("Project", (string)root.Attribute("Type"));
                Assert.Equal("App", root.Descendants(Ns + "Name").Single().Value);
                Assert.Equal("Starter app", root.Descendants(Ns + "Description").Single().Value);
                Assert.Equal("CSharp", root.Descendants(Ns + "ProjectType").Single().Value);
                Assert.Empty(root.Descendants(Ns + "Icon"));
                XElement project = root.Descendants(Ns + "Project").Single();
                Assert.Equal("App.csproj", (string)project.Attribute("File"));
                // ReplaceParameters is set on the project. Both the project's RootNamespace and
                // the Acme.App prefix of the Helpers namespace become $safeprojectname$.
                Assert.Equal("true", (string)project.Attribute("ReplaceParameters"));
                Assert.Equal("TextTools.cs", project.Element(Ns + "Folder").Element(Ns + "ProjectItem").Value);
                Assert.Contains("<RootNamespace>$safeprojectname$</RootNamespace>", Entry(zip, "App.csproj"));
                Assert.StartsWith("namespace $safeprojectname$.Helpers", Entry(zip, "Helpers/TextTools.cs"));
            }
            // Auto-import is on by default, so the zip is also copied under the IDE's
            // Templates/ProjectTemplates folder.
            Assert.True(File.Exists(Path.Combine(dte.IdeDirectory, "Templates", "ProjectTemplates", "App.zip")));
        }

        [Fact]
        public void ItemTemplateHoldsTheCheckedItemNestedFilesAndReferences()
        {
            StandInDte dte = ExportTemplateTests.Ide("App/App.csproj");
            string shown = Path.Combine(SampleProjects.Root, "shown.txt");
            // A shell script named explorer.exe is placed first on PATH and writes its arguments
            // to shown.txt, which reveals what the export launches after Finish. PATH is restored
            // in the finally block.
            File.WriteAllText(Path.Combine(SampleProjects.Root, "explorer.exe"), "#!/bin/sh\necho \"$@\" > '" + shown + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(SampleProjects.Root, "explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", SampleProjects.Root + Path.PathSeparator + path);
            string icon = Path.Combine(SampleProjects.Root, "App", "Program.cs");
            string zipPath;
            try
            {
                zipPath = Export(dte, wizard =>
                {
                    Find<RadioButton>(wizard, "itemTemplateRadioButton").Checked = true;
                    wizard.OnNext();
                    // Node 1 is MainForm.cs and reference 1 is Widgets. Program.cs is given as the
                    // preview image, so it is packed under its file name.
                    Find<TreeView>(wizard, "itemsToExportTreeView").Nodes[1].Checked = true;
                    wizard.OnNext();
                    Find<ListView>(wizard, "referencesListView").Items[1].Checked = true;
                    wizard.OnNext();
                    Find<CheckBox>(wizard, "chkAutoImport").Checked = false;
                    Find<TextBox>(wizard, "txtPreviewImage").Text = icon;
                });
                // The launched script runs apart from the test, so the test waits up to about two
                // seconds for it to write its file.
                WizardFrameworkTests.Pump(() => File.Exists(shown));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // The script received the folder holding the zip, and with auto-import off no
            // Templates folder is made.
            Assert.Equal(Path.GetDirectoryName(zipPath), File.ReadAllText(shown).Trim());
            Assert.False(Directory.Exists(Path.Combine(dte.IdeDirectory, "Templates")));
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                Assert.Equal(new[] { "MainForm.Designer.cs", "MainForm.cs", "MyTemplate.vstemplate", "Program.cs" }, zip.Entries.Select(e => e.FullName).OrderBy(n => n, StringComparer.Ordinal));
                XElement root = XDocument.Parse(Entry(zip, "MyTemplate.vstemplate")).Root;
                Assert.Equal("Item", (string)root.Attribute("Type"));
                Assert.Equal("Program.cs", root.Descendants(Ns + "PreviewImage").Single().Value);
                // The item and its dependent designer file get $fileinputname$ target names, and
                // the checked reference becomes an Assembly element. Acme.App and MainForm in the
                // designer file become $rootnamespace$ and $safeitemname$.
                Assert.Equal(new[] { "$fileinputname$.cs", "$fileinputname$.Designer.cs" }, root.Descendants(Ns + "ProjectItem").Select(i => (string)i.Attribute("TargetFileName")));
                Assert.Equal("Widgets, Version=1.2.0.0, Culture=neutral, PublicKeyToken=", root.Descendants(Ns + "Assembly").Single().Value);
                Assert.Equal("namespace $rootnamespace$ { partial class $safeitemname$ { void InitializeComponent() { } } }", Entry(zip, "MainForm.Designer.cs"));
            }
        }

        [Fact]
        public void WebPageTemplateTakesItsCodeBehind()
        {
            StandInDte dte = ExportTemplateTests.Ide("Web");
            string zipPath = Export(dte, wizard =>
            {
                // Web has no project file, so the first Next reaches the item page. Two more reach
                // the options page with no reference checked, hence no Reference element.
                wizard.OnNext();
                Find<TreeView>(wizard, "itemsToExportTreeView").Nodes[0].Checked = true;
                wizard.OnNext();
                wizard.OnNext();
                Find<CheckBox>(wizard, "chkDisplayExplorerOnZipOutputDirectory").Checked = false;
            });
            using (ZipArchive zip = ZipFile.OpenRead(zipPath))
            {
                XElement root = XDocument.Parse(Entry(zip, "MyTemplate.vstemplate")).Root;
                Assert.Equal("Web", root.Descendants(Ns + "ProjectType").Single().Value);
                Assert.Equal(new[] { "$fileinputname$.aspx", "$fileinputname$.aspx.cs" }, root.Descendants(Ns + "ProjectItem").Select(i => (string)i.Attribute("TargetFileName")));
                Assert.Empty(root.Descendants(Ns + "Reference"));
                // The code-behind file follows Default.aspx, its CodeFile attribute gets
                // $safeitemname$, and auto-import puts the zip under ItemTemplates.
                Assert.Equal("<%@ Page CodeFile=\"$safeitemname$.aspx.cs\" Inherits=\"_Default\" %>", Entry(zip, "Default.aspx"));
            }
            Assert.True(File.Exists(Path.Combine(dte.IdeDirectory, "Templates", "ItemTemplates", "Web.zip")));
        }

        [Fact]
        public void FailedExportSaysWhyAndKeepsTheWizardOpen()
        {
            ExportTemplateTests.RunCommand(ExportTemplateTests.Ide("App/App.csproj"), form =>
            {
                WizardForm wizard = (WizardForm)form;
                wizard.OnNext();
                // An icon path that does not exist makes Finish fail. The error box is answered
                // OK, the wizard stays visible and no zip exists at OutputLocation.
                Find<TextBox>(wizard, "txtTemplateIcon").Text = Path.Combine(SampleProjects.Root, "missing.ico");
                Func<string> title = WizardFrameworkTests.Answer(wizard, DialogResult.OK);
                wizard.OnFinish();
                Assert.Equal("Export Template Wizard", title());
                Assert.True(wizard.Visible);
                Assert.False(File.Exists((string)wizard.GetUserData("OutputLocation")));
            });
        }
    }
}
