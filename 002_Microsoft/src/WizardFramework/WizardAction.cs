using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Microsoft.WizardFramework
{
    /// <summary>
    /// WizardAction
    /// Holds information about an Action shown on the panels.
    /// </summary>
    [ComVisible(false)]
    public class WizardAction
    {
        /// <summary>
        /// The warning, failure and corrective-step lists stay null until the first message is
        /// added.
        /// </summary>
        private string _id;
        private string _title;
        private string _description;
        private bool _isGroup;

        private List<string> _warnings;
        private List<string> _failures;
        private List<string> _correctiveSteps;
        private WizardActionStatus _status;

        /// <summary>
        /// Initializes a new instance of the WizardAction class
        /// </summary>
        /// <param name="id">The id of the Action.</param>
        /// <param name="title">The title of the Action.</param>
        /// <param name="description">The user friendly description of the Action.</param>
        /// <param name="isGroup">Indicates whether the Action is a section heading containing sub actions.</param>
        /// <param name="status">Indicates the action's status.</param>
        public WizardAction(string id, string title, string description, bool isGroup, WizardActionStatus status)
        {
            // An empty id is rejected as well as a null one; both cases throw
            // ArgumentNullException.
            if (String.IsNullOrEmpty(id))
            {
                throw new ArgumentNullException("id");
            }

            // Title must be non-empty because the summary page writes it into the RTF line for
            // each action. Description may be null.
            if (String.IsNullOrEmpty(title))
            {
                throw new ArgumentNullException("title");
            }

            _id = id;
            _title = title;
            _description = description;
            _isGroup = isGroup;
            _status = status;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the Action's unique Id.
        /// </summary>
        public string Id
        {
            get
            {
                return _id;
            }

            // The setters do not repeat the constructor checks, so Id and Title may later be set
            // to null or empty.
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Gets or sets the title of the Action.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }

            set
            {
                _title = value;
            }
        }

        /// <summary>
        /// Gets or sets the description of the Action.
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the Action is a section heading containing sub actions.
        /// </summary>
        public bool IsGroup
        {
            get
            {
                return _isGroup;
            }

            set
            {
                _isGroup = value;
            }
        }

        /// <summary>
        /// Gets or sets the Action's status.
        /// </summary>
        public WizardActionStatus Status
        {
            get
            {
                return _status;
            }

            set
            {
                _status = value;
            }
        }

        /// <summary>
        /// Gets the List&lt;string&gt; of warning messages for the Action.
        /// </summary>
        public List<string> Warnings
        {
            // Returns null when no warning has been added or after RemoveAllWarnings, so callers
            // must check for null before enumerating.
            get
            {
                // The live list is returned, so callers can change the action's warnings without
                // AddWarning.
                return _warnings;
            }
        }

        /// <summary>
        /// Gets the List&lt;string&gt; of failure messages for the Action.
        /// </summary>
        public List<string> Failures
        {
            // Null until the first AddFailure call, and null again after RemoveAllFailures.
            get
            {
                return _failures;
            }
        }

        /// <summary>
        /// Gets the List&lt;string&gt; of corrective steps for the Action.
        /// </summary>
        public List<string> CorrectiveSteps
        {
            // Null until the first AddCorrectiveStep call; corrective steps have no removal
            // method.
            get
            {
                return _correctiveSteps;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Add a warning message and create the warning List
        /// if it doesn't already exist.
        /// </summary>
        /// <param name="warning">The warning message text.</param>
        public void AddWarning(string warning)
        {
            try
            {
                // The list is created on first use, so the first call on a new action and the
                // first call after RemoveAllWarnings both succeed.
                if (_warnings == null)
                {
                    _warnings = new List<string>();
                }

                if (_warnings != null)
                {
                    // Null and duplicate messages are stored as given, in the order they were
                    // added.
                    _warnings.Add(warning);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes all warning messages.
        /// </summary>
        public void RemoveAllWarnings()
        {
            // Resets to null rather than clearing, so lists previously returned by Warnings keep
            // their old entries.
            _warnings = null;
        }

        /// <summary>
        /// Add a failure message and create the failure List
        /// if it doesn't already exist.
        /// </summary>
        /// <param name="failure">The failure message text.</param>
        public void AddFailure(string failure)
        {
            try
            {
                if (_failures == null)
                {
                    _failures = new List<string>();
                }

                if (_failures != null)
                {
                    _failures.Add(failure);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Removes all failure messages.
        /// </summary>
        public void RemoveAllFailures()
        {
            // Sets the list to null, so Failures returns null until the next AddFailure call.
            _failures = null;
        }

        /// <summary>
        /// Add a corrective step message and create the corrective step List
        /// if it doesn't already exist.
        /// </summary>
        /// <param name="correctiveStep">The corrective step text.</param>
        public void AddCorrectiveStep(string correctiveStep)
        {
            // Same lazy creation as for warnings and failures; entries are kept in the order they
            // were added.
            if (_correctiveSteps == null)
            {
                _correctiveSteps = new List<string>();
            }

            if (_correctiveSteps != null)
            {
                _correctiveSteps.Add(correctiveStep);
            }
        }

        #endregion
    }

    /// <summary>
    /// The status of a wizard action.
    /// </summary>
    public enum WizardActionStatus
    {
        NotStarted,
        Incomplete,
        Complete,
        CompleteWithWarnings,
        CompleteWithFailures
    }
}
