namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	partial class TemplateTypePage
	{
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateTypePage));
			this.MainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.typeLabel = new System.Windows.Forms.Label();
			this.projectTemplateRadioButton = new System.Windows.Forms.RadioButton();
			this.projectTemplateLabel = new System.Windows.Forms.Label();
			this.itemTemplateRadioButton = new System.Windows.Forms.RadioButton();
			this.itemTemplateLabel = new System.Windows.Forms.Label();
			this.projectLabel = new System.Windows.Forms.Label();
			this.projectsComboBox = new System.Windows.Forms.ComboBox();
			this.MainLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainLayoutPanel
			// 
			resources.ApplyResources(this.MainLayoutPanel, "MainLayoutPanel");
			this.MainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.MainLayoutPanel.Controls.Add(this.typeLabel, 0, 0);
			this.MainLayoutPanel.Controls.Add(this.projectTemplateRadioButton, 0, 1);
			this.MainLayoutPanel.Controls.Add(this.projectTemplateLabel, 0, 2);
			this.MainLayoutPanel.Controls.Add(this.itemTemplateRadioButton, 0, 3);
			this.MainLayoutPanel.Controls.Add(this.itemTemplateLabel, 0, 4);
			this.MainLayoutPanel.Controls.Add(this.projectLabel, 0, 5);
			this.MainLayoutPanel.Controls.Add(this.projectsComboBox, 0, 6);
			this.MainLayoutPanel.Name = "MainLayoutPanel";
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			// 
			// typeLabel
			// 
			resources.ApplyResources(this.typeLabel, "typeLabel");
			this.typeLabel.Name = "typeLabel";
			// 
			// projectTemplateRadioButton
			// 
			resources.ApplyResources(this.projectTemplateRadioButton, "projectTemplateRadioButton");
			this.projectTemplateRadioButton.Checked = true;
			this.projectTemplateRadioButton.Name = "projectTemplateRadioButton";
			this.projectTemplateRadioButton.TabStop = true;
			this.projectTemplateRadioButton.CheckedChanged += new System.EventHandler(this.templateTypeRadioButton_CheckedChanged);
			// 
			// projectTemplateLabel
			// 
			resources.ApplyResources(this.projectTemplateLabel, "projectTemplateLabel");
			this.projectTemplateLabel.Name = "projectTemplateLabel";
			// 
			// itemTemplateRadioButton
			// 
			resources.ApplyResources(this.itemTemplateRadioButton, "itemTemplateRadioButton");
			this.itemTemplateRadioButton.Name = "itemTemplateRadioButton";
			this.itemTemplateRadioButton.CheckedChanged += new System.EventHandler(this.templateTypeRadioButton_CheckedChanged);
			// 
			// itemTemplateLabel
			// 
			resources.ApplyResources(this.itemTemplateLabel, "itemTemplateLabel");
			this.itemTemplateLabel.Name = "itemTemplateLabel";
			// 
			// projectLabel
			// 
			resources.ApplyResources(this.projectLabel, "projectLabel");
			this.projectLabel.Name = "projectLabel";
			// 
			// projectsComboBox
			// 
			resources.ApplyResources(this.projectsComboBox, "projectsComboBox");
			this.projectsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.projectsComboBox.Name = "projectsComboBox";
			this.projectsComboBox.SelectedIndexChanged += new System.EventHandler(this.projectsComboBox_SelectedIndexChanged);
			// 
			// TemplateTypePage
			// 
			this.Controls.Add(this.MainLayoutPanel);
			this.Name = "TemplateTypePage";
			resources.ApplyResources(this, "$this");
			this.MainLayoutPanel.ResumeLayout(false);
			this.MainLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel MainLayoutPanel;
		private System.Windows.Forms.Label typeLabel;
		private System.Windows.Forms.RadioButton projectTemplateRadioButton;
		private System.Windows.Forms.Label projectTemplateLabel;
		private System.Windows.Forms.RadioButton itemTemplateRadioButton;
		private System.Windows.Forms.Label itemTemplateLabel;
		private System.Windows.Forms.Label projectLabel;
		private System.Windows.Forms.ComboBox projectsComboBox;
	}
}
