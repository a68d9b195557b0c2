/*
 * Serves as the base for progress pages: a status panel docked at the top and a wait cursor. Start
 * and Stop only switch the wait cursor on and off, and NextStep is an empty hook. Activation
 * disables Previous, Next and Finish and hides the orientation panel; deactivation turns the panel
 * back on.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WizardFramework
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class ProgressPage : WizardPage
	{
		/// <summary>
		/// The status panel is never shorter than 50 pixels and grows taller when longer status
		/// text needs the room.
		/// </summary>
		private const int MinimumStatusPanelHeight = 50;
		private ProgressStatusPanel _progressStatusPanel;

		private System.ComponentModel.Container components = null;

		public ProgressPage()
		{
			InitializeComponent();
		}

		public ProgressPage(WizardForm wizard)
			: base(wizard)
		{
			InitializeComponent();
		}

		public ProgressPage(WizardForm wizard, WizardPage parentPage)
			: base(wizard, parentPage)
		{
			InitializeComponent();
		}

		public string StatusText
		{
			get
			{
				return this._progressStatusPanel.StatusText;
			}
			set
			{
				this._progressStatusPanel.StatusText = value;
			}
		}

		/// <summary>
		/// The y-coordinate of the status panel's lower edge, so subclasses can place their content
		/// below it.
		/// </summary>
		protected int StatusBottom
		{
			get
			{
				return this._progressStatusPanel.Bottom;
			}
		}

		public virtual void Start()
		{
			this.UseWaitCursor = true;
		}

		public virtual void Stop()
		{
			this.UseWaitCursor = false;
		}

		public virtual void NextStep()
		{
			// typically performed by a SUB-class
		}

		public override void OnActivated()
		{
			Wizard.EnableButton(ButtonType.Previous, false);
			Wizard.EnableButton(ButtonType.Next, false);
			Wizard.EnableButton(ButtonType.Finish, false);
			Wizard.EnableOrientationPanel = false;
		}

		public override bool OnDeactivate()
		{
			// Undoes the orientation panel change made in OnActivated.
			Wizard.EnableOrientationPanel = true;
			return true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._progressStatusPanel = new ProgressStatusPanel();
			this.SuspendLayout();

			this.Controls.Add(this._progressStatusPanel);

			this.Name = "ProgressPage";
			this.UseWaitCursor = true;

			this.Controls.SetChildIndex(this._progressStatusPanel, 0);


			//
			// _progressStatusPanel
			//
			this._progressStatusPanel.AutoSize = true;
			this._progressStatusPanel.Dock = DockStyle.Top;
			this._progressStatusPanel.Location = new System.Drawing.Point(0, 0);
			this._progressStatusPanel.Margin = new Padding(0);
			this._progressStatusPanel.MinimumSize = new Size(0, MinimumStatusPanelHeight);
			this._progressStatusPanel.Name = "_progressStatusPanel";
			this._progressStatusPanel.Padding = new Padding(0, 0, 0, 7);
			this._progressStatusPanel.Size = new System.Drawing.Size(500, 50);
			this._progressStatusPanel.StatusText = "";
			this._progressStatusPanel.TabIndex = 1;
			this._progressStatusPanel.UseWaitCursor = true;


			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
