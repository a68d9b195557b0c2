/*
 * Shows a final wizard page that gathers the action results of every wizard page into one
 * read-only text box. On activation it turns off Previous, Next and Finish, makes Cancel the
 * default with close text, then walks each top-level page and, recursively, its subpages through
 * AddActions. Each visit appends titles and numbered warnings, failures and corrective steps to
 * one shared StringBuilder. A branch page whose Id does not match its parent's BranchPageId is
 * skipped together with all of its children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Microsoft.WizardFramework
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public sealed class ConfirmationPage : WizardPage
	{
		private Label _detailLabel;
		private Label _instructionLabel;
		private TextBox _detailTextBox;
		/// <summary>
		/// Holds the detail text for the whole recursive walk; each constructor creates it after
		/// InitializeComponent, so AddActions keeps appending to the same buffer across every page.
		/// </summary>
		private System.Text.StringBuilder _detailStringBuilder;

		private System.ComponentModel.Container components = null;

		public ConfirmationPage()
		{
			InitializeComponent();
			_detailStringBuilder = new System.Text.StringBuilder();
		}

		public ConfirmationPage(WizardForm wizard)
			: base(wizard)
		{
			InitializeComponent();
			_detailStringBuilder = new System.Text.StringBuilder();
		}

		public ConfirmationPage(WizardForm wizard, WizardPage parentPage)
			: base(wizard, parentPage)
		{
			InitializeComponent();
			_detailStringBuilder = new System.Text.StringBuilder();
		}

		public string InstructionText
		{
			get
			{
				return this._instructionLabel.Text;
			}
			set
			{
				this._instructionLabel.Text = value;
			}
		}


		/// <summary>
		/// Works depth-first: the page's own actions come first, then each subpage in index order.
		/// A skipped branch page returns before the recursion, so nothing below it is added. The
		/// branch Id match ignores case.
		/// </summary>
		private void AddActions(WizardPage page)
		{
			//If we have a branchpage that's not part of the active WizardBranch, don't add its actions
			if (page.GetType() == typeof(BranchPage))
			{
				if (page.ParentPage == null)
				{
					//without a parent the active branch can't be determined
					return;
				}

				//are we the activepage? 
				if (String.Compare(page.ParentPage.BranchPageId, page.Id, true, CultureInfo.CurrentCulture) != 0)
				{
					//we're a BranchPage that's not the active branch, so skip it	and all its children
					return;
				}
			}
			if (page.Actions != null)
			{
				foreach (WizardAction action in page.Actions)
				{
					// A non-group action gets a full block: title, blank line, then its lists. A
					// group action adds only its title line.
					if (!action.IsGroup)
					{
						_detailStringBuilder.Append(action.Title);
						_detailStringBuilder.Append(Environment.NewLine);
						_detailStringBuilder.Append(Environment.NewLine);

						// The number restarts for each list. For example, two warnings and one
						// failure are numbered 1, 2 and then 1, each formatted with its message
						// through a resource format string.
						int stepCount;
						if (action.Warnings != null)
						{
							stepCount = 0;
							foreach (string warning in action.Warnings)
							{
								stepCount++;
								_detailStringBuilder.Append(string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFramework.Properties.Resources.WarningHeading, stepCount, warning));
								_detailStringBuilder.Append(Environment.NewLine);
							}
						}

						if (action.Failures != null)
						{
							stepCount = 0;
							foreach (string failure in action.Failures)
							{
								stepCount++;
								_detailStringBuilder.Append(string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFramework.Properties.Resources.ErrorHeading, stepCount, failure));
								_detailStringBuilder.Append(Environment.NewLine);
							}
						}

						if (action.CorrectiveSteps != null)
						{
							stepCount = 0;
							// The correction instruction line is written whenever CorrectiveSteps
							// is non-null, even if the list has no entries.
							_detailStringBuilder.Append(Microsoft.WizardFramework.Properties.Resources.ActionCorrectionInstruction);
							_detailStringBuilder.Append(Environment.NewLine);
							foreach (string correctiveStep in action.CorrectiveSteps)
							{
								stepCount++;
								_detailStringBuilder.Append(string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFramework.Properties.Resources.CorrectiveHeading, stepCount, correctiveStep));
								_detailStringBuilder.Append(Environment.NewLine);
							}
						}
					}
					else
					{
						_detailStringBuilder.Append(action.Title);
						_detailStringBuilder.Append(Environment.NewLine);
					}
				}
			}
			for (int i = 0; i < page.SubPageCount; i++)
			{
				AddActions(page.GetSubPage(i));
			}

			// Runs at the end of every recursive call, so the text box holds the complete text
			// once the outermost call returns.
			this._detailTextBox.Text = this._detailStringBuilder.ToString();
		}
		public override void OnActivated()
		{
			// The navigation guide is turned off along with the buttons, leaving the relabelled
			// Cancel as the only way to leave this page.
			this.NavStep.NavGuide.Enabled = false;

			Wizard.EnableButton(ButtonType.Previous, false);
			Wizard.EnableButton(ButtonType.Next, false);
			Wizard.EnableButton(ButtonType.Finish, false);
			Wizard.DefaultButton = ButtonType.Cancel;
			Wizard.SetButtonText(ButtonType.Cancel, Microsoft.WizardFramework.Properties.Resources.Close);

			// Pages are visited in wizard order, so the details read in the same order as the
			// pages.
			for (int i = 0; i < Wizard.PageCount; i++)
			{
				AddActions(Wizard.GetPage(i));
			}

			base.OnActivated();

			// Leaves none of the filled text selected after the base activation.
			this._detailTextBox.SelectionLength = 0;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this._detailLabel = new Label();
			this._instructionLabel = new Label();
			this._detailTextBox = new TextBox();
			this.SuspendLayout();

			//
			// ConfirmationPage
			//

			this.Controls.Add(this._detailTextBox);
			this.Controls.Add(this._instructionLabel);
			this.Controls.Add(this._detailLabel);

			this.Headline = "Confirmation";
			this.Id = "ConfirmationPage";
			this.Name = "ConfirmationPage";
			this.Size = new System.Drawing.Size(477, 365);
			this.StepTitle = "Confirmation";

			this.Controls.SetChildIndex(this._detailLabel, 0);
			this.Controls.SetChildIndex(this._instructionLabel, 0);
			this.Controls.SetChildIndex(this._detailTextBox, 0);

			// 
			// _detailLabel
			// 
			this._detailLabel.AutoSize = true;
			this._detailLabel.Dock = DockStyle.Top;
			this._detailLabel.Location = new System.Drawing.Point(0, 37);
			this._detailLabel.MaximumSize = new Size(450, 0);
			this._detailLabel.Name = "_detailLabel";
			this._detailLabel.Padding = new Padding(0, 5, 0, 5);
			this._detailLabel.Size = new System.Drawing.Size(52, 24);
			this._detailLabel.TabStop = false;
			this._detailLabel.Text = Microsoft.WizardFramework.Properties.Resources.DetailsHeading;
			// 
			// _instructionLabel
			// 
			this._instructionLabel.AutoSize = true;
			this._instructionLabel.Dock = DockStyle.Bottom;
			this._instructionLabel.Location = new System.Drawing.Point(0, 292);
			this._instructionLabel.MaximumSize = new Size(450, 0);
			this._instructionLabel.Name = "_instructionLabel";
			this._instructionLabel.Padding = new Padding(0, 5, 0, 5);
			this._instructionLabel.Size = new System.Drawing.Size(274, 29);
			this._instructionLabel.TabStop = false;
			this._instructionLabel.Text = Microsoft.WizardFramework.Properties.Resources.ConfirmationPageInstruction;
			// 
			// _detailTextBox
			// 
			this._detailTextBox.Dock = DockStyle.Fill;
			this._detailTextBox.Location = new System.Drawing.Point(0, 61);
			this._detailTextBox.Name = "_detailTextBox";
			this._detailTextBox.Padding = new Padding(0, 5, 0, 5);
			this._detailTextBox.Size = new System.Drawing.Size(465, 208);
			this._detailTextBox.TabStop = true;
			this._detailTextBox.TabIndex = 1;
			this._detailTextBox.ReadOnly = true;
			this._detailTextBox.Multiline = true;
			this._detailTextBox.AcceptsTab = false;
			this._detailTextBox.AcceptsReturn = false;

			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
