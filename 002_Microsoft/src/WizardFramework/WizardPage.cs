/*
 * Builds a tree of wizard pages, each a user control with an info strip at the bottom, whose
 * sub-pages are kept both in a lookup keyed by Id and in an ordered list of ids that sets the
 * visiting order. Adding, inserting or removing a sub-page keeps those two collections in step,
 * sets the child's parent link, asks the navigation guide reached through this page's step to add
 * or drop matching steps, then has the wizard refresh its steps and buttons. BranchPage children
 * mark alternative paths, and OnBranchChange swaps which branch's descendants get steps. Next and
 * previous navigation walk the ordered lists through each parent's active sub-page, which Activate
 * and Deactivate set and clear, while the actions list gathers status, warnings, failures and
 * corrective steps.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.WizardFramework.Properties;

namespace Microsoft.WizardFramework
{
	/// <summary>
	/// A page and a node of the page tree; BranchPage and ConfirmationPage are told apart from it
	/// by exact GetType comparisons.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    public class WizardPage : System.Windows.Forms.UserControl
    {
        protected System.Windows.Forms.Panel infoPanel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// SortedList orders by key, so visiting order comes from _subPageList instead. Both
        /// collections stay null until the first add and go back to null when the last sub-page is
        /// removed, and RemoveAllSubPages relies on that to stop.
        /// </summary>
        private SortedList<string, WizardPage> _subPages;
        private List<string> _subPageList;
        /// <summary>
        /// Null until the first AddAction call.
        /// </summary>
        private List<WizardAction> _actions;
		private string _pageId = string.Empty;
		private string _headlineText = string.Empty;
		private string _stepTitle = string.Empty;
		private WizardPage _parentPage;
		/// <summary>
		/// Id of the selected BranchPage child, empty until OnBranchChange picks one; navigation
		/// descends only into the branch whose Id matches.
		/// </summary>
		private string _branchPageId = string.Empty;
        private Bitmap _logo;
        /// <summary>
        /// The warning icon with magenta made transparent, shown as the default info icon.
        /// </summary>
        private Bitmap _check;
		/// <summary>
		/// The child page on screen, set by Activate or SetActive on the child and cleared by its
		/// Deactivate; NextSubPage and PreviousSubPage step from it.
		/// </summary>
		private WizardPage _activeSubPage;
		private System.Windows.Forms.RichTextBox _infoRTBox;
        private System.Windows.Forms.TextBox _infoDummyBox;
        private System.Windows.Forms.PictureBox _infoPictureBox;
        /// <summary>
        /// This page's step in the orientation panel; its NavGuide is the guide used to insert and
        /// remove steps for sub-pages.
        /// </summary>
        private OrientationPanel.Step _navStep;
		private bool _visited;
		private bool _skippable;
		private bool _showInfoPanel;
		private string _helpKeyword = string.Empty;
		private WizardForm _wizard;
		private bool _cancellable = true;
		/// <summary>
		/// Set on re-parenting so the next OnActivated moves focus once.
		/// </summary>
		private bool _parentChanged;

		/// <summary>
		/// A page built this way has no wizard; of the members here, only the Headline and Logo
		/// setters check for that.
		/// </summary>
		public WizardPage()
        {
            Initialize();
        }

		public WizardPage(WizardForm wizard)
        {
			if (wizard == null)
				throw new ArgumentNullException("wizard");

			_wizard = wizard;

			Initialize();
		}

		/// <summary>
		/// parentPage is only stored here; AddSubPage or an insert is what puts a page into its
		/// parent's collections, and they overwrite this link.
		/// </summary>
		public WizardPage(WizardForm wizard, WizardPage parentPage)
        {
			if (wizard == null)
				throw new ArgumentNullException("wizard");

			_wizard = wizard;
			
			_parentPage = parentPage;
			Initialize();
		}

		private void Initialize()
        {
            InitializeComponent();
            // A fresh GUID gives each page a distinct key in its parent's lookup unless Id is set
            // to something else.
            _pageId = Guid.NewGuid().ToString();
            _logo = Resources.Placeholder;
        }

		protected WizardForm Wizard
		{
			get { return _wizard; }
		}

        public string InfoRTBoxText
        {
            // A tab is put in front so the text clears the 16x16 icon placed at the same corner;
            // the getter leaves that tab out, so reading and writing back keeps the text.
            set { _infoRTBox.Text = '\t' + value; }
            get { return _infoRTBox.Text.StartsWith("\t") ? _infoRTBox.Text.Substring(1) : _infoRTBox.Text; }
        }

        public System.Drawing.Size InfoRTBoxSize
        {
            set
            {
                _infoRTBox.Size = value;
                // The disabled text box sits one pixel outside the rich text box on each side to
                // draw its border; 500x44 here gives 502x46, as the designer sizes do.
                _infoDummyBox.Size = new Size(value.Width + 2, value.Height + 2);
            }
            get { return _infoRTBox.Size; }
        }

        public Bitmap InfoRTBoxIcon
        {
            set { _infoPictureBox.Image = value; }
            get { return (Bitmap)_infoPictureBox.Image; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Sub-pages are disposed through this page's own lookup, and each one's Dispose
                // goes on to its own sub-pages.
                if (_subPages != null)
                {
                    foreach (KeyValuePair<string, WizardPage> subPage in _subPages)
                    {
                        if (subPage.Value != null)
                            subPage.Value.Dispose();
                    }
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Public Properties

		internal OrientationPanel.Step NavStep
		{
			set { _navStep = value; }
			get { return _navStep; }
		}

		internal string BranchPageId
		{
			set { _branchPageId = value; }
			get { return _branchPageId; }
		}

		public WizardPage ParentPage
		{
			set { _parentPage = value; }
			get { return _parentPage; }
		}
		
		/// <summary>
		/// Activate applies this same value again each time the page is shown.
		/// </summary>
		public bool ShowInfoPanel
		{
			set
			{
				_showInfoPanel = value;
				_infoRTBox.Visible = _showInfoPanel;
				_infoDummyBox.Visible = _showInfoPanel;
				_infoPictureBox.Visible = _showInfoPanel;
                infoPanel.Visible = _showInfoPanel;
			}
			get { return _showInfoPanel; }
		}

		public string Id
		{
			set { _pageId = value; }
			get { return _pageId; }
		}

		public string Headline
		{
			get { return _headlineText; }
			set
			{
				_headlineText = value;
				// The text is pushed to the wizard only while this page is the active one.
				if (Wizard != null && Wizard.ActivePage == this)
					Wizard.HeadlineText = _headlineText;
			}
		}

		public string StepTitle
		{
			get { return _stepTitle; }
			set
			{
				_stepTitle = value;
				// Pages without a step yet just keep the title.
				if (_navStep != null)
					_navStep.Text = _stepTitle;
			}
		}

		public bool Skippable
		{
			set { _skippable = value; }
			get { return _skippable; }
		}

		public bool Visited
		{
			set { _visited = value; }
			get { return _visited; }
		}

        public Bitmap Logo
        {
            set
            {
                _logo = value;
                // A page built without a wizard only keeps the logo, as Headline keeps its text.
                if(Wizard != null && Wizard.ActivePage == this)
                    Wizard.RefreshPageLogo();
            }
            get { return _logo; }
        }

		public WizardPage NextSubPage
		{
			get { return NextSubPageFromPage(_activeSubPage); }
		}

		/// <summary>
		/// Returns the sub-page after thePage in this page's order, or the first one when thePage
		/// is null. With no sub-pages it defers to the parent's NextSubPage, so a leaf continues
		/// after its parent's active sub-page. A BranchPage entry is passed over unless it is the
		/// selected branch, in which case its own next sub-page is used, and moving on to later
		/// entries if it has none. Example: order [A, B, C] with thePage B gives C; with thePage C
		/// it gives null without climbing to the parent.
		/// </summary>
		public WizardPage NextSubPageFromPage(WizardPage thePage)
		{
			if (_subPageList == null || _subPageList.Count == 0)
			{
				if (ParentPage != null)
                    return ParentPage.NextSubPage;

				return null;
			}

			int index = 0;

			if (thePage != null)
			{
				index = _subPageList.IndexOf(thePage.Id);
				// A page not in the list (index -1) or the last entry ends the search.
				if (index < 0 || index >= _subPageList.Count - 1)
					return null;
				
				index++;
			}

			WizardPage newActiveSubPage = null;

            for (int i = index; i < _subPageList.Count; i++)
            {
                newActiveSubPage = _subPages[_subPageList[i]];
                if (newActiveSubPage.GetType() == typeof (BranchPage))
				{
					if (BranchPageId == newActiveSubPage.Id)
					{
						WizardPage thisPage = newActiveSubPage.NextSubPage;
						if (thisPage != null)
							return thisPage;
					}
				}
				else
					return newActiveSubPage;
			}

			return null;
		}

		public int GetSubPageCount()
		{
			return _subPageList == null ? 0 : _subPageList.Count;
		}
		
		/// <summary>
		/// Steps back from the active sub-page; at the first entry, a page inside a BranchPage
		/// returns the branch's parent, so the branch itself is never landed on. Example: order [A,
		/// B] with B active gives A.
		/// </summary>
		public WizardPage PreviousSubPage
		{
			get
			{
				if (_activeSubPage == null)
					return null;

				int prevIndex = _subPageList.IndexOf(_activeSubPage.Id);
				if (prevIndex == 0)
				{
					if (ParentPage != null &&
						ParentPage.GetType() == typeof (BranchPage))
					{
						return ParentPage.ParentPage;
					}

					return null;
				}

				return _subPages[_subPageList[prevIndex - 1]];
			}
		}

		public WizardPage ActiveSubPage
		{
			get { return _activeSubPage; }
		}

		/// <summary>
		/// Recurses up the parent links to the root.
		/// </summary>
		public WizardPage TopMostPage
		{
			get { return ParentPage == null ? this : ParentPage.TopMostPage; }
		}

		/// <summary>
		/// The parent, or this page itself at the root.
		/// </summary>
		public WizardPage OnePageUp
		{
			get { return ParentPage != null ? ParentPage : this; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Each add and insert path calls this before it touches either collection.
		/// </summary>
		private void CreateLists()
		{
			try
			{
				if (_subPages == null)
					_subPages = new SortedList<string, WizardPage>();

				if (_subPageList == null)
					_subPageList = new List<string>();
			}
			catch
            {
                throw;
            }
		}

		/// <summary>
		/// index is the position the new page now holds in _subPageList; the guide is asked to
		/// place its step after the entry just before it, or after this page itself at position 0.
		/// Example: index 2 anchors to the entry at 1. Nothing happens when this page has no step
		/// or guide.
		/// </summary>
		private void InsertNavStep(int index, WizardPage page)
		{
			WizardPage theParentPage = null;

			if (index > 0)
				theParentPage = _subPages[_subPageList[index - 1]];
			else
				theParentPage = this;

            if (_navStep != null && _navStep.NavGuide != null)
            {
                _navStep.NavGuide.InsertStepAfterPage(theParentPage, page);
            }
		}

		/// <summary>
		/// Judges by the first entry in visiting order only.
		/// </summary>
		public bool HasBranchPage()
		{
            if (_subPages == null || _subPages.Count == 0)
				return false;

			WizardPage firstPage = _subPages[_subPageList[0]];
			return firstPage as BranchPage != null;
		}

		/// <summary>
		/// Once the first child is a branch, a non-branch page is passed to
		/// WizardForm.ThrowException.
		/// </summary>
		private void CheckForBranchPage(WizardPage page)
		{
			if (HasBranchPage() && page.GetType () != typeof (BranchPage))
				WizardForm.ThrowException(Resources.CouldNotAddNonBranchPage);
		}

		/// <summary>
		/// Every path through the loop body returns, so only the parent is checked and the walk
		/// goes upward by recursion; the ref flag reports whether a branch ancestor was met.
		/// </summary>
		private bool InSelectedBranch(ref bool HasBranchParentPage)
		{
			HasBranchParentPage = false;
			WizardPage thePage = ParentPage;

			while (thePage != null)
			{
				if (thePage.GetType() == typeof(BranchPage))
				{
					HasBranchParentPage = true;
					// Reports true only when the nearest branch ancestor is the selected branch of
					// its own parent.
					if (thePage.ParentPage != null && thePage.ParentPage.BranchPageId == thePage.Id)
						return true;

					return false;
				}

				return thePage.InSelectedBranch(ref HasBranchParentPage);
			}

			return false;
		}

		/// <summary>
		/// Ids are compared ignoring case under the current culture.
		/// </summary>
		public bool IsSelectedBranch()
		{
            return _parentPage != null &&
                this.GetType() == typeof (BranchPage) &&
                string.Compare(_parentPage._branchPageId, _pageId, true, System.Globalization.CultureInfo.CurrentCulture) == 0;
        }

        /// <summary>
        /// A page with no branch ancestor always gets a step; one under a branch gets one only when
        /// that branch is selected.
        /// </summary>
        internal static bool OKToInsertNavStep(WizardPage page)
		{
			// Don't add Nav Steps for branch pages, it would create a duplicate navstep for the branchpage
			if (page.GetType() == typeof(BranchPage))
				return false;

			// we don't want to add a nav step for a subpage whose parent has a branch page, unless it's
			// a sub page of the selected branch, which means the parent page of *that* parent is
			// the selected branch, which means the sub page is of type BranchPage
			if (page.ParentPage != null)
			{
				bool HasBranchParentPage = false;
				if (page.InSelectedBranch(ref HasBranchParentPage))
					return true;

				if (HasBranchParentPage)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Exact type check, so a confirmation page can never be given sub-pages.
		/// </summary>
		private void CheckForConfirmationPage()
		{
			if (this.GetType() == typeof(ConfirmationPage))
				throw new Exception(Resources.ConfirmationPageNoSubPage);
        }

		/// <summary>
		/// Appends page at the end of the visiting order and returns its position, the count before
		/// the add, so the first child gets 0. Adding to the lookup first means a duplicate Id
		/// throws ArgumentException from SortedList.Add before the list or the parent link change.
		/// </summary>
		public int AddSubPage(WizardPage page)
		{
			if (page == null)
				throw new ArgumentNullException("page");

			CheckForConfirmationPage();
            CreateLists();
            CheckForBranchPage(page);

            try
            {
                _subPages.Add(page._pageId, page);
            }
            catch
            {
                throw;
            }

            try
            {
                int currCount = _subPageList.Count;
                _subPageList.Add(page._pageId);

                if (_subPageList.Count > currCount)
                {
					// The parent link has to be set before OKToInsertNavStep, which walks
					// ParentPage.
					page._parentPage = this;

					if (OKToInsertNavStep(page))
					{
						InsertNavStep(currCount, page);
						Wizard.EnableNavigationSteps();
						Wizard.EnableNavigationButtons();
					}

                    return currCount;
                }
            }
            catch
            {
                throw;
            }

            return -1;
		}

		/// <summary>
		/// Puts page at pageId's position, moving it and later entries back, and returns that
		/// position. Example: order [A, B, C], inserting before B gives index 1 and [A, new, B, C].
		/// A duplicate Id or an unknown pageId goes to WizardForm.ThrowException before either
		/// collection changes.
		/// </summary>
		public int InsertSubPageBefore(string pageId, WizardPage page)
		{
			if (page == null)
				throw new ArgumentNullException("page");

			CheckForConfirmationPage();
			CreateLists();
			CheckForBranchPage(page);

			if (_subPages.ContainsKey(page.Id))
				WizardForm.ThrowException(Resources.CouldNotInsertSubPageExists, page.Id);

			int index = _subPageList.IndexOf(pageId);
			if (index < 0 || index > _subPageList.Count - 1)
				WizardForm.ThrowException(Resources.CouldNotInsertSubPageBeforeNotExist, page.Id, pageId, pageId);

			try
			{
				_subPages.Add(page._pageId, page);
				_subPageList.Insert(index, page.Id);
				page._parentPage = this;

				if (OKToInsertNavStep(page))
				{
					InsertNavStep(index, page);
					Wizard.EnableNavigationSteps();
					Wizard.EnableNavigationButtons();
				}

				return index;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// index must name an existing entry; the List indexer throws ArgumentOutOfRangeException
		/// otherwise.
		/// </summary>
		public int InsertSubPageBefore(int index, WizardPage page)
		{
			try
			{
				return InsertSubPageBefore(_subPageList[index], page);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Same checks as InsertSubPageBefore, but the new page goes one place later. Example:
		/// order [A, B, C], inserting after B gives index 2 and [A, B, new, C].
		/// </summary>
		public int InsertSubPageAfter(string pageId, WizardPage page)
		{
			if (page == null)
				throw new ArgumentNullException("page");

			CheckForConfirmationPage();
			CreateLists();
			CheckForBranchPage(page);

			if (_subPages.ContainsKey(page.Id))
                WizardForm.ThrowException(Resources.CouldNotInsertSubPageExists, page.Id);

			int index = _subPageList.IndexOf(pageId);
			if (index < 0 || index > _subPageList.Count - 1)
				WizardForm.ThrowException(Resources.CouldNotInsertSubPageBeforeNotExist, page.Id, pageId, pageId);

			try
			{
				_subPages.Add(page._pageId, page);
				_subPageList.Insert(index + 1, page.Id);
				page._parentPage = this;

				if (OKToInsertNavStep(page))
				{
					InsertNavStep(index + 1, page);
					Wizard.EnableNavigationSteps();
					Wizard.EnableNavigationButtons();
				}

				return index + 1;
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// index must name an existing entry in the current order.
		/// </summary>
		public int InsertSubPageAfter(int index, WizardPage page)
		{
			try
			{
				return InsertSubPageAfter(_subPageList[index], page);
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Detaches a direct child by id: the wizard's active page and any page with an active
		/// descendant are refused, the child's own sub-tree is emptied first so those steps go too,
		/// then its step is removed and it leaves both collections. An id missing from the lookup
		/// makes its indexer throw KeyNotFoundException.
		/// </summary>
		public void RemoveSubPage(string pageId)
		{
			if (pageId == null)
				throw new ArgumentNullException("pageId");

			if (_subPages == null || _subPages.Count == 0)
                WizardForm.ThrowException(Resources.CouldNotRemoveSubPageListEmpty, pageId);

			if (_subPageList == null || _subPageList.Count == 0)
                WizardForm.ThrowException(Resources.CouldNotRemoveSubPageListEmpty, pageId);

			try
			{
				WizardPage tempPage = _subPages[pageId];
				if (tempPage == null)
                    WizardForm.ThrowException(Resources.CouldNotRemoveSubPageNotInList, pageId);
				else if (tempPage == Wizard.ActivePage)
                    WizardForm.ThrowException(Resources.CouldNotRemoveActiveSubPage);
				else if (tempPage.HasActiveSubPage())
                    WizardForm.ThrowException(Resources.CouldNotRemoveSubPageWithActiveSubPage);

				if (tempPage.SubPageCount > 0)
					tempPage.RemoveAllSubPages();

				if (tempPage._navStep != null)
					tempPage._navStep.NavGuide.RemoveStep(tempPage);

				_subPages.Remove(pageId);
				_subPageList.Remove(pageId);

				// Going back to null lets RemoveAllSubPages and the lazy creation in CreateLists
				// see an empty page as never populated.
				if (_subPageList.Count == 0)
				{
					_subPageList = null;
					_subPages = null;
				}

				Wizard.EnableNavigationSteps();
				Wizard.EnableNavigationButtons();
			}
			catch
			{
				throw;
			}
		}

		public void RemoveSubPage(int index)
		{
			if (_subPages == null || _subPages.Count == 0)
                WizardForm.ThrowException(Resources.CouldNotRemoveSubPageListEmptyIndex, index);

			if (_subPageList == null || _subPageList.Count == 0)
                WizardForm.ThrowException(Resources.CouldNotRemoveSubPageListEmptyIndex, index);

			string pageId = _subPageList[index];
			RemoveSubPage(pageId);
		}

		/// <summary>
		/// Removes the entry at position 0 until the last removal nulls the collections; an
		/// exception from a refused child stops it with earlier children already gone.
		/// </summary>
		public void RemoveAllSubPages()
		{
			while (_subPages != null)
				RemoveSubPage(0);
		}

		/// <summary>
		/// Mirrors the refusals in RemoveSubPage.
		/// </summary>
		public bool IsRemovable()
		{
			return Wizard.ActivePage != this && !HasActiveSubPage();
		}

		/// <summary>
		/// Searches depth first at any depth, checking each level's lookup before descending.
		/// </summary>
		public bool IsSubPage(WizardPage page)
		{
			if (SubPageCount > 0)
			{
				if (_subPages.ContainsKey(page.Id))
					return true;
				
				for (int subPageIndex = 0; subPageIndex < _subPageList.Count; subPageIndex++)
				{
					if (_subPages[_subPageList[subPageIndex]].IsSubPage(page))
						return true;
				}
			}

			return false;
		}

        public int SubPageCount
        {
            get { return _subPageList == null ? 0 : _subPageList.Count; }
		}

		/// <summary>
		/// A direct child is found through the lookup first; deeper pages are searched in visiting
		/// order.
		/// </summary>
		public WizardPage GetSubPage(string pageId)
		{
			if (pageId == null)
				throw new ArgumentNullException("pageId");

			if (_subPages == null || _subPages.Count == 0)
				WizardForm.ThrowException(Resources.CouldNotGetSubPageListEmpty, pageId);

			if (_subPages.ContainsKey(pageId))
				return _subPages[pageId];

			// Recursion covers nested pages depth first, skipping children with no sub-pages; a
			// lookup that finds nothing below returns null.
			for (int i = 0; i < _subPages.Count; i++)
			{
				// FindSubPage skips children with no sub-pages, which would otherwise hit
				// GetSubPage's empty-list ThrowException.
				WizardPage wizPage = _subPages[_subPageList[i]].FindSubPage(pageId);
				if (wizPage != null)
					return wizPage;
			}

			return null;
		}

		/// <summary>
		/// Looks a page up among the sub-pages at any depth; null when this page has none.
		/// </summary>
		internal WizardPage FindSubPage(string pageId)
		{
			return SubPageCount == 0 ? null : GetSubPage(pageId);
		}

		/// <summary>
		/// index is a position in this page's own order, so the lookup finds it among the direct
		/// children.
		/// </summary>
		public WizardPage GetSubPage(int index)
		{
			if (_subPageList == null || _subPageList.Count == 0)
				WizardForm.ThrowException(Resources.CouldNotGetSubPageListEmptyIndex, index);

			return GetSubPage(_subPageList[index]);
		}

		/// <summary>
		/// True when this page's active child is the wizard's active page, or any descendant
		/// reports so; a page with no sub-pages returns false even while shown itself.
		/// </summary>
		public bool HasActiveSubPage()
		{
			if (_subPages == null || _subPages.Count == 0)
				return false;

			if (_activeSubPage == Wizard.ActivePage)
				return true;

			foreach (WizardPage subPage in _subPages.Values)
			{
				if (subPage.HasActiveSubPage())
					return true;
			}

			return false;
		}

		/// <summary>
		/// Counts ancestors that are not branch pages. Example: root, then a BranchPage, then page
		/// X: X's parent is the branch and is not counted, the root is, so X gets 1; a page
		/// directly under the root also gets 1, the root 0.
		/// </summary>
		public int IndentationLevel
		{
			get
			{
				int level = 0;
				WizardPage thePage = ParentPage;

				while (thePage != null)
				{
					if (thePage.GetType() != typeof(BranchPage))
                        level++;
                    
                    thePage = thePage.ParentPage;
				}

				return level;
			}
		}

		/// <summary>
		/// Assumes the page already has a step.
		/// </summary>
		public void EnableStep(bool enable)
		{
			_navStep.Enabled = enable;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Marks this page as its parent's active sub-page without running the activation hooks; a
		/// root page returns false.
		/// </summary>
		internal bool SetActive()
		{
			if (ParentPage != null)
			{
				ParentPage._activeSubPage = this;
				return true;
			}

			return false;
		}

		/// <summary>
		/// OnActivate can veto, and then nothing changes. The parent's active sub-page is set
		/// before the wizard is told, so that state is current when ActivatePage runs.
		/// </summary>
		internal bool Activate()
		{
			if (!OnActivate())
				return false;

			// for sub-pages, set this one as active
			if (ParentPage != null)
			{
				// Before this subpage is displayed, set it as the active page

				ParentPage._activeSubPage = this;
			}

			_infoRTBox.Visible = ShowInfoPanel;
			_infoDummyBox.Visible = ShowInfoPanel;
			_infoPictureBox.Visible = ShowInfoPanel;
			infoPanel.Visible = ShowInfoPanel;

			// Marks the page visited before the wizard shows it.
			_visited = true;
			this.Visible = true;

			Wizard.ActivatePage(this);
			OnActivated();

			return true;
		}

		/// <summary>
		/// OnDeactivate can veto first; the step must exist, since it is deselected without a
		/// check.
		/// </summary>
		internal bool Deactivate()
		{
			if (!OnDeactivate())
				return false;

			// for sub-pages, deselect this one as active
			if (ParentPage != null)
				ParentPage._activeSubPage = null;

			_navStep.Selected = false;
			this.Visible = false;

			OnDeactivated();
			return true;
		}

		#endregion

		#region Virtual Methods

        public virtual bool OnActivate()
        {
            return true;
        }

        /// <summary>
        /// Returns the first control in collection order that is a tab stop, visible and enabled,
        /// or null.
        /// </summary>
        private Control FirstSelectableControl(Control.ControlCollection controls)
        {
            if (controls != null)
            {
                foreach (Control control in this.Controls)
                {
                    if (control.TabStop && control.Visible && control.Enabled)
                        return control;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Focus moves only on the first activation after a re-parent, falling back to the wizard's
        /// AcceptButton when no control qualifies.
        /// </summary>
        public virtual void OnActivated()
        {
			if (_parentChanged)
			{
				_parentChanged = false;
				Control control = FirstSelectableControl(this.Controls)
                                  ?? Wizard.AcceptButton as Control;
                if (control != null)
                    control.Focus();
			}
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            _parentChanged = true;
        }

		public virtual bool OnDeactivate()
		{
			return true;
		}

		public virtual void OnDeactivated()
		{
		}

		public virtual bool CanDeactivate
		{
			get { return true; }
		}

		public virtual bool CanActivate
		{
			get { return true; }
		}

		/// <summary>
		/// True only when every sub-page at every depth is valid; an override that skips the base
		/// getter loses that check.
		/// </summary>
		public virtual bool IsDataValid
		{
			get
			{
				if (_subPages != null)
				{
					foreach (WizardPage subPage in _subPages.Values)
					{
						if (!subPage.IsDataValid)
							return false;
					}
				}

				return true;
			}
		}

		#endregion

		#region Handling Branching
		
		/// <summary>
		/// precPage is passed by ref and moved to each inserted page, so steps chain in visiting
		/// order. Example: a branch holding A, with children A1 and A2, then B, inserts after the
		/// start page A, A1, A2, B. Descent stops at a page whose first child is a BranchPage.
		/// </summary>
		internal void AddBranchNavSteps(ref WizardPage precPage, WizardPage page)
		{
			_navStep.NavGuide.InsertStepAfterPage(precPage, page);
			precPage = page;

			if (page._subPages == null || page._subPages.Count == 0)
				return;

			WizardPage firstSubPage = page._subPages[page._subPageList[0]];
			if (firstSubPage.GetType() == typeof (BranchPage))
				return;

			foreach (string pageId in page._subPageList)
                AddBranchNavSteps(ref precPage, page._subPages[pageId]);
		}

		/// <summary>
		/// Removes the steps of descendants before the page's own.
		/// </summary>
		private void RemoveBranchNavSteps(WizardPage page)
		{
			if (page._subPageList != null)
			{
				foreach (string pageId in page._subPageList)
                    RemoveBranchNavSteps(page._subPages[pageId]);
            }

			_navStep.NavGuide.RemoveStep(page);
		}

		/// <summary>
		/// The default lets any skip go ahead.
		/// </summary>
		public virtual bool OnSkip(WizardPage fromPage, WizardPage toPage)
		{
			return true;
		}

		/// <summary>
		/// Selecting the branch already selected does nothing. The new id must name a BranchPage
		/// child with at least one sub-page; an unknown id throws KeyNotFoundException and a
		/// non-branch page InvalidCastException. The old branch's steps are removed before the new
		/// branch's are added after this page.
		/// </summary>
		public void OnBranchChange(string branchPageId)
		{
			if (_branchPageId == branchPageId)
				return;

            if (_subPages == null || _subPages.Count == 0)
				WizardForm.ThrowException(Resources.NoBranchPage, Id);

			string previousBranchPageId = _branchPageId;
			try
			{
				BranchPage branchPage = (BranchPage)_subPages[branchPageId];
				if (branchPage == null)
					WizardForm.ThrowException(Resources.BranchNotExist, branchPageId);

				if (branchPage.SubPageCount == 0)
					WizardForm.ThrowException(Resources.BranchNoSubpage, branchPageId);

				// Remove the steps associated with the branch pages of the current active branch
				if (!string.IsNullOrEmpty(_branchPageId))
					RemoveBranchNavSteps((BranchPage)_subPages[_branchPageId]);

				_branchPageId = branchPageId;

				// Add the steps associated with the branch pages of the selected branch
				WizardPage parentPage = this;
                // Starting from this page puts the first branch step right after this page's own
                // step.
                foreach (string pageId in branchPage._subPageList)
                {
                    AddBranchNavSteps(ref parentPage, branchPage._subPages[pageId]);
                }

				Wizard.EnableNavigationSteps();
				Wizard.EnableNavigationButtons();
				Wizard.UpdateTitle();
			}
			catch
			{
				// On any failure the earlier selection is restored, so the next change still
				// removes the steps of the branch that is shown.
				_branchPageId = previousBranchPageId;
				throw;
			}
		}

		#endregion

		#region Other

		/// <summary>
		/// Null until an action is added.
		/// </summary>
		internal List<WizardAction> Actions
		{
			get { return _actions; }
		}

		/// <summary>
		/// Duplicates are found with IndexOf, which uses the action's Equals; returns true once the
		/// list has grown.
		/// </summary>
		protected bool AddAction(WizardAction action)
		{
			try
			{
				if (_actions == null)
					_actions = new List<WizardAction>();

				if (_actions.IndexOf(action) >= 0)
					throw new Exception(Resources.DuplicateWizardAction);

				int currCount = _actions.Count;
				_actions.Add(action);

				if (_actions.Count > currCount)
					return true;
			}
			catch
			{
				throw;
			}

			return false;
		}

        /// <summary>
        /// Builds the action from its parts and adds it under the same duplicate rule.
        /// </summary>
        protected bool AddAction(string actionId, string title, string description, bool isGroup,
            WizardActionStatus status)
        {
        	WizardAction action =
                new WizardAction(actionId, title, description, isGroup, status);

			return AddAction(action);
		}

		/// <summary>
		/// Updates the first action whose Id matches ignoring case and returns true, or returns
		/// false when none does; an empty or missing list throws.
		/// </summary>
		protected bool UpdateActionStatus(string actionId, WizardActionStatus status)
        {
			if (_actions == null || _actions.Count == 0)
                throw new Exception(Resources.WizardActionStatusListEmpty);

			foreach (WizardAction action in _actions)
			{
				if (string.Compare(action.Id, actionId, true,
                    System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					action.Status = status;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// An unknown id is ignored; an empty or missing list throws.
		/// </summary>
		protected void AddActionWarning(string actionId, string warning)
		{
			if (_actions == null || _actions.Count == 0)
                throw new Exception(Resources.WizardActionStatusListEmpty);

			foreach (WizardAction action in _actions)
			{
				if (string.Compare(action.Id, actionId, true,
					System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					action.AddWarning(warning);
					return;
				}
			}
		}

		/// <summary>
		/// Same matching rules as AddActionWarning, adding a failure instead.
		/// </summary>
		protected void AddActionFailure(string actionId, string failure)
		{
			if (_actions == null || _actions.Count == 0)
                throw new Exception(Resources.WizardActionStatusListEmpty);

			foreach (WizardAction action in _actions)
			{
				if (string.Compare(action.Id, actionId, true,
                    System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					action.AddFailure(failure);
					return;
				}
			}
		}

		/// <summary>
		/// Same matching rules as AddActionWarning, adding a corrective step.
		/// </summary>
		protected void AddActionCorrection(string actionId, string correction)
		{
            if (_actions == null || _actions.Count == 0)
                throw new Exception(Resources.WizardActionStatusListEmpty);

        	foreach (WizardAction action in _actions)
			{
				if (string.Compare(action.Id, actionId, true,
                    System.Globalization.CultureInfo.CurrentCulture) == 0)
				{
					action.AddCorrectiveStep(correction);
					return;
				}
			}
		}

		public string HelpKeyword
		{
			get { return _helpKeyword; }
			set { _helpKeyword = value; }
		}

		/// <summary>
		/// True by default.
		/// </summary>
		public bool Cancellable
		{
			get { return _cancellable; }
			set { _cancellable = value; }
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.infoPanel = new System.Windows.Forms.Panel();
            this._infoRTBox = new System.Windows.Forms.RichTextBox();
            this._infoDummyBox = new System.Windows.Forms.TextBox();
            this._infoPictureBox = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // _infoRTBox
            // 
            this._infoRTBox.BackColor = System.Drawing.SystemColors.Info;
            this._infoRTBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._infoRTBox.Location = new System.Drawing.Point(1, 256);
            this._infoRTBox.Name = "_infoRTBox";
            this._infoRTBox.ReadOnly = true;
            this._infoRTBox.Size = new System.Drawing.Size(500, 44);
            this._infoRTBox.TabIndex = 0;
            // 
            // _infoDummyBox
            // 
            this._infoDummyBox.Multiline = true;
            this._infoDummyBox.Enabled = false;
            this._infoDummyBox.TabStop = false;
            this._infoDummyBox.Location = new System.Drawing.Point(0, 255);
            this._infoDummyBox.Size = new System.Drawing.Size(502, 46);
            this._infoDummyBox.ReadOnly = true;
            this._infoDummyBox.Name = "_infoDummyTextBox";
            // 
            // _infoPictureBox
            // 
            this._check = Resources.WarningIcon;
            this._check.MakeTransparent(Color.FromArgb(255, 0, 255));
            this._infoPictureBox.Image = _check;
            this._infoPictureBox.BackColor = System.Drawing.SystemColors.Info;
            this._infoPictureBox.Location = new System.Drawing.Point(1, 256);
            this._infoPictureBox.Name = "_infoPictureBox";
            this._infoPictureBox.Size = new System.Drawing.Size(16, 16);
            this._infoPictureBox.TabStop = false;
            // 
            // infoPanel
            // 
            this.infoPanel.Size = new System.Drawing.Size(502, 46);
            this.infoPanel.Controls.AddRange(new System.Windows.Forms.Control[] { _infoPictureBox, _infoRTBox, _infoDummyBox });
            this.infoPanel.TabIndex = 2;

            this.Controls.Add(infoPanel);
            infoPanel.Dock = DockStyle.Bottom;
            infoPanel.AutoSize = true;
            infoPanel.SendToBack();
            // 
            // WizardPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoSize = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "WizardPage";
            this.Size = new System.Drawing.Size(500, 300);
            this.ResumeLayout(false);

        }

        #endregion

    }

	/// <summary>
	/// A marker page whose exact type makes the tree treat it as a branch. Both constructors set Id
	/// to "BranchPage" after the base GUID, so sibling branches need distinct ids set before they
	/// join the same parent.
	/// </summary>
	[ComVisible(false)]
	public sealed class BranchPage : WizardPage
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// A branch built this way has no wizard or parent.
		/// </summary>
		public BranchPage()
		{
			InitializeComponent();
		}

		public BranchPage(WizardForm wizard, WizardPage parentPage) :
			base(wizard, parentPage)
		{
			InitializeComponent();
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
            Headline = "BranchPage";
            Id = "BranchPage";
            this.Name = "BranchPage";
        }
		#endregion
	}
}
