namespace Microsoft.WizardFrameworkVS
{
	/// <summary>
	/// Summary description for Members.
	/// 
	/// This class contains all the string names that should be in the WizardInputs object.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class Generic
	{
		public Generic()
		{
		}
		#region Public Variables

		/// <summary>
		/// Task under which WizardManager stores every shared value below; readers must pass this
		/// task name or set it as current.
		/// </summary>
		public static string wiTaskName = "Global";					// Task name
		
		// These objects are added to the WizardInputs object in the VSDesignerWizard wizardess.
		public static string wiApplication = "Application";			// The _DTE interface.
		public static string wiHost = "DesignerHost";				// Host object from the code designer.
		public static string wiWizardCallback = "Callback";			// The callback that engines usually listen to.
		/// <summary>
		/// WizardManager seeds this with DialogResult.Cancel before the UI starts; the engine runs
		/// only if the UI changes it to OK.
		/// </summary>
		public static string wiResult = "Result";					// The result of the ui part of the wizard. 
																	// If this result is cancel, nothing happens.
		public static string wiHTMLWindow = "HTMLWindow";			// The HTMLWindow object that the code designer provides.

		/// <summary>
		/// Set only when the ProjectType custom parameter matches WinForm or WebForm, ignoring
		/// case; otherwise this item is absent.
		/// </summary>
		public static string wiDesignerType = "DesignerType";		// What kind of designer was used to launch the wizard.
		public static string wiWebForm = "WebForm";					// Web form.
		public static string wiWinForm = "WinForm";					// Win form.

		/// <summary>
		/// Holds the object[] from Execute as given, not a copy.
		/// </summary>
		public static string wiContextParams = "ContextParams";		// Ptr do the SAFEARRAY passed through Execute
		public static string wiCustomParams = "CustomParams";		// Ptr do the SAFEARRAY passed through Execute
		/// <summary>
		/// Seeded with wizardResultSuccess before the initializer runs; an initializer can replace
		/// it to stop the wizard before the engine loads.
		/// </summary>
		public static string wiWizardInitialized = "WizardInitialized";		//Wheather an initializer wizard succeeded
		public static string wiServiceProvider = "ServiceProvider"; // Service provider for creating new Webs in 
																	// VS.NET.
		#endregion
	}
}
