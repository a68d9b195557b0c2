namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	partial class ItemReferencesPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemReferencesPage));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.referencesListView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader(resources.GetString("referencesListView.Columns"));
			this.referenceWarningLabel = new System.Windows.Forms.Label();
			this.referenceWarningIconPictureBox = new System.Windows.Forms.PictureBox();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceWarningIconPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.referencesListView, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.referenceWarningIconPictureBox, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.referenceWarningLabel, 1, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.tableLayoutPanel1.SetColumnSpan(this.label1, 2);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
			// 
			// referencesListView
			// 
			resources.ApplyResources(this.referencesListView, "referencesListView");
			this.referencesListView.CheckBoxes = true;
			this.referencesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.tableLayoutPanel1.SetColumnSpan(this.referencesListView, 2);
			this.referencesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.referencesListView.Name = "referencesListView";
			this.referencesListView.View = System.Windows.Forms.View.Details;
			this.referencesListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.referencesListView_ItemChecked);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// referenceWarningLabel
			// 
			resources.ApplyResources(this.referenceWarningLabel, "referenceWarningLabel");
			this.referenceWarningLabel.Name = "referenceWarningLabel";
			this.referenceWarningLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			// 
			// referenceWarningIconPictureBox
			// 
			resources.ApplyResources(this.referenceWarningIconPictureBox, "referenceWarningIconPictureBox");
			this.referenceWarningIconPictureBox.Name = "referenceWarningIconPictureBox";
			this.referenceWarningIconPictureBox.TabStop = false;
			// 
			// ItemReferencesPage
			// 
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "ItemReferencesPage";
			resources.ApplyResources(this, "$this");
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.referenceWarningIconPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView referencesListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Label referenceWarningLabel;
		private System.Windows.Forms.PictureBox referenceWarningIconPictureBox;
	}
}
