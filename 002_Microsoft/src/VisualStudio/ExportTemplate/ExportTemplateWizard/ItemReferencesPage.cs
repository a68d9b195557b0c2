using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using System.Resources;
using System.Reflection;
using VSLangProj;
using Microsoft.WizardFramework;
using EnvDTE;
using VSLangProj80;
using VsWebSite;
using Microsoft.Win32;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	/// <summary>
	///  This is a wizard page to select the project assembly references that get exported along with the project
	/// </summary>
	[ComVisible(false)]
	public partial class ItemReferencesPage : WizardPage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ItemReferencesPage(WizardForm parentForm, WizardPage parentPage)
			: base(parentForm, parentPage)
		{
			InitializeComponent();
			// The bitmap is read from this page's own resources, not through the shared Resources
			// class, which points at another resource name.
			ResourceManager rm = new ResourceManager("Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard.ItemReferencesPage", typeof(Resources).Assembly);
			Bitmap exc = (Bitmap)rm.GetObject("ItemReferencesPage.Exclamation");
			// Pure green (0,255,0) is treated as the transparent key colour of the icon.
			exc.MakeTransparent(System.Drawing.Color.FromArgb(0,255,0));
			this.referenceWarningIconPictureBox.Image = exc;
		}

		/// <summary>
		/// Called when the wizard page is activated.
		/// </summary>
		public override void OnActivated()
		{
			// Check whether the items have been exported already.
			bool fItemsExported = Wizard.DoesUserDataExist("ProjectItemReferences");
			int nRefCount = 0;
			if (fItemsExported)
			{
				// Cross check to see if the list is valid. This can happen if 
				// - User canceled the export and then try the export again
				// - User choose a diff project to export
				nRefCount = ((ListView)Wizard.GetUserData("ProjectItemReferences")).Items.Count;
			}

			// A stored list with zero items is rebuilt, as on the item page.
			if (!fItemsExported || (fItemsExported && nRefCount == 0))
			{
				// Store a reference to our list so other wizard pages can store and modify its data
				Wizard.SetUserData("ProjectItemReferences", referencesListView);

				DTE dte = (DTE)Wizard.GetUserData("DTE");

				// Get the project and hierarchy from the user data
				EnvDTE.Project project = (EnvDTE.Project)Wizard.GetUserData("Project");

				// Fill list
				referencesListView.Items.Clear();
				if (project.Object is VSProject)
				{
					VSProject vsProject = (VSProject)(project.Object);
					foreach (Reference reference in vsProject.References)
					{
						string name = reference.Name;

						// If the reference is a project reference
						if (reference is Reference3)
						{
							// Get whether specific version property is true
							bool specificVersion = false;
							try
							{
								// Some project systems throw NotImplementedException for
								// SpecificVersion; it is then taken as false.
								specificVersion = ((Reference3)reference).SpecificVersion;
							}
							catch (System.NotImplementedException)
							{
							}

							// If it is true then set
							if (specificVersion)
							{
								// Set the reference to include the full identity so we can match when filtering
								string culture = String.IsNullOrEmpty(reference.Culture)?"neutral":reference.Culture;
								// With SpecificVersion set, the full assembly identity is shown,
								// so a reference matches only that exact version when the list is
								// filtered. A missing culture is written as "neutral".
								name = String.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}", name, reference.Version, culture, reference.PublicKeyToken);
							}
						}

						// Create a ListViewItem item and shove it into the tag
						ListViewItem item = referencesListView.Items.Add(name);
                        item.Tag = reference;
					}
				}
				else if (project.Object is VsWebSite.VSWebSite)
				{
					VSWebSite vsWebSite = (VSWebSite)(project.Object);
					foreach (AssemblyReference reference in vsWebSite.References)
					{
						// Create a ListViewItem item and shove it into the tag
						ListViewItem item = referencesListView.Items.Add(reference.StrongName);
                        item.Tag = reference;
					}
				}

				// Select first item
				if (referencesListView.Items.Count > 0)
				{
					referencesListView.Items[0].Selected = true;
				}
			}

            // Posted through BeginInvoke so column sizing runs after the list has finished loading
            // and measured its content.
            referencesListView.BeginInvoke(new EventHandler(ResizeListView));
		}

        private void ResizeListView(object sender, EventArgs e)
        {
            // We want the size of the columns to auto size after the control is finished loading
            referencesListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

			// Widen the column a little so the item text is shown completely
			referencesListView.Columns[0].Width += (int)(referencesListView.Font.Size * 1.5);
        }

		/// <summary>
		/// Each check change rescans every checked item, so the warning reflects the whole
		/// selection and not just the item that changed.
		/// </summary>
		private void referencesListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Check each reference. If it is checked, check the path to see if it is one of the
			// framework references (in %WINDIR%\MICROSOFT.NET\Framework)
			// SDK\v2.0, SDK\CompactFramework, etc.
			bool fWarn = false;
			// Parent of the system folder plus Microsoft.NET\Framework, e.g. C:\Windows\System32
			// -> C:\Windows\Microsoft.NET\Framework.
			string frameworkPath = Environment.GetFolderPath(System.Environment.SpecialFolder.System);
			frameworkPath = Path.Combine(frameworkPath, @"..");
			frameworkPath = Path.GetFullPath(frameworkPath);
			frameworkPath = Path.Combine(frameworkPath, @"Microsoft.NET\Framework");
			for (int i = 0; i < this.referencesListView.Items.Count; i++)
			{
				ListViewItem item = this.referencesListView.Items[i];
				if (item.Checked)
				{
					if (item.Tag is VSLangProj.Reference)
					{
                        VSLangProj.Reference reference = (VSLangProj.Reference)item.Tag;

						// Chop to dir and up two
						string path = reference.Path;
						// An unresolved reference has no path; like a web reference with none, it is
						// never counted as non-framework.
						if (string.IsNullOrEmpty(path))
							continue;
						// Going from the file to its folder and then one level up turns
						// ...\Framework\v2.0\x.dll into ...\Framework, which can then be compared
						// with frameworkPath.
						path = Path.GetDirectoryName(path);
						path = Path.Combine(path, @"..");
						path = Path.GetFullPath(path);
						if (string.Compare(path, frameworkPath, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
						{
							fWarn = true;
							break;
						}
						else
						{
							// Check if smart device
							RegistryKey key = Registry.LocalMachine.OpenSubKey(reference.DTE.RegistryRoot, false);
							// When the registry key or InstallDir is missing, the empty string
							// resolves relative to the current directory and the existence test
							// below usually fails, which raises the warning.
							string compactFrameworkFolder = key == null ? "" : (string)key.GetValue("InstallDir", "");
							if (key != null)
								key.Close();
							compactFrameworkFolder = Path.Combine(compactFrameworkFolder, @"..\..\SmartDevices\SDK");

							compactFrameworkFolder = Path.GetFullPath(compactFrameworkFolder);
							if (Directory.Exists(compactFrameworkFolder) == false)
							{
								// Sanity check -- we could not find the
								// compact framework SDK folder.
								fWarn = true;
								break;
							}

							path = Path.GetDirectoryName(reference.Path);
							// Assemblies under the smart-device SDK folder are warned about even
							// when they passed the framework folder test.
							if (path.ToLower(System.Globalization.CultureInfo.InvariantCulture).StartsWith(compactFrameworkFolder, true, System.Globalization.CultureInfo.InvariantCulture))
							{
								// This is a Smart Device reference
								// We should not count it as a framework ref.
								fWarn = true;
								break;
							}
						}

					}
					else if (item.Tag is AssemblyReference)
					{
                        AssemblyReference assemblyReference = (AssemblyReference)item.Tag;
                        string refPath = assemblyReference.FullPath;
						// Web references with no full path are never counted as non-framework.
						if (!string.IsNullOrEmpty(refPath))
						{
							// Chop to dir and up two
							refPath = Path.GetDirectoryName(refPath);
							refPath = Path.Combine(refPath, @"..");
							refPath = Path.GetFullPath(refPath);
							if (string.Compare(refPath, frameworkPath, true, System.Globalization.CultureInfo.InvariantCulture) != 0)
							{
								fWarn = true;
								break;
							}
						}
					}
				}
			}
			// The controls are only changed when the state flips, so a check that leaves it the
			// same does not set them again.
			if (fWarn != referenceWarningIconPictureBox.Visible)
			{
				referenceWarningIconPictureBox.Visible = fWarn;
				referenceWarningLabel.Visible = fWarn;
			}
		}

	}
}
