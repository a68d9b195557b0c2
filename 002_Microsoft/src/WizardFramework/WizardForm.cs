namespace Microsoft.WizardFramework
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Globalization;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  /// <summary>
  /// The wizard form class
  /// </summary>
  [ComVisible(false)]
  public class WizardForm : Form
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public WizardForm()
    {
      // This call is required by the designer.
      InitializeComponent();
    }

    /// <summary>
    /// Opportunity to override the color for the orientation panel to something other than Window color
    /// </summary>
    /// <param name="color">Override color, can be left as Window</param>
    /// <returns>True if it overrides, false if it uses the Window color</returns>
    public virtual bool GetOrientationPanelBackColor(ref Color color)
    {
      return false;
    }

    /// <summary>
    /// Opportunity to override the color for the orientation panel to something other than WindowText color
    /// </summary>
    /// <param name="color">Override color, can be left as WindowText</param>
    /// <returns>True if it overrides, false if it uses the WindowText color</returns>
    public virtual bool GetOrientationPanelForeColor(ref Color color)
    {
      return false;
    }

    /// <summary>
    /// Opportunity to override the environment font
    /// </summary>
    /// <param name="font">Override font</param>
    /// <returns>True if it overrides, false if it uses the environment font</returns>
    public virtual bool GetEnvironmentFont(ref Font font)
    {
      return false;
    }

    #region Static Methods

    /// <summary>
    /// Exception throwing method that allows checking for environment/wizard dependent exception strings.
    /// </summary>
    /// <param name="msg">The message for the exception.</param>
    /// <param name="args">Arguments for inserting into the message.</param>
    public static void ThrowException(string msg, params Object[] args)
    {
      throw new Exception(string.Format(CultureInfo.CurrentCulture, msg, args));
    }

    /// <summary>
    /// Exception throwing method that allows checking for environment/wizard dependent exception strings.
    /// </summary>
    /// <param name="msg">The message for the exception.</param>
    /// <param name="args">Arguments for inserting into the message.</param>
    public static void ThrowArgumentException(string msg, params Object[] args)
    {
      throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, msg, args));
    }

    /// <summary>
    /// Internal method use to check for branch pages that are top-level
    /// </summary>
    /// <param name="page">Page to check.</param>
    private static void CheckBranchPage(WizardPage page)
    {
      // This is an exact type match, so subclasses of BranchPage are allowed as top-level pages.
      if (page.GetType() == typeof(BranchPage))
      {
        ThrowException(Properties.Resources.BranchPageCannotBeTopPage);
      }
    }

    #endregion

    #region Class members

    /// <summary>
    /// Gets or sets whether the wizard provides a confirmation prompt when canceled
    /// </summary>
    public bool DisplayConfirmation
    {
      get
      {
        return _displayConfirmation;
      }
      set
      {
        _displayConfirmation = value;
      }
    }

    /// <summary>
    /// Gets or sets the cancel confirmation message string that the wizard displays to the user
    /// </summary>
    public string ConfirmationMessage
    {
      get
      {
        return _confirmationMessage;
      }
      set
      {
        // An empty confirmation message is rejected, so the cancel prompt always has text to show.
        if (string.IsNullOrEmpty(value))
        {
          ThrowException(Properties.Resources.ConfirmationMessageEmpty);
        }
        _confirmationMessage = value;
      }
    }

    /// <summary>
    /// Gets or sets the wizard title-bar type
    /// </summary>
    public TitleType WizardTitleType
    {
      get
      {
        return _wizardTitleType;
      }
      set
      {
        _wizardTitleType = value;
        UpdateTitle();
      }
    }

    /// <summary>
    /// Gets or sets the wizard title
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
        // Reassigning the title type runs its setter, which rebuilds the window text with the new
        // title.
        WizardTitleType = _wizardTitleType;
      }
    }

    /// <summary>
    /// Gets the active page index.
    /// </summary>
    /// <value>The active page index or -1 if no page active.</value>
    public int ActivePageIndex
    {
      get
      {
        // The index is taken from the top-level order list, so an active subpage gives -1 because
        // its Id is not in that list.
        return (_activePage == null) ? -1 : _pageList.IndexOf(_activePage.Id);
      }
    }

    /// <summary>
    /// Gets the WizardPage that is currently selected
    /// </summary>
    public WizardPage ActivePage
    {
      get
      {
        return _activePage;
      }
    }

    /// <summary>
    /// Gets the next page from the session pages.
    /// </summary>
    /// <value>The next page from the session pages.</value>
    public WizardPage NextPage
    {
      get
      {
        // The search order is the next sibling subpage, then the parent's next subpage after this
        // branch, and last the next top-level page in insertion order.
        if (_activePage != null)
        {
          // if we have subpages, use the next subpage if it exists
          WizardPage thePage = _activePage.NextSubPage;
          if (thePage != null)
          {
            return thePage;
          }

          // if we are the last subpage, go back to our parent, or walk up
          // our parents until we find one with a following subpage
          WizardPage parentOrPage = _activePage.OnePageUp;
          // OnePageUp is dereferenced without a null check, so it is assumed never to return null
          // for an active page.
          if (parentOrPage.ParentPage != null)
          {
            thePage = parentOrPage.ParentPage.NextSubPageFromPage(parentOrPage);
          }

          // if we have a valid subpage, return it
          if (thePage != null)
          {
            return thePage;
          }

          // find out the position of our topmost page
          int currentPageIndex = _pageList.IndexOf(_activePage.TopMostPage.Id);

          // if the current page is the last page in the list, there is no next page
          if (currentPageIndex >= _pageList.Count - 1)
          {
            return null;
          }

          // find my topmost parent, and the next page from that
          for (int x = currentPageIndex + 1; x < _pages.Count; x++)
          {
            thePage = _pages[_pageList[x]];

            // if the page is a branch page, it cannot be the next page
            // and we must look for the page that was pointed to in the branch
            // rather than walking the stack from the parent's next page
            //
            // we also handle the scenario here where if we call next page from
            // the case of return from a subpage to the parent's next page and
            // that happen to be a branch page; in which we also need to recurse
            // back into the pages to find the next suitable target.
            // (scenario for this is a branch page being a child of a child of the
            // root page...)
            //
            if (thePage.GetType() != typeof(BranchPage))
            {
              return thePage;
            }
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Gets the next page from a given page.
    /// </summary>
    /// <value>The next page from a supplied page.</value>
    public WizardPage NextPageFromPage(WizardPage thePage)
    {
      // This mirrors NextPage but starts from any page, which lets the button checks look ahead
      // from a page other than the active one.
      if (thePage != null && thePage.TopMostPage != null)
      {
        // if we have subpages, use the next subpage if it exists
        WizardPage nextPage = thePage.NextSubPage;
        if (nextPage != null)
        {
          return nextPage;
        }

        // if we are the last subpage, go back to our parent, or walk up
        // our parents until we find one with a following subpage
        WizardPage parentOrPage = thePage.OnePageUp;
        if (parentOrPage.ParentPage != null)
        {
          nextPage = parentOrPage.ParentPage.NextSubPageFromPage(parentOrPage);
        }

        // if we have a valid subpage, return it
        if (nextPage != null)
        {
          return nextPage;
        }

        // find out the position of our topmost page
        int currentPageIndex = _pageList.IndexOf(thePage.TopMostPage.Id);

        // if the current page is the last page in the list, there is no next page
        if (currentPageIndex >= _pageList.Count - 1)
        {
          return null;
        }

        // find my topmost parent, and the next page from that
        for (int x = currentPageIndex + 1; x < _pages.Count; x++)
        {
          nextPage = _pages[_pageList[x]];

          // if the page is a branch page, it cannot be the next page
          // and we must look for the page that was pointed to in the branch
          // rather than walking the stack from the parent's next page
          //
          // we also handle the scenario here where if we call next page from
          // the case of return from a subpage to the parent's next page and
          // that happen to be a branch page; in which we also need to recurse
          // back into the pages to find the next suitable target.
          // (scenario for this is a branch page being a child of a child of the
          // root page...)
          //
          if (nextPage.GetType() != typeof(BranchPage))
          {
            return nextPage;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the previous page from the session pages.
    /// </summary>
    /// <value>The previous page from the session pages.</value>
    public WizardPage PreviousPage
    {
      get
      {
        if (_activePage != null)
        {
          // if we have subpages, use the previous subpage if it exists
          WizardPage thePage = _activePage.PreviousSubPage;
          if (thePage != null)
          {
            return thePage;
          }

          // otherwise use the previous step of the orientation panel
          if (_navPanel.PreviousStep != null)
          {
            return _navPanel.PreviousStep.WizPage;
          }
        }

        return null;
      }
    }

    /// <summary>
    /// Gets or sets whether the orientation panel is shown or not.
    /// </summary>
    public bool ShowOrientationPanel
    {
      get
      {
        return _showOrientationPanel;
      }
      set
      {
        _showOrientationPanel = value;

        // The divider line's visibility follows the panel's, and the form is resized to the
        // matching width and height.
        _navPanel.Visible = _showOrientationPanel;
        _orientationPanelBorderLine.Visible = _showOrientationPanel;

        ResizeForm();
      }
    }

    /// <summary>
    /// Gets or sets how the OrientationPanel adjusts space for long text labels
    /// </summary>
    public OrientationPanelStepMode OrientationPanelStepMode
    {
      get
      {
        return _navPanel.OrientationPanelStepMode;
      }
      set
      {
        _navPanel.OrientationPanelStepMode = value;
      }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="WizardForm"/>
    /// is moving to the next page.
    /// </summary>
    /// <value>
    /// <c>true</c> if moving next; otherwise, <c>false</c>.
    /// </value>
    public bool MovingNext
    {
      get
      {
        return _movingNext;
      }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="WizardForm"/>
    /// is moving previous.
    /// </summary>
    /// <value>
    /// <c>true</c> if moving previous; otherwise, <c>false</c>.
    /// </value>
    public bool MovingPrevious
    {
      get
      {
        return _movingPrevious;
      }
    }

    #endregion

    #region Public Methods for Wizard Construction

    /// <summary>
    /// Internal method to create the page list collection if it has not been
    /// created yet.
    /// </summary>
    /// <returns>Method always returns a value of true.</returns>
    private bool CreateLists()
    {
      try
      {
        // initialize the page list
        if (_pages == null)
        {
          _pages = new SortedList<string, WizardPage>();
        }

        if (_pageList == null)
        {
          _pageList = new List<string>();
        }
        return true;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Validates that the page is not null and does not have an empty Id
    /// </summary>
    /// <param name="page">Page being added</param>
    public static void ValidatePage(WizardPage page)
    {
      if (page == null)
      {
        throw new ArgumentNullException("page");
      }

      if (string.IsNullOrEmpty(page.Id))
      {
        ThrowException(Properties.Resources.InvalidPageId);
      }
    }

    /// <summary>
    /// ConfirmationPage can be the last page or it can be a subpage after the last page
    /// </summary>
    /// <param name="page">Check page before last</param>
    private void CheckForConfirmationPage(WizardPage page)
    {
      // if page is null, then get the last page from _pageList if it exists
      if (page == null && _pageList != null && _pageList.Count > 0)
      {
        page = _pages[_pageList[_pageList.Count - 1]];
      }

      if (page != null && page.GetType() == typeof(ConfirmationPage))
      {
        ThrowException(Properties.Resources.ConfirmationPageNoAfterPage);
      }
    }

    /// <summary>
    /// Method to add a top-level page to the end of the wizard
    /// </summary>
    /// <param name="page">Page to add</param>
    /// <returns>The index of the added page, or -1 if the add failed</returns>
    public int AddPage(WizardPage page)
    {
      ValidatePage(page);

      if (CreateLists())
      {
        // you cannot add a branch page as a top-level page
        CheckBranchPage(page);

        // you cannot add a top level page after the confirmation page
        CheckForConfirmationPage(null);

        // check to see if page ID already exists
        if (_pages.ContainsKey(page.Id))
        {
          ThrowException(Properties.Resources.CouldNotAddPageExists, page.Id);
        }

        // The new index is the count before the add, so the first page gets index 0.
        int newIndex = _pageList.Count;
        _pageList.Add(page.Id);

        // try to add the page to the end of the list
        if (_pageList.Count > newIndex)
        {
          try
          {
            _pages.Add(page.Id, page);
            _navPanel.AddStep(page);

            page.ParentPage = null;

            EnableNavigationSteps();
            EnableNavigationButtons();
            return newIndex;
          }
          catch
          {
            // rollback changes
            _pageList.Remove(page.Id);
            throw;
          }
        }
      }
      return -1;
    }

    /// <summary>
    /// Method to insert a top-level page before the page with the specified page Id
    /// </summary>
    /// <param name="pageId">Page to insert the new page before</param>
    /// <param name="page">Page to insert</param>
    /// <returns>The index of the page that was inserted</returns>
    public int InsertPageBefore(string pageId, WizardPage page)
    {
      ValidatePage(page);

      int index;
      if (CreateLists())
      {
        // you cannot insert a branch page as a top-level page
        CheckBranchPage(page);

        // check to see if page ID already exists
        if (_pages.ContainsKey(page.Id))
        {
          ThrowException(Properties.Resources.CouldNotAddPageExists, page.Id);
        }

        // make sure page id is valid
        index = _pageList.IndexOf(pageId);
        if (index < 0)
        {
          ThrowException(Properties.Resources.CouldNotInsertPageBeforeNotExist, page.Id, pageId, pageId);
        }

        // you cannot insert a top level page before the confirmation page
        if (page.GetType() == typeof(ConfirmationPage))
        {
          ThrowException(Properties.Resources.ConfirmationPageNoAfterPage);
        }

        // try to add the page to the list before the selected page
        try
        {
          // The new page takes the target's index, which shifts the target and every page after it
          // up by one.
          _pageList.Insert(index, page.Id);
        }
        catch
        {
          throw;
        }

        // add the page to the other parts of the wizard
        try
        {
          _pages.Add(page.Id, page);
          _navPanel.InsertStepBeforePage(_pages[pageId], page);

          page.ParentPage = null;

          EnableNavigationSteps();
          EnableNavigationButtons();
          return index;
        }
        catch
        {
          // rollback changes
          _pageList.Remove(page.Id);
          throw;
        }
      }
      else
      {
        return -1;
      }
    }

    /// <summary>
    /// Method to insert a top-level page before the page at the specified index
    /// </summary>
    /// <param name="index">Index to insert the page before</param>
    /// <param name="page">Page to insert</param>
    /// <returns>The index of the page that was inserted</returns>
    public int InsertPageBefore(int index, WizardPage page)
    {
      try
      {
        return InsertPageBefore(_pageList[index], page);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Method to insert a top-level page after the page with the specified page Id
    /// </summary>
    /// <param name="pageId">Page to insert the new page after</param>
    /// <param name="page">Page to insert</param>
    /// <returns>The index of the page that was inserted</returns>
    public int InsertPageAfter(string pageId, WizardPage page)
    {
      ValidatePage(page);

      int index;
      if (CreateLists())
      {
        // you cannot insert a branch page as a top-level page
        CheckBranchPage(page);

        // check to see if page ID already exists
        if (_pages.ContainsKey(page.Id))
        {
          ThrowException(Properties.Resources.CouldNotInsertPageExists, page.Id);
        }

        // make sure page id is valid
        index = _pageList.IndexOf(pageId);
        if (index < 0)
        {
          ThrowException(Properties.Resources.CouldNotInsertPageBeforeNotExist, page.Id, pageId, pageId);
        }

        // you cannot insert a top level page before/after the confirmation page
        if (page.GetType() == typeof(ConfirmationPage) && index < _pageList.Count - 1)
        {
          ThrowException(Properties.Resources.ConfirmationPageNoAfterPage);
        }
        // Nothing may be inserted after an existing ConfirmationPage.
        CheckForConfirmationPage(_pages[pageId]);

        // try to add the page to the list before the selected page
        try
        {
          _pageList.Insert(index + 1, page.Id);
        }
        catch
        {
          throw;
        }

        // add the page to the other parts of the wizard
        try
        {
          _pages.Add(page.Id, page);
          _navPanel.InsertStepAfterPage(_pages[pageId], page);

          page.ParentPage = null;

          EnableNavigationSteps();
          EnableNavigationButtons();
          return index + 1;
        }
        catch
        {
          // rollback changes
          _pageList.Remove(page.Id);
          throw;
        }
      }
      else
      {
        return -1;
      }
    }

    /// <summary>
    /// Method to insert a top-level page after the page at the specified index
    /// </summary>
    /// <param name="index">Index of page to insert the page after</param>
    /// <param name="page">Page to insert</param>
    /// <returns>The index of the page that was inserted</returns>
    public int InsertPageAfter(int index, WizardPage page)
    {
      try
      {
        return InsertPageAfter(_pageList[index], page);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Method to remove a top-level page and all of its subpages from the wizard's list
    /// </summary>
    /// <param name="pageId">Id of page to remove</param>
    public void RemovePage(string pageId)
    {
      if (pageId == null)
      {
        throw new ArgumentNullException("pageId");
      }

      // test if list is empty
      if (_pages == null || _pages.Count == 0)
      {
        ThrowException(Properties.Resources.CouldNotRemovePageListEmpty, pageId);
      }

      // get the page, and ensure it's one we can remove
      WizardPage page;
      _pages.TryGetValue(pageId, out page);

      if (page == null)
      {
        ThrowException(Properties.Resources.CouldNotRemovePageNotInList, pageId);
      }
      else if (page == _activePage)
      {
        ThrowException(Properties.Resources.CouldNotRemoveActivePage);
      }
      else if (page.HasActiveSubPage())
      {
        ThrowException(Properties.Resources.CouldNotRemovePageWithActiveSubPage, pageId);
      }

      try
      {
        // first remove subpages of this page if any
        if (page.SubPageCount > 0)
        {
          page.RemoveAllSubPages();
        }

        // second remove this page
        _pages.Remove(page.Id);
      }
      catch
      {
        throw;
      }

      try
      {
        int pageIndex = _pageList.IndexOf(pageId);
        _pageList.Remove(pageId);
        _navPanel.RemoveStep(page);

        // When the last page is removed both lists are reset to null, and CreateLists rebuilds
        // them on the next add.
        if (_pages.Count == 0)
        {
          _pages = null;
          _pageList = null;
        }
        else if (_activePage != null && !_pages.ContainsKey(_activePage.Id) && !_pages.ContainsKey(_activePage.TopMostPage.Id))
        {
          // Activation falls back to the page that now holds the removed index, or to the new last
          // page when the removed one was at the end.
          if (pageIndex >= _pages.Count)
          {
            pageIndex--;
          }
          _pages[_pageList[pageIndex]].Activate();
        }
        EnableNavigationSteps();
        EnableNavigationButtons();
      }
      catch
      {
        // The restore puts the page back only into _pages; the order list and the nav step stay
        // removed.
        _pages.Add(page.Id, page);
        throw;
      }
    }

    /// <summary>
    /// Method to remove a top-level page and its subpages from the wizard's list
    /// </summary>
    /// <param name="index">Page index to remove</param>
    public void RemovePage(int index)
    {
      try
      {
        RemovePage(_pageList[index]);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Method to get a page from the wizard's list (can be subpages as well)
    /// </summary>
    /// <param name="pageId">Id of page to get</param>
    /// <returns>The WizardPage or null if not found in the list</returns>
    public WizardPage GetPage(string pageId)
    {
      if (pageId == null)
      {
        throw new ArgumentNullException("pageId");
      }

      // test if list is empty
      if (_pages == null || _pages.Count == 0)
      {
        ThrowException(Properties.Resources.CouldNotGetPageFromEmptyList, pageId);
      }

      // see if it is a top-level page
      if (!_pages.ContainsKey(pageId))
      {
        // see if it is a sub page under the top-level page
        for (int i = 0; i < _pages.Count; i++)
        {
          WizardPage page = _pages[_pageList[i]].FindSubPage(pageId);
          if (page != null)
          {
            return page;
          }
        }

        // neither a top-level page nor a subpage so we cannot get it
        ThrowException(Properties.Resources.CouldNotGetPageNotInList, pageId);
      }

      // in it
      return _pages[pageId];
    }

    /// <summary>
    /// Method to get a page from the wizard's list
    /// </summary>
    /// <param name="index">index of page to get</param>
    /// <returns>The WizardPage or null if not found in the list</returns>
    public WizardPage GetPage(int index)
    {
      try
      {
        return GetPage(_pageList[index]);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Method to get the page count of the wizard
    /// </summary>
    public int PageCount
    {
      get
      {
        return _pageList == null ? 0 : _pageList.Count;
      }
    }

    /// <summary>
    /// Enable or disable a button on the button bar
    /// </summary>
    /// <param name="buttonType">Button to set</param>
    /// <param name="enable">True to enable, False to disable</param>
    public void EnableButton(ButtonType buttonType, bool enable)
    {
      _buttonBar.EnableButton(buttonType, enable);
    }

    /// <summary>
    /// Method to set the button text
    /// </summary>
    /// <param name="buttonType">button to set</param>
    /// <param name="buttonText">text to set</param>
    public void SetButtonText(ButtonType buttonType, string buttonText)
    {
      _buttonBar.SetButtonText(buttonType, buttonText);
    }

    /// <summary>
    /// Method to set the default button to the Next button or Finish button
    /// </summary>
    public ButtonType DefaultButton
    {
      set
      {
        _buttonBar.DefaultButton = value;
      }
    }

    /// <summary>
    /// Method to allow user to load a predefined user hashtable for data lifetime during the duration of the wizard
    /// </summary>
    /// <param name="userStorageObject">User data hashtable</param>
    public void SetUserDataStorageObject(Hashtable userStorageObject)
    {
      if (userStorageObject == null)
      {
        throw new ArgumentNullException("userStorageObject");
      }

      // The supplied table is used by reference, so the caller and the wizard share later changes.
      _userData = null;
      _userData = userStorageObject;
    }

    /// <summary>
    /// Method to enter any user data into the user data hashtable
    /// </summary>
    /// <param name="key">key for hashtable</param>
    /// <param name="data">data to insert</param>
    public void SetUserData(Object key, Object data)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }

      // try to add the data to the hashtable
      try
      {
        // first create the userdata hastable if it doesn't exist
        if (_userData == null)
        {
          _userData = new Hashtable();
        }

        // remove the data from the list if it exists (we're re-adding or updating)
        if (_userData.ContainsKey(key))
        {
          _userData.Remove(key);
        }

        // Now add the new data back into the list
        _userData.Add(key, data);
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Method to get userdata from storage
    /// </summary>
    /// <param name="key">key to retrieve</param>
    /// <returns>null if no data otherwise the data object</returns>
    public Object GetUserData(Object key)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }

      // An empty or missing store returns null for any key, but a populated store throws for an
      // unknown key.
      if (_userData == null || _userData.Count == 0)
      {
        return null;
      }

      // try to get the data from the hashtable (will throw if the key is not defined)
      if (_userData.ContainsKey(key))
      {
        return _userData[key];
      }
      else
      {
        ThrowArgumentException(Properties.Resources.NoUserDataWithKey, key.ToString());
      }
      return null;
    }

    /// <summary>
    /// Method to query if user data exists in the user hastable
    /// </summary>
    /// <param name="key">key to check for existence</param>
    /// <returns>true if user data exists otherwise false</returns>
    public bool DoesUserDataExist(Object key)
    {
      if (key == null)
      {
        throw new ArgumentNullException("key");
      }
      return _userData != null && _userData.ContainsKey(key);
    }

    #endregion
    #region Internal Methods

    /// <summary>
    /// Gets the max size for the form
    /// </summary>
    private void ResizeForm()
    {
      // set the initial size with or without the orientation panel
      if (_showOrientationPanel)
      {
        Width = WizardSettings.FormWidthWithOrientationPanel;
        Height = WizardSettings.FormHeightWithOrientationPanel;
      }
      else
      {
        Width = WizardSettings.FormWidthStandard;
        Height = WizardSettings.FormHeightStandard;
      }

      // The standard form size is the lower limit, so pages whose preferred size is smaller never
      // shrink the page area below it.
      Size maxSize = new Size(WizardSettings.FormWidthStandard, WizardSettings.FormHeightStandard);

      if (_pages != null && _pageList != null)
      {
        //
        // Make sure we allocate space for the largest child control in the hierarchy...

        // for each page in the pagelist
        for (int x = 0; x < _pages.Count; x++)
        {
          // First, test the root level pages
          WizardPage page = _pages[_pageList[x]];
          Size s = page.PreferredSize;
          // Pages whose preferred size is empty are left out of the maximum, but their subpages
          // are still measured.
          if (!s.IsEmpty)
          {
            if (maxSize.Width < s.Width)
            {
              maxSize.Width = s.Width;
            }

            if (maxSize.Height < s.Height)
            {
              maxSize.Height = s.Height;
            }
          }

          // then test all of its known subpages
          for (int i = 0; i < page.SubPageCount; i++)
          {
            WizardPage subPage = page.GetSubPage(i);
            GetMaxSizeFromPage(subPage, ref maxSize);
          }
        }

        // set the final wizard page size
        if (_interiorPagePanel != null)
        {
          // Growing the form by the difference between the largest page and the current interior
          // panel makes the interior panel fit the largest page plus its padding.
          Width += maxSize.Width + _interiorPagePanel.Padding.Horizontal - _interiorPagePanel.Width;
          Height += maxSize.Height + _interiorPagePanel.Padding.Vertical - _interiorPagePanel.Height;
        }
      }
    }

    /// <summary>
    /// Method to find the max size from a page and all of its subpages
    /// </summary>
    /// <param name="page">root page to find size from</param>
    /// <param name="theMaxSize">current maximum size</param>
    private void GetMaxSizeFromPage(WizardPage page, ref System.Drawing.Size theMaxSize)
    {
      // get the preferred size of the input page
      Size s = page.PreferredSize;
      if (!s.IsEmpty)
      {
        if (theMaxSize.Width < s.Width)
        {
          theMaxSize.Width = s.Width;
        }

        if (theMaxSize.Height < s.Height)
        {
          theMaxSize.Height = s.Height;
        }
      }

      // test all of the subpages of the input page
      for (int i = 0; i < page.SubPageCount; i++)
      {
        WizardPage subPage = page.GetSubPage(i);
        GetMaxSizeFromPage(subPage, ref theMaxSize);
      }
    }

    /// <summary>
    /// Overridden Form OnLoad
    /// </summary>
    /// <param name="e">Pass through event args</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      WizardSettings.CreateFonts(this);
      _headerBannerPanel.SetVSFont();
      _navPanel.SetVSColors();
      // The cancel button is bound only at load, after InitializeComponent has created the button
      // bar; pressing Escape then closes through OnClosing and shows the confirmation prompt.
      this.CancelButton = _buttonBar.CancelButton;
      // The size is recomputed at load, when all pages have been added and the fonts have been
      // created, so preferred sizes reflect the final fonts.
      ResizeForm();
      CenterToParent();
    }

    /// <summary>
    /// Callback on the previous button
    /// </summary>
    public void OnPrevious()
    {
      _movingPrevious = true;
      try
      {
        WizardPage currentPage = _activePage;
        WizardPage nextPage = PreviousPage;

        // The steps short-circuit in this order: the active page is deactivated only when a target
        // exists and can activate, and the target is activated only after deactivation succeeds.
        if (_activePage != null
          && nextPage != null
          && nextPage.CanActivate
          && _activePage.Deactivate()
          && !nextPage.Activate())
        {
          // The target refused activation after the old page was already deactivated, so the old
          // page is reactivated to keep one page always shown.
          currentPage.Activate();
        }
      }
      finally
      {
        _movingPrevious = false;
      }
    }

    /// <summary>
    /// Callback on the next button
    /// </summary>
    public void OnNext()
    {
      _movingNext = true;
      try
      {
        WizardPage currentPage = _activePage;
        WizardPage nextPage = NextPage;

        // transition to the next page
        if (_activePage != null
          && nextPage != null
          && _activePage.CanDeactivate
          && nextPage.CanActivate
          && _activePage.Deactivate()
          && !nextPage.Activate())
        {
          // This restores the page that was active before the attempt, because a failed Activate
          // on the target would otherwise leave no page shown.
          currentPage.Activate();
        }
      }
      finally
      {
        _movingNext = false;
      }
    }

    /// <summary>
    /// This handles the Previous clicked so that it doesn't allow navigation if the buttons are disabled.
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Standard arguments</param>
    internal void OnPreviousClicked(object sender, System.EventArgs e)
    {
      OnPrevious();
    }

    /// <summary>
    /// This handles the Next clicked so that it doesn't allow navigation if the buttons are disabled.
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Standard arguments</param>
    internal void OnNextClicked(object sender, System.EventArgs e)
    {
      OnNext();
    }

    /// <summary>
    /// This handles the Finish clicked so that it doesn't allow navigation if the buttons are disabled.
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Standard arguments</param>
    internal void OnFinishClicked(object sender, System.EventArgs e)
    {
      OnFinish();
    }

    /// <summary>
    /// Overridden OnClosing method so that we can provide confirmation if configured
    /// </summary>
    /// <param name="e">Pass through event arguments</param>
    protected override void OnClosing(CancelEventArgs e)
    {
      // The prompt is skipped when Finish forces the close, when no page is active, and on a
      // ConfirmationPage, whose type is matched exactly so subclasses still prompt.
      if ((!_forceClose)
            && (_activePage != null)
            && (_activePage.GetType() != typeof(ConfirmationPage))
            && _displayConfirmation)
      {
        // display the confirmation message
        if (MessageBox.Show(
          ConfirmationMessage,
          Properties.Resources.CancelConfirmationTitle,
          MessageBoxButtons.YesNo,
          MessageBoxIcon.Warning,
          MessageBoxDefaultButton.Button1,
          MessageBoxOptions.DefaultDesktopOnly) == DialogResult.No)
          {
            // Answering No cancels the close and leaves the wizard on its current page.
            e.Cancel = true;
          }
        }
      }

    /// <summary>
    /// This handles the Cancel clicked so that it doesn't allow navigation if the buttons are disabled.
    /// </summary>
    /// <param name="sender">Event sender</param>
    /// <param name="e">Standard arguments</param>
    internal void OnCancelClicked(object sender, System.EventArgs e)
    {
      OnCancel();
    }

    /// <summary>
    /// Callback on the Finish button.
    /// </summary>
    public virtual void OnFinish()
    {
      _movingNext = true;
      try
      {
        WizardPage currentPage = ActivePage;
        if (currentPage != null)
        {
          WizardPage nextPage = NextPageFromPage(currentPage);
          // When the page after this one is a summary, progress or confirmation page, Finish moves
          // onto that page instead of closing, so the finish-type page is shown first.
          if (IsFinishPageType(nextPage))
          {
            OnNext();
            return;
          }
        }

        // The form closes only when the current page agrees to deactivate; a false result keeps
        // the wizard open on that page.
        if (currentPage != null && currentPage.Deactivate())
        {
          // The flag is set only around Close so OnClosing skips the cancel prompt for a finish;
          // it is cleared again in case the close is cancelled elsewhere.
          _forceClose = true;
          Close();
          _forceClose = false;
        }
      }
      finally
      {
        _movingNext = false;
      }
    }

    /// <summary>
    /// Callback on the Cancel button.
    /// </summary>
    public virtual void OnCancel()
    {
      Close();
    }

    /// <summary>
    /// Enables the Next button and Orientation Panel Next Steps
    /// </summary>
    internal void EnableNavigationSteps()
    {
      // enable the steps or the next button
      if (NextPage != null)
      {
        _navPanel.EnableNextSteps();
      }
      else
      {
        // Next is disabled here when there is no next page, but nav steps are never disabled in
        // this method.
        EnableButton(ButtonType.Next, false);
      }
    }

    /// <summary>
    /// Handles enabling the navigation buttons and forces Next to be the default button.
    /// Also attempts to fix the Finish button problem
    /// </summary>
    internal void EnableNavigationButtons()
    {
      // enable the buttons
      EnableButton(ButtonType.Previous, PreviousPage != null);
      // Next stays disabled when the following page is a finish type, because reaching that page
      // is left to the Finish button.
      EnableButton(ButtonType.Next, ShouldEnableNextButton(ActivePage));
      EnableButton(ButtonType.Finish, ShouldEnableFinishButton(ActivePage));

      // Whenever Finish is enabled it becomes the default button, so pressing Enter finishes
      // instead of moving next.
      if (ShouldEnableFinishButton(ActivePage))
      {
        DefaultButton = ButtonType.Finish;
      }
      else
      {
        DefaultButton = ButtonType.Next;
      }

      EnableButton(ButtonType.Cancel, ShouldEnableCancelButton(ActivePage));
    }

    /// <summary>
    /// Internal method to determine if a page is of a finish type or not
    /// </summary>
    /// <param name="page">The page to determine</param>
    /// <returns>True if it is of finish type, otherwise false</returns>
    internal static bool IsFinishPageType(WizardPage page)
    {
      if (IsPageType(page, typeof(SummaryPage)) || IsPageType(page, typeof(ProgressPage))
        || IsPageType(page, typeof(ConfirmationPage)))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Internal method to determine if a page is of a a particular type or some type that extends that base type
    /// </summary>
    /// <param name="page">Page to test</param>
    /// <param name="comparePageType">The page type we want to compare</param>
    /// <returns>True if it is of the same or extended type, otherwise false</returns>
    internal static bool IsPageType(WizardPage page, Type comparePageType)
    {
      // notheing to test, return false
      if (page == null)
      {
        return false;
      }

      // walk up the page hierarchy type check the page against the comparePageType
      // return true if they are equivalent
      for (Type type = page.GetType(); type != typeof(Object); type = type.BaseType)
      {
        if (type == comparePageType)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Determines whether the Next button should be enabled for the specified page.
    /// </summary>
    /// <param name="activePage">The page.  If null, false is returned.</param>
    /// <returns>
    /// <c>true</c> if [should enable next] [the specified active page]; otherwise, <c>false</c>.
    /// </returns>
    internal bool ShouldEnableNextButton(WizardPage activePage)
    {
      if (activePage == null)
      {
        // Active page was null, so we can't possibly determine what the next page is.
        return false;
      }

      // If the active page data is not valid, then the Next button shouldn't be enabled.
      if (!activePage.IsDataValid)
      {
        return false;
      }

      WizardPage nextPage = NextPageFromPage(activePage);

      // Is there a page after this one?
      if (nextPage == null || IsFinishPageType(nextPage))
      {
        return false;
      }

      return true;
    }

    /// <summary>
    /// Determines whether the Finish button should be enabled for the specified page.
    /// </summary>
    /// <param name="activePage">The page.  If null, true is returned.</param>
    /// <returns>
    /// <c>true</c> if [should enable finish] [the specified active page]; otherwise, <c>false</c>.
    /// </returns>
    internal bool ShouldEnableFinishButton(WizardPage activePage)
    {
      // With no active page, Finish is allowed so that the recursion ends with true once it runs
      // past the last page.
      if (activePage == null)
      {
        // Active page was null, so we enable finish only and don't validate
        return true;
      }

      // If the testing page is a branch type, then do not let it be a finish
      if (IsPageType(activePage, typeof(BranchPage)))
      {
        return false;
      }

      // If the testing page is a finish-type page, then we can simply return true to enable the Finish button.
      if (IsPageType(activePage, typeof(SummaryPage))
        || IsPageType(activePage, typeof(ProgressPage))
        || IsPageType(activePage, typeof(ConfirmationPage)))
      {
        return true;
      }

      // If what we are testing isn't skippable and it hasn't been visited before, we are not ready to finish.
      if (!activePage.Skippable && !activePage.Visited)
      {
        return false;
      }

      // if the current data being tested is bad, don't allow finish.
      if (!activePage.IsDataValid)
      {
        return false;
      }

      // Check to see if there's a page after the input page.
      WizardPage nextPage = NextPageFromPage(activePage);

      // If the next page is the same as the input page, the finish button is not enabled.
      if (activePage == nextPage)
      {
        return false;
      }

      // There is a page after the input parameter page, and the Finish button can be
      // enabled if that next page is of a finish page type.
      return ShouldEnableFinishButton(nextPage);
    }

    /// <summary>
    /// Determines whether the cancel button should be enabled for the specified page.
    /// </summary>
    /// <param name="page">The page.</param>
    /// <returns>
    /// <c>true</c> if the cancel button should be enabled; otherwise, <c>false</c>.
    /// </returns>
    internal bool ShouldEnableCancelButton(WizardPage page)
    {
      if (page == null)
      {
        return true;
      }
      return page.Cancellable;
    }

    /// <summary>
    /// When a validation state changed happens, this will be called to invoke child/subpage validation changes
    /// </summary>
    /// <param name="page">The page that is reporting the validation state changed event</param>
    public virtual void OnValidationStateChanged(WizardPage page)
    {
      // Check to see if we need to enable/disable navigation buttons
      EnableNavigationSteps();
      EnableNavigationButtons();
    }

    /// <summary>
    /// Internal method to bring a page to activation
    /// </summary>
    /// <param name="page">Page to activate</param>
    internal void ActivatePage(WizardPage page)
    {
      ValidatePage(page);

      // Clear out the interior page panel
      _interiorPagePanel.Controls.Clear();

      // Add the new page to the interior panel and set the active page
      _interiorPagePanel.Controls.Add(page);
      // This padding is applied at every activation, after the designer set it to zero, and
      // ResizeForm adds it into the form size.
      _interiorPagePanel.Padding = new Padding(14, 14, 14, 20);

      // set up to fill space on interior panel
      page.Size = _interiorPagePanel.ClientSize;
      page.Dock = DockStyle.Fill;

      _headerBannerPanel.HeadlineText = page.Headline;
      _headerBannerPanel.PageLogo = page.Logo;

      // The active page is set before the buttons are refreshed, because every button rule reads
      // ActivePage.
      _activePage = page;
      _navPanel.ActiveStep = _activePage.NavStep;

      EnableNavigationSteps();
      EnableNavigationButtons();

      // update the title in case it changed (such as prefix with steps...)
      UpdateTitle();
    }

    /// <summary>
    /// Internal method to refresh the page logo custom picture in case of calling RebrandingImage code...
    /// </summary>
    public void RefreshPageLogo()
    {
      if (_headerBannerPanel != null)
      {
        if (ActivePage != null)
        {
          _headerBannerPanel.PageLogo = ActivePage.Logo;
        }
      }
    }

    /// <summary>
    /// Internal method to navigate to a page
    /// </summary>
    /// <param name="page">Page to navigate to</param>
    public void GotoPage(WizardPage page)
    {
      try
      {
        WizardPage currentPage = _activePage;
        // This follows the same guarded order as Next: both the can-checks pass before Deactivate,
        // and the old page is restored if the target refuses activation.
        if (_activePage != null
          && page != null && _activePage.CanDeactivate && page.CanActivate
          && _activePage.Deactivate() && !page.Activate())
        {
          // restore the current page
          currentPage.Activate();
        }
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Internal method to navigate to a page
    /// </summary>
    /// <param name="pageId">PageId to navigate to</param>
    public void GotoPage(string pageId)
    {
      try
      {
        GotoPage(GetPage(pageId));
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// Set the Title of the HeaderBanner
    /// </summary>
    internal string HeadlineText
    {
      get
      {
        return _headerBannerPanel.HeadlineText;
      }
      set
      {
        _headerBannerPanel.HeadlineText = value;
      }
    }

    /// <summary>
    /// Checks whether we need to update the title
    /// </summary>
    public void UpdateTitle()
    {
      if (_navPanel != null && _activePage != null)
      {
        // The step number is 1-based and comes from the step control's position in the orientation
        // panel. An IndexOf result of -1 for a missing step gives 0.
        int number = _navPanel.Controls.IndexOf(_activePage.NavStep) + 1;
        switch (_wizardTitleType)
        {
          case TitleType.Number:
            Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.WizardTitleNumber, _title, number);
            break;
          case TitleType.NumberOfN:
            // The total N here is the number of controls in the orientation panel, not PageCount.
            Text = string.Format(CultureInfo.CurrentCulture, Properties.Resources.WizardTitleNumberOfN, _title, number, _navPanel.Controls.Count);
            break;
          default:
            Text = _title;
            break;
        }
      }
    }

    /// <summary>
    /// Internal method to verify the desired branch state is properly set
    /// </summary>
    /// <param name="page">page to evaluate the branch pages on</param>
    private void VerifyBranchPages(WizardPage page)
    {
      // if the page is a branch page, ensure it can identify
      // its target pages if it hasn't whenever the branch page
      // is the current page
      if (page.GetType() == typeof(BranchPage)
        && string.IsNullOrEmpty(page.ParentPage.BranchPageId))
      {
        page.ParentPage.OnBranchChange(page.Id);
      }

      // evaluate suspages recursively
      for (int x = 0; x < page.SubPageCount; x++)
      {
        VerifyBranchPages(page.GetSubPage(x));
      }
    }

    /// <summary>
    /// Starts the wizard with no owner/parent
    /// </summary>
    public void Start()
    {
      Start(null);
    }

    /// <summary>
    /// Starts the wizard
    /// </summary>
    /// <param name="parent">Optional owner window</param>
    public void Start(IWin32Window parent)
    {
      // Starting with no pages throws here; PageCount reports 0 in that case rather than failing.
      if (_pages == null || _pages.Count == 0)
      {
        ThrowException(Properties.Resources.CouldNotDisplayWizardNoPage);
      }

      // The first page in insertion order always starts the wizard. Every top-level page is then
      // checked for branch targets before the start page activates.
      _activePage = _pages[_pageList[0]];

      // verify all branching pages are properly targeted
      for (int i = 0; i < _pageList.Count; i++)
      {
        VerifyBranchPages(_pages[_pageList[i]]);
      }

      // simulate moving to the starting page in case it has some details on how it wants to be started
      _activePage.Activate();
      UpdateTitle();

      // display the window
      if (parent == null)
      {
        ShowDialog();
      }
      else
      {
        ShowDialog(parent);
      }
    }

    /// <summary>
    /// Starts the wizard in modeless mode
    /// </summary>
    /// <param name="parent">Optional owner window</param>
    public void StartModeless(IWin32Window parent)
    {
      if (_pages == null || _pages.Count == 0)
      {
        ThrowException(Properties.Resources.CouldNotDisplayWizardNoPage);
      }

      _activePage = _pages[_pageList[0]];

      // verify all branching pages are properly targeted
      for (int i = 0; i < _pageList.Count; i++)
      {
        VerifyBranchPages(_pages[_pageList[i]]);
      }

      // simulate moving to the starting page in case it has some details on how it wants to be started
      _activePage.Activate();
      UpdateTitle();

      // display the window
      if (parent == null)
      {
        Show();
      }
      else
      {
        Show(parent);
      }
    }

    /// <summary>
    /// Gets or sets whether the orientation panel can be navigated by the user.
    /// </summary>
    public bool EnableOrientationPanel
    {
      get
      {
        return _navPanel.Enabled;
      }
      set
      {
        _navPanel.Enabled = value;
      }
    }

    /// <summary>
    /// Sets the orientation pane to Continuable colors
    /// </summary>
    /// <param name="bCanContinue">True to turn on, False to turn off</param>
    internal void SetOrientationPaneContinueable(bool bCanContinue)
    {
      _navPanel.SetContinueable(bCanContinue);
    }
    #endregion

    #region Help System
    /// <summary>
    /// Method to create help provider if it has not been created
    /// </summary>
    private void CreateHelpProvider()
    {
      if (_helpProvider == null)
      {
        _helpProvider = new System.Windows.Forms.HelpProvider();
      }
    }

    /// <summary>
    /// Get or Set the help file the HelpProvider uses
    /// </summary>
    public string HelpFile
    {
      get
      {
        return _helpFile;
      }
      set
      {
        _helpFile = value;
        CreateHelpProvider();
        _helpProvider.HelpNamespace = _helpFile;
      }
    }

    /// <summary>
    /// Sets a pop-up help string on a given control on the wizard so that context help can be displayed if
    /// a pop-up help string is set on a control
    /// </summary>
    /// <param name="ctrl">Control to set the help test to</param>
    /// <param name="helpText">Help text, if empty, Set will be false cancelling control help</param>
    public void SetControlHelpPopupText(Control ctrl, string helpText)
    {
      CreateHelpProvider();
      // An empty text hides help for the control, and the text is still stored so an earlier
      // string is replaced.
      if (string.IsNullOrEmpty(helpText))
      {
        _helpProvider.SetShowHelp(ctrl, false);
        _helpProvider.SetHelpString(ctrl, helpText);
      }
      else
      {
        _helpProvider.SetShowHelp(ctrl, true);
        _helpProvider.SetHelpString(ctrl, helpText);
      }
    }

    /// <summary>
    /// Sets a help keyword on a given control on the wizard so that context help can be displayed if
    /// a help keyword is set on a control
    /// </summary>
    /// <param name="ctrl">Control to set the help keyword to</param>
    /// <param name="keyword">Help string to set on the keyword, does not set if empty</param>
    public void SetControlHelpKeyword(Control ctrl, String keyword)
    {
      CreateHelpProvider();
      // Only a non-empty keyword also sets the keyword-index navigator.
      if (string.IsNullOrEmpty(keyword))
      {
        _helpProvider.SetShowHelp(ctrl, false);
        _helpProvider.SetHelpKeyword(ctrl, keyword);
      }
      else
      {
        _helpProvider.SetShowHelp(ctrl, true);
        _helpProvider.SetHelpKeyword(ctrl, keyword);
        _helpProvider.SetHelpNavigator(ctrl, System.Windows.Forms.HelpNavigator.KeywordIndex);
      }
    }
    #endregion
    #region Accessors

    /// <summary>
    /// Gets the minimum size the wizard can be resized to
    /// </summary>
    public System.Drawing.Size WizardFormMinSize
    {
      get
      {
        return new System.Drawing.Size(WizardSettings.FormWidthStandard,
                 WizardSettings.FormHeightStandard);
      }
    }

    /// <summary>
    /// Set the help keyword if F1 pressed when no context help is available for the
    /// page or the control.  Will activate the help button.
    /// </summary>
    public string HelpKeyword
    {
      get
      {
        return _helpKeyword;
      }
      set
      {
        // Setting any non-empty keyword also shows the title-bar help button; clearing it leaves
        // the button as it was.
        if (!string.IsNullOrEmpty(value))
        {
          HelpButton = true;
        }
        _helpKeyword = value;
      }
    }
    #endregion

    #region Help

    /// <summary>
    /// Overridable OnHelp Handler
    /// </summary>
    /// <param name="hevent">Event parameters</param>
    protected override void OnHelpRequested(HelpEventArgs hevent)
    {
      // The base handler runs first so per-control help set through the help provider takes
      // precedence; the page and form keywords below are used only when nothing handled the
      // request.
      base.OnHelpRequested(hevent);

      // if the base event (control help) can't find anything specific, do it...
      if (hevent.Handled == false)
      {
        if (string.IsNullOrEmpty(HelpFile) == false)
        {
          // The form's own keyword is saved and restored around each base call, so the page
          // keyword is applied just for this one request and does not stick to the form.
          String oldKeyword = _helpProvider.GetHelpKeyword(this);
          if (string.IsNullOrEmpty(oldKeyword))
          {
            oldKeyword = null;
          }
          if (string.IsNullOrEmpty(_activePage.HelpKeyword) == false)
          {
            SetControlHelpKeyword(this, _activePage.HelpKeyword);
            base.OnHelpRequested(hevent);
            SetControlHelpKeyword(this, oldKeyword);
          }
          else if (string.IsNullOrEmpty(_helpKeyword) == false)
          {
            SetControlHelpKeyword(this, _helpKeyword);
            base.OnHelpRequested(hevent);
            SetControlHelpKeyword(this, oldKeyword);
          }
        }
        // The event is always marked handled here, even when no help file or keyword exists, so an
        // unanswered request is not passed further up.
        hevent.Handled = true;
      }
    }
    #endregion

    #region "Overrides"

    /// <summary>
    /// If system fonts changed, update Wizard fonts
    /// </summary>
    /// <param name="e">Event args</param>
    protected override void OnSystemColorsChanged(EventArgs e)
    {
      // Fonts are rebuilt on this event because system font changes can arrive as a colors-changed
      // notification.
      WizardSettings.CreateFonts(this);
      WizardSettings.InitFontRegular(this);
      base.OnSystemColorsChanged(e);
    }

    /// <summary>
    /// Release allocated resources.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (_pages != null)
        {
          // Every top-level page is disposed here, including pages not currently shown on the
          // interior panel.
          foreach (KeyValuePair<string, WizardPage> w in _pages)
          {
            if (w.Value != null)
            {
              w.Value.Dispose();
            }
          }
        }
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Class Designer Members
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Cancel confirmation is displayed if true, when the cancel button is pressed.
    /// </summary>
    private bool _displayConfirmation;

    /// <summary>
    /// SortedList of wizard pages to be displayed is a wizard.
    /// </summary>
    private SortedList<string, WizardPage> _pages;

    /// <summary>
    /// A list to keep track of page order
    /// </summary>
    private List<string> _pageList;

    /// <summary>
    /// User data stored for the duration of the wizard.
    /// </summary>
    private Hashtable _userData;

    /// <summary>
    /// The currently active page.
    /// </summary>
    private WizardPage _activePage;

    /// <summary>
    /// The panel upon which the pages will be rendered.
    /// </summary>
    private Panel _interiorPagePanel;

    /// <summary>
    /// The line that separates the orientation panel from the page panel
    /// </summary>
    private Panel _orientationPanelBorderLine;

    /// <summary>
    /// The line that separates the nav button bar from the page area
    /// </summary>
    private Panel _navButtonBarBorderLine;

    /// <summary>
    /// Title to be displayed in the title-bar of the wizard
    /// </summary>
    private string _title = string.Empty;

    /// <summary>
    /// Title Type: none, number, numberofN
    /// </summary>
    private TitleType _wizardTitleType;

    /// <summary>
    /// Cancel confirmation message
    /// </summary>
    private string _confirmationMessage = Properties.Resources.CancelConfirmationMessage;

    /// <summary>
    /// Buttons at the bottom of the wizard pages, such
    ///     < Back    Next >    Next >> Cancel
    /// </summary>
    private NavigationButtonBar _buttonBar;

    /// <summary>
    /// The panel that contains the steps, resizable by the user
    /// </summary>
    private OrientationPanel _navPanel;

    /// <summary>
    /// True if Orientation Panel is shown, false if not.
    /// </summary>
    private bool _showOrientationPanel = true;

    /// <summary>
    /// Stores whether we are forcing the form to close
    /// </summary>
    private bool _forceClose;

    /// <summary>
    /// Stores the help system path
    /// </summary>
    private string _helpFile = string.Empty;

    /// <summary>
    /// Help index entry to display if context help not there
    /// </summary>
    private string _helpKeyword = string.Empty;

    /// <summary>
    /// Help provider class to handle F1 help pages
    /// </summary>
    private System.Windows.Forms.HelpProvider _helpProvider;

    /// <summary>
    /// Header bar at the top of the wizard pages
    /// </summary>
    private HeaderBanner _headerBannerPanel;

    /// <summary>
    /// Panel holding the interior page panel and the button bar
    /// </summary>
    private Panel _pagePanel;

    /// <summary>
    /// True while moving to the next page
    /// </summary>
    private bool _movingNext;

    /// <summary>
    /// True while moving to the previous page
    /// </summary>
    private bool _movingPrevious;

    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Initializes the components of the wizard
    /// </summary>
    private void InitializeComponent()
    {
      WizardSettings.InitFontRegular(this);

      this._headerBannerPanel = new HeaderBanner();
      this._pagePanel = new System.Windows.Forms.Panel();
      this._navButtonBarBorderLine = new System.Windows.Forms.Panel();
      this._interiorPagePanel = new System.Windows.Forms.Panel();
      this._buttonBar = new NavigationButtonBar();
      this._navPanel = new OrientationPanel();
      this._orientationPanelBorderLine = new System.Windows.Forms.Panel();
      this._pagePanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // header banner panel
      //
      this._headerBannerPanel.BackColor = System.Drawing.SystemColors.Window;
      this._headerBannerPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this._headerBannerPanel.HeadlineText = "Headline Text";
      this._headerBannerPanel.Location = new System.Drawing.Point(0, 0);
      this._headerBannerPanel.Margin = new System.Windows.Forms.Padding(0);
      this._headerBannerPanel.MaximumSize = new System.Drawing.Size(0, 64);
      this._headerBannerPanel.MinimumSize = new System.Drawing.Size(0, 64);
      this._headerBannerPanel.Name = "_headerBannerPanel";
      this._headerBannerPanel.PageLogo = null;
      this._headerBannerPanel.Size = new System.Drawing.Size(669, 64);
      this._headerBannerPanel.TabStop = false;
      // 
      // _pagePanel
      // 
      this._pagePanel.Controls.Add(this._navButtonBarBorderLine);
      this._pagePanel.Controls.Add(this._interiorPagePanel);
      this._pagePanel.Controls.Add(this._buttonBar);
      this._pagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._pagePanel.Location = new System.Drawing.Point(160, 64);
      this._pagePanel.Margin = new System.Windows.Forms.Padding(0);
      this._pagePanel.Name = "_pagePanel";
      this._pagePanel.Size = new System.Drawing.Size(509, 361);
      this._pagePanel.TabIndex = 6;
      // 
      // _navButtonBarBorderLine
      // 
      this._navButtonBarBorderLine.BackColor = System.Drawing.SystemColors.Window;
      this._navButtonBarBorderLine.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._navButtonBarBorderLine.Location = new System.Drawing.Point(0, 311);
      this._navButtonBarBorderLine.Name = "_navButtonBarBorderLine";
      this._navButtonBarBorderLine.Size = new System.Drawing.Size(509, 1);
      this._navButtonBarBorderLine.TabIndex = 7;

      // 
      // _interiorPagePanel
      // 
      this._interiorPagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this._interiorPagePanel.Location = new System.Drawing.Point(0, 0);
      this._interiorPagePanel.Margin = new System.Windows.Forms.Padding(0);
      this._interiorPagePanel.Name = "_interiorPagePanel";
      this._interiorPagePanel.Padding = new System.Windows.Forms.Padding(0);
      this._interiorPagePanel.Size = new System.Drawing.Size(509, 400);
      this._interiorPagePanel.TabIndex = 0;
      // 
      // _buttonBar
      // 
      this._buttonBar.AutoSize = true;
      this._buttonBar.Dock = System.Windows.Forms.DockStyle.Bottom;
      this._buttonBar.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this._buttonBar.Location = new System.Drawing.Point(0, 312);
      this._buttonBar.Margin = new System.Windows.Forms.Padding(0);
      this._buttonBar.Name = "_buttonBar";
      this._buttonBar.Padding = new System.Windows.Forms.Padding(0, 15, 15, 15);
      this._buttonBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._buttonBar.Size = new System.Drawing.Size(509, 49);
      this._buttonBar.TabIndex = 6;
      this._buttonBar.WrapContents = false;
      // 
      // _navPanel
      // 
      this._navPanel.ActiveStep = null;
      this._navPanel.AutoScroll = true;
      this._navPanel.BackColor = System.Drawing.SystemColors.ButtonHighlight;
      this._navPanel.Dock = System.Windows.Forms.DockStyle.Left;
      this._navPanel.ForeColor = System.Drawing.Color.Coral;
      this._navPanel.Location = new System.Drawing.Point(0, 64);
      this._navPanel.Margin = new System.Windows.Forms.Padding(0);
      this._navPanel.Name = "_navPanel";
      this._navPanel.OrientationPanelStepMode = Microsoft.WizardFramework.OrientationPanelStepMode.Automatic;
      this._navPanel.Padding = new System.Windows.Forms.Padding(0);
      this._navPanel.PixelsPerIndentation = 15;
      this._navPanel.Size = new System.Drawing.Size(160, 361);
      this._navPanel.TabIndex = 4;
      // 
      // _orientationPanelBorderLine
      // 
      this._orientationPanelBorderLine.BackColor = System.Drawing.SystemColors.Window;
      this._orientationPanelBorderLine.Dock = System.Windows.Forms.DockStyle.Left;
      this._orientationPanelBorderLine.Location = new System.Drawing.Point(160, 64);
      this._orientationPanelBorderLine.Name = "_orientationPanelBorderLine";
      this._orientationPanelBorderLine.Size = new System.Drawing.Size(2, 361);
      this._orientationPanelBorderLine.TabIndex = 7;
      // 
      // WizardForm
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoSize = false;
      this.ClientSize = new System.Drawing.Size(669, 425);
      this.Controls.Add(this._orientationPanelBorderLine);
      this.Controls.Add(this._pagePanel);
      this.Controls.Add(this._navPanel);
      this.Controls.Add(this._headerBannerPanel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = false;
      this.Margin = new System.Windows.Forms.Padding(0);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "WizardForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this._pagePanel.ResumeLayout(false);
      this._pagePanel.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }

  /// <summary>
  /// How the title bar shows the step: the plain title, the step number, or the step of all steps.
  /// </summary>
  public enum TitleType
  {
    None,
    Number,
    NumberOfN
  }
}
