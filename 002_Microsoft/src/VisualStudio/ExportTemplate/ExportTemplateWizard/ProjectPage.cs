using System.Resources;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.WizardFramework;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	/// <summary>
	///  This is a wizard page of the export template wizard
	/// </summary>
	[ComVisible(false)]
	public partial class ProjectPage : WizardPage
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ProjectPage(WizardForm parentForm, WizardPage parentPage) : base(parentForm, parentPage) 
		{
			// Beyond its designer layout this page adds no behaviour of its own.
			InitializeComponent();
		}
	}
}
