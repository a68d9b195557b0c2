namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	partial class ItemPage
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemPage));
			this.MainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.itemsToExportTreeView = new System.Windows.Forms.TreeView();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.MainLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainLayoutPanel
			// 
			resources.ApplyResources(this.MainLayoutPanel, "MainLayoutPanel");
			this.MainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.MainLayoutPanel.Controls.Add(this.label2, 0, 0);
			this.MainLayoutPanel.Controls.Add(this.label1, 0, 1);
			this.MainLayoutPanel.Controls.Add(this.itemsToExportTreeView, 0, 2);
			this.MainLayoutPanel.Name = "MainLayoutPanel";
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
			this.MainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			// 
			// itemsToExportTreeView
			// 
			this.itemsToExportTreeView.CheckBoxes = true;
			resources.ApplyResources(this.itemsToExportTreeView, "itemsToExportTreeView");
			this.itemsToExportTreeView.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
			this.itemsToExportTreeView.Name = "itemsToExportTreeView";
			this.itemsToExportTreeView.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.itemsToExportTreeView_BeforeCheck);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ItemPage
			// 
			this.Controls.Add(this.MainLayoutPanel);
			this.Name = "ItemPage";
			resources.ApplyResources(this, "$this");
			this.MainLayoutPanel.ResumeLayout(false);
			this.MainLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel MainLayoutPanel;
		private System.Windows.Forms.TreeView itemsToExportTreeView;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
	}
}
