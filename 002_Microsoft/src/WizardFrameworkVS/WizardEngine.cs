namespace Microsoft.WizardFrameworkVS
{
    using System.Collections;
    using System.Runtime.InteropServices;
    using Properties;

    /// <summary>
    /// Tells a listener, such as the engine, that the wizard inputs have changed.
    /// </summary>
    public delegate void WizardCallback(WizardInputs wi);

    /// <summary>
    /// Abstract base class for all WizardEngine implementations.
    /// </summary>
    [ComVisible(false)]
    public abstract class WizardEngine
    {
        // Tasks to execute
        protected ArrayList engineTasks = new ArrayList();

        // Tasks registered for list change notifications.
        protected ArrayList registeredTasks = new ArrayList();

        /// <summary>
        /// When the page changes the tasks which have been added are notified.
        /// the task then can, if they like, modify the wizardInputs
        /// </summary>
        /// <param name="wi"> The wi.</param>
        public abstract void OnListChanged(WizardInputs wi);

        protected WizardEngine()
        {
        }

        public virtual bool TasksRegistered {
            // True once any task has registered, whether or not it has run.
            get { return this.registeredTasks.Count > 0; }
        }

        /// <summary>
        /// Adds the on list changed.
        /// </summary>
        /// <param name="wt">The wt.</param>
        public virtual void AddOnListChanged(WizardTask wt)
        {
            // Duplicates are not checked. Remove takes out only the first occurrence, so a task
            // added twice stays registered once.
            registeredTasks.Add(wt);
        }

        public virtual void RemoveOnListChanged(WizardTask wizardTask)
        {
            this.registeredTasks.Remove(wizardTask);
        }

        /// <summary>
        /// Adds the task.
        /// </summary>
        /// <param name="wt">The wt.</param>
        public virtual void AddTask(WizardTask wt)
        {
            engineTasks.Add(wt);
        }

        /// <summary>
        /// Executes the specified wi.
        /// </summary>
        /// <param name="wi">The wi.</param>
        public virtual void Execute(WizardInputs wi)
        {
            // Count is read on every pass, so tasks added while tasks execute also run in this
            // same call.
            for (int i = 0; i < engineTasks.Count; i++)
            {
                WizardTask wt = (WizardTask)engineTasks[i];
                // Finished tasks are skipped, so calling Execute again runs only the tasks still
                // unfinished.
                if (!wt.Finished)
                {
                    wt.Execute(wi);
                }
            }
        }
    }
}
