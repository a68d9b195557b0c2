using System.Collections;
using System.Globalization;

namespace Microsoft.WizardFrameworkVS
{
    /// <summary>
    /// Summary description for WizardInputs.
    /// 
    /// A WizardInputs object is passed inbetween the various classes while a wizard is
    /// running.
    /// 
    /// The object basically contains a heirarchical list of hashtables.  Each task that is started
    /// can add it's own hashtable full of information to the wizardInputs.  This lets tasks communicate
    /// without knowing anything about each other.
    /// 
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class WizardInputs
    {
        #region Private Variables

        /// <summary>
        /// Maps each task name to its own Hashtable of name/value pairs; a task's table is created
        /// the first time anything is added to it.
        /// </summary>
        private Hashtable tasks = new Hashtable();
        /// <summary>
        /// Target of the overloads without a task name; CurrentTask can repoint it, so those
        /// overloads act on whatever task is current, not always "DefaultTask".
        /// </summary>
        private string defaultTask = "DefaultTask";

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public WizardInputs()
        {
        }
        #endregion

        #region Public methods

        /// <summary>
        /// This method adds a new name/value pair to the task.
        /// </summary>
        /// <param name="taskName">The task to be used for this addition</param>
        /// <param name="name">"The name of the member to add."</param>
        /// <param name="value">"The value of the member to add."</param>
        public virtual void AddItem( string taskName, string name, object value )
        {
            Hashtable contents;

            // A missing task is created here, so adding to a new task name never fails.
            if ( tasks.ContainsKey( taskName ) )
                contents = (Hashtable)tasks[taskName];
            else
            {
                contents = new Hashtable();
                tasks.Add( taskName, contents );
            }

            // Adding a name already present in the task throws rather than overwriting; use
            // AddEditItem or EditItem to replace a value.
            if ( contents.ContainsKey( name ) == false )
                contents.Add( name, value );
            else
                throw new System.InvalidOperationException( string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFrameworkVS.Properties.Resources.WizardInputsIllegalAdd, name, taskName ) );
        }

