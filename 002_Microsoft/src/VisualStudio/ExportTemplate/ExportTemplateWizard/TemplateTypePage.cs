using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.WizardFramework;
using VsWebSite;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	/// <summary>
	///  The front page of the export template wizard: the type of template and the project to export.
	/// </summary>
	[ComVisible(false)]
	public partial class TemplateTypePage : WizardPage
	{
		/// <summary>
		/// The solution's projects, in the order the combo box lists them.
		/// </summary>
		private List<EnvDTE.Project> projects = new List<EnvDTE.Project>();

		/// <summary>
		/// Constructor
		/// </summary>
		public TemplateTypePage(WizardForm parentForm, WizardPage parentPage)
			: base(parentForm, parentPage)
		{
			InitializeComponent();
			Wizard.SetUserData("ProjectTemplate", true);
			EnvDTE.DTE dte = (EnvDTE.DTE)Wizard.GetUserData("DTE");
			foreach (EnvDTE.Project project in dte.Solution.Projects)
			{
				projects.Add(project);
				projectsComboBox.Items.Add(TemplateWizardForm.GetSimpleProjectName(project));
			}
			if (projects.Count > 0)
			{
				projectsComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Selects the branch of the chosen template type.
		/// </summary>
		public override void OnActivated()
		{
			base.OnActivated();
			OnBranchChange(projectTemplateRadioButton.Checked ? "BP2" : "BP1");
		}

		private void templateTypeRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			Wizard.SetUserData("ProjectTemplate", projectTemplateRadioButton.Checked);
			// The branch pages exist once the wizard has been built.
			if (SubPageCount > 0)
			{
				OnBranchChange(projectTemplateRadioButton.Checked ? "BP2" : "BP1");
			}
		}

		private void projectsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			EnvDTE.Project project = projects[projectsComboBox.SelectedIndex];
			Wizard.SetUserData("Project", project);
			Wizard.SetUserData("TemplateName", TemplateWizardForm.GetSimpleProjectName(project));
			Wizard.SetUserData("ResetTemplateNameText", true);

			// The item and reference pages rebuild their lists when they find them empty.
			if (Wizard.DoesUserDataExist("ProjectItemsTree"))
			{
				((TreeView)Wizard.GetUserData("ProjectItemsTree")).Nodes.Clear();
			}
			if (Wizard.DoesUserDataExist("ProjectItemReferences"))
			{
				((ListView)Wizard.GetUserData("ProjectItemReferences")).Items.Clear();
			}

			// A web site has no project file, so only its items can become templates.
			bool isWebSite = project.Object is VSWebSite;
			projectTemplateRadioButton.Enabled = !isWebSite;
			if (isWebSite)
			{
				itemTemplateRadioButton.Checked = true;
			}
		}
	}
}
