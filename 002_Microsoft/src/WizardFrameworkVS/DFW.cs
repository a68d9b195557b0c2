namespace Microsoft.WizardFrameworkVS
{
	/// <summary>
	/// Summary description for DFW.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class DFW
	{
		public DFW()
		{
		}

		#region Wizard threading strings

		// Tasks.
		public static string wiTaskName = "DataFormWizard";	// TaskName for the DFW wizard.

		#endregion

		#region Wizard threading strings

		/// <summary>
		/// The wizard manager object to be added to the list of wizard inputs.  This contains the wizard manager
		/// and the wizard user interface objects to be used by the data form wizard.
		/// </summary>
		public static string wiDataSet = "DataSet";					// Dataset object.
		/// <summary>
		/// These strings are lookup keys in WizardInputs, so renaming a value breaks any reader
		/// that uses the literal.
		/// </summary>
		public static string wiDataSetType = "DataSetType";			// The format of the dataset.
		public static string wiMasterTable = "MasterTable";			// The table for which the data form will be based.
		public static string wiDetailTable = "DetailTable";			// The table for which the detail datagrid will be based.

		public static string wiIncludeLoadButton = "IncLoadButton";	// True if we should add a load button.
		public static string wiIncludeUpdateButton = "IncUpdateButton"; // True if we should add an update button
		public static string wiLoadMethod = "LoadMethod";			// Indicates if a stored proc or a sql statement should be used for the select.
		public static string wiUpdateMethod = "UpdateMethod";		// Indicates if a stored proc or update statement should be used for updates.

		public static string wiOneForm = "OneFormStyle";			// One form
		public static string wiEmbeddedGrid = "EmbeddedGridStyle";	// One form w/ a grid

		public static string wiConnectionItem = "ConnectionItem";	// DataConnection item container.
		public static string wiConnection = "Connection";			// The connection string.
		/// <summary>
		/// Each key is a fixed string shared by writer and reader; the value kinds in these
		/// comments are not checked by WizardInputs.
		/// </summary>
		public static string wiSelectedTables = "SelectedTables";	// ArrayList of tables found in the database.
		public static string wiSelectedViews	= "SelectedViews";	// ArrayList of views found in the database.
		public static string wiSelectedSProcs = "SelectedSProcs";	// ArrayList of sprocs found in the database.

		public static string wiCRelationList = "CRelationList";		// ConstraintCollection found in the dataset.

		public static string wiGrid = "GridStyle";					// Some dataform wizard theme panel stuff...

		public static string wiAddControl = "AddControl";			// Visability control
		public static string wiDeleteControl = "DelControl";		// visability control
		public static string wiCancelControl = "CancelControl";		// visability control
		public static string wiCancelAllControl = "CancelAllControl";// visability control
		public static string wiNavigationControl = "NavControl";	// visability control

		public static string wiSelectedMasterColumns = "SelectedMasterColumns";
		public static string wiSelectedDetailColumns = "SelectedDetailColumns";

		// Wizard pages to call when the wizard is called.
		public static string wiConnectionPage = "ConnectionPage";	// Returns wdrOK or wdrCancel
		/// <summary>
		/// Page keys name wizard pages; each page reports OK or Cancel.
		/// </summary>
		public static string wiTablesPage = "TablesPage";			// Returns wdrOK or wdrCancel
		public static string wiMethodsPage = "MethodsPage";			// Returns wdrOK or wdrCancel
		public static string wiRelationsPage = "RelationsPage";		// Returns wdrOK or wdrCancel
		public static string wiFieldsPage = "FieldsPage";			// Returns wdrOK or wdrCancel

		// For Dataset only wizard
		public static string wiFormProjectItem = "FormProjectItem";
		/// <summary>
		/// Keys used when only a dataset, not a form, is generated.
		/// </summary>
		public static string wiDataSetProjectItem = "DataSetProjectItem";
		public static string wiDataSetName = "DataSetName";
		public static string wiStronglyTypedName = "StronglyTypedName";
		public static string wiDataAdapters = "DataAdapters";
		public static string wiVBProject = "VBProject";
		public static string wiNameSpaceName = "NameSpaceName";
		public static string wiRelationlessDataSet = "RelationlessDataSet";

		#endregion
	}
}