        /// <summary>
        /// This method is a convience function that acts exactly like the above method,
        /// The level of abstraction that the above method gives us is not needed.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public virtual void AddItem( string name, object value )
        {
            Hashtable contents;

            // defaultTask is read at call time, so a CurrentTask change between calls sends items
            // to different tables.
            if ( tasks.ContainsKey( defaultTask ) )
                contents = (Hashtable)tasks[defaultTask];
            else
            {
                contents = new Hashtable();
                tasks.Add( defaultTask, contents );
            }

            if ( contents.ContainsKey( name ) == false )
                contents.Add( name, value );
            else
                throw new System.InvalidOperationException( string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFrameworkVS.Properties.Resources.WizardInputsIllegalAdd, name, defaultTask ) );
        }

        /// <summary>
        /// This method changes the value of the name/value pair member passed in.
        /// </summary>
        /// <param name="taskName">The task to be used for this edit</param>
        /// <param name="name">"The name of the member to edit."</param>
        /// <param name="value">"The value of the member to edit."</param>
        public virtual void EditItem( string taskName, string name, object value )
        {
            // Editing needs both the task and the name to exist; a missing task throws
            // NullReferenceException and a missing name throws InvalidOperationException.
            if ( tasks.ContainsKey( taskName ) )
            {
                Hashtable contents = (Hashtable)tasks[taskName];

                if ( contents.ContainsKey( name ) )
                    contents[name] = value;
                else
                    throw new System.InvalidOperationException( string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFrameworkVS.Properties.Resources.WizardInputsIllegalEdit, name, taskName ) );
            }
            else
                throw new System.NullReferenceException( string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFrameworkVS.Properties.Resources.WizardInputsNullTask, taskName ) );
        }

        /// <summary>
        /// This method adds the name/value pair to the task passed in, or changes its value
        /// if the member already exists.
        /// </summary>
        /// <param name="taskName">The task to be used for this edit</param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public virtual void AddEditItem( string taskName, string name, object value )
        {
            Hashtable contents;

            // Upsert: never throws on a duplicate name, it just replaces the stored value.
            if ( tasks.ContainsKey( taskName ) )
                contents = (Hashtable)tasks[taskName];
            else
            {
                contents = new Hashtable();
                tasks.Add( taskName, contents );
            }

            if ( contents.ContainsKey( name ) == false )
                contents.Add( name, value );
            else
                contents[name] = value;
        }

        /// <summary>
        /// This method is a convience function that acts exactly like the above method,
        /// The level of abstraction that the above method gives us is not needed.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public virtual void AddEditItem( string name, object value )
        {
            Hashtable contents;

            if ( tasks.ContainsKey( defaultTask ) )
                contents = (Hashtable)tasks[defaultTask];
            else
            {
                contents = new Hashtable();
                tasks.Add( defaultTask, contents );
            }

            if ( contents.ContainsKey( name ) == false )
                contents.Add( name, value );
            else
                contents[name] = value;
        }

        /// <summary>
        /// This method is a convience function that acts exactly like EditItem with a task name,
        /// but it uses the current task.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public virtual void EditItem( string name, object value )
        {
            // Same two failure cases as the task-named EditItem, checked against the current task.
            if ( tasks.ContainsKey( defaultTask ) )
            {
                Hashtable contents = (Hashtable)tasks[defaultTask];

                if ( contents.ContainsKey( name ) )
                    contents[name] = value;
                else
                    throw new System.InvalidOperationException( string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFrameworkVS.Properties.Resources.WizardInputsIllegalEdit, name, defaultTask ) );
            }
            else
                throw new System.NullReferenceException( string.Format(CultureInfo.CurrentCulture, Microsoft.WizardFrameworkVS.Properties.Resources.WizardInputsNullTask, defaultTask ) );
        }

        /// <summary>
        /// This method removes the name/value pair from the contents for the task passed in.
        /// </summary>
        /// <param name="taskName">The task that will be the target for the removal</param>
        /// <param name="name">"The name of the member to remove."</param>
        public virtual void RemoveItem( string taskName, string name )
        {
            // Hashtable returns null for a missing key, so removing from an unknown task does
            // nothing and no task table is ever created here.
            Hashtable contents = (Hashtable)tasks[taskName];

            if ( contents != null )
                contents.Remove( name );
        }

        /// <summary>
        /// This method removes the name/value pair from the contents for the DefaultTask task.
        /// </summary>
        /// <param name="name">"The name of the member to remove."</param>
        public virtual void RemoveItem( string name )
        {
            Hashtable contents = (Hashtable)tasks[defaultTask];

            if ( contents != null )
                contents.Remove( name );
        }

        /// <summary>
        /// This method searches for the member passed in by name and
        /// returns its value if found
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="name">"The name of the member to search for."</param>
        /// <returns>The member or null if not found</returns>
        public virtual object FindItem( string taskName, string name )
        {
            // Returns null both when the task or name is missing and when null was stored, so
            // callers cannot tell these apart.
            Hashtable contents = (Hashtable)tasks[taskName];

            if ( contents != null )
                return contents[name];
            else
                return null;
        }

        /// <summary>
        /// This method is identical to the above method, but it uses the defaultTask member.
        /// The level of abstraction that the above method gives us is not needed.
        /// </summary>
        /// <param name="name">"The name of the member to search for </param>
        /// <returns></returns>
        public virtual object FindItem( string name )
        {
            // Looks in the current task only; items added under a named task are not found here
            // unless that name is current.
            Hashtable contents = (Hashtable)tasks[defaultTask];

            if ( contents != null )
                return contents[name];
            else
                return null;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// This is used to set which hashtable of wizard inputs should be targeted.
        /// </summary>
        public virtual string CurrentTask
        {
            get
            {
                return defaultTask;
            }
            set
            {
                // Only switches the target; the new task's table is not created until something is
                // added to it.
                defaultTask = value;
            }
        }

        /// <summary>
        /// This method gets an IEnumerator for the tasks in the wizard inputs object.
        /// </summary>
        /// <returns>"An IEnumerator containing the list of tasks in the inputs object."</returns>
        public virtual IEnumerator GetTaskNamesEnumerator()
        {
            // Keys are task names; adding a task while enumerating invalidates this enumerator.
            return tasks.Keys.GetEnumerator();
        }

        /// <summary>
        /// This method returns an IEnumerator containing all the parameters in the inputs object for the task passed in.
        /// It can be used to enumerate the entire contents of the inputs object.
        /// </summary>
        /// <param name="taskName">"The name of the task for which to return an enumerator."</param>
        /// <returns>IEnumerator containing the parameters in the given task</returns>
        public virtual IEnumerator GetTaskItemEnumerator( string taskName )
        {
            Hashtable contents = (Hashtable)tasks[taskName];

            // Returns null rather than an empty enumerator for an unknown task, so callers must
            // check before MoveNext.
            if ( contents != null )
                return contents.Keys.GetEnumerator();
            else
                return null;
        }
        #endregion
    }
}
