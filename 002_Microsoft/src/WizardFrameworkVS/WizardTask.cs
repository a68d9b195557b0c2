namespace Microsoft.WizardFrameworkVS
{
	/// <summary>
	/// Summary description for WizardTask.
	/// </summary>
	/// <remarks>
	/// This class is derived from by tasks.  It provides an interface for the wizard callback.
	/// </remarks>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public abstract class WizardTask
	{
		#region Private Variables
		/// <summary>
		/// Tasks derive from this class and receive the shared WizardInputs in every call.
		/// </summary>
		private string taskName;
		private bool finished;
		#endregion

		#region Abstract methods
		/// <summary>
		/// This method will be called to tell the task to do it's thing.  DO NOT 
		/// GET HUNG UP ON THIS METHOD!!!!!
		/// </summary>
		/// <param name="wi">A WizardInputs object.</param>
		public abstract void Execute( WizardInputs wi );

		/// <summary>
		/// Tells the task to undo something it did before.
		/// </summary>
		/// <param name="wi">A Wizard inputs object.</param>
		public abstract void UndoTask( WizardInputs wi );

		/// <summary>
		/// This method will be called whenever a new WizardInputs object is ready and within the registered task
		/// list.  The task should check for something it needs when this method is called and act accordingly.
		/// </summary>
		/// <param name="wi">"A WizardInputs object."</param>
		public abstract void OnListChanged( WizardInputs wi );
		#endregion

		#region Public methods
		/// <summary>
		/// Task name -- not really needed.
		/// </summary>
		public virtual string TaskName
		{
			get
			{
				return taskName;
			}
			set
			{
				taskName = value;
			}
		}

		/// <summary>
		/// Read-only, and nothing shown ever sets finished, so this stays false.
		/// </summary>
		public virtual bool Finished
		{
			get
			{
				return finished;
			}
		}
		#endregion
	}
}
