/*
 * Shows a wizard's pages as a vertical column of clickable steps and keeps that column in order as
 * steps are added, inserted, removed or resized. Child order in Controls is the navigation order:
 * each step sits below the one before it, separated by a fixed gap. Adding a page also adds its
 * sub-pages, depth first. For a branch sub-page, only the one whose Id matches the parent's
 * BranchPageId is handled: it raises OnBranchChange and stops adding the parent's remaining
 * sub-pages. ActiveStep is the shared state that PreviousStep, NextStep, IsPrecededStep,
 * EnableNextSteps and SetContinueable all read. Clicking a step deactivates the current page, lets
 * any unvisited pages in between refuse to be skipped, and then activates the clicked page.
 */
using System;
using System.Windows.Forms;

namespace Microsoft.WizardFramework
{

  /// <summary>
  /// The panel must sit on a WizardForm before colors are applied or steps are created, because
  /// both cast FindForm() to WizardForm.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  class OrientationPanel : Panel
  {
    System.ComponentModel.IContainer components;
    /// <summary>
    /// Multiplied by page.IndentationLevel into the step's left padding in CreateNavStep.
    /// ResizeControls never recomputes padding, so a new value only affects steps created
    /// afterwards.
    /// </summary>
    int _pixelsPerIndentation = WizardSettings.OrientationPanelPixelsPerIndentation;

    public OrientationPanel()
    {
      Init();
    }

    void Init()
    {
      InitializeComponent();

      this.Width = WizardSettings.OrientationPanelWidth;
      this.Padding = new System.Windows.Forms.Padding(0, WizardSettings.OrientationPanelMarginTop,
                                                0, WizardSettings.OrientationPanelMarginBottom);
    }

    /// <summary>
    /// FindForm returns null until the panel is on a form, and the cast throws if the form is not a
    /// WizardForm.
    /// </summary>
    Microsoft.WizardFramework.WizardForm Wizard
    {
      get { return (Microsoft.WizardFramework.WizardForm)FindForm(); }
    }

    public void SetVSColors()
    {
      System.Drawing.Color _color = System.Drawing.SystemColors.ButtonFace;
      // The color passed by ref is used only when the call returns true; otherwise the
      // WizardSettings default applies. The fore-color call below reuses the same variable,
      // starting from whatever the back-color call left in it.
      this.BackColor = (Wizard.GetOrientationPanelBackColor(ref _color)) ? _color : WizardSettings.OrientationPanelBackgroundColorNormal;
      this.ForeColor = (Wizard.GetOrientationPanelForeColor(ref _color)) ? _color : WizardSettings.OrientationPanelForegroundColor;

      // Iterate over all children
      foreach (Step step in this.Controls)
      {
        // A selected step keeps its highlight; setting Selected again reapplies the selected
        // background through its setter.
        if (step.Selected)
        {
          // update the color
          step.Selected = true;
          continue;
        }

        step.BackColor = this.BackColor;
        step.ForeColor = this.ForeColor;
      }
    }

    /// <summary>
    /// Runs once the panel is placed in its parent, so Wizard can be resolved for the color lookup.
    /// </summary>
    protected override void InitLayout()
    {
      base.InitLayout();
      this.SetVSColors();
    }

    /// <summary>
    /// Linear search by page reference; returns null when the page has no step in this panel.
    /// </summary>
    internal Step GetStep(WizardPage page)
    {
      foreach (Step check in this.Controls)
      {
        if (check.WizPage == page)
          return check;
      }
      return null;
    }

    // AddStep returns the location at which the step was inserted  
    public int AddStep(WizardPage page)
    {
      // The first step starts at the top margin and each later one sits below the current last
      // step. Example: a last step with Top 10 and Height 20 and a separator of 4 puts the new
      // step at 34.
      int top = WizardSettings.OrientationPanelMarginTop;
      if (Controls.Count > 0)
      {
          Step prevStep = (Step)Controls[Controls.Count - 1];
          top = prevStep.Top + prevStep.Height + WizardSettings.OrientationPanelStepSeparator;
      }

      Step newStep = CreateNavStep(page);
      newStep.Top = top;            
      
      int loc = -1;
      try
      {
          Controls.Add(newStep);
          // Records the parent's own index before the recursion below appends its sub-steps after
          // it.
          loc = Controls.Count - 1;
          WizardPage subPage = null;
          // Non-branch sub-pages are appended recursively, so a page's whole subtree follows it
          // contiguously. Non-matching branch pages get no step at all.
          for (int i = 0; i < page.SubPageCount; i++)
          {
              subPage = page.GetSubPage(i);

              // Branch page control behavior
              if (typeof(BranchPage) == subPage.GetType())
              {
                  if (page.BranchPageId != subPage.Id)
                      continue;
                  else
                  {
                      // The pending branch id is cleared before OnBranchChange is raised, and the
                      // break leaves later sub-pages out.
                      page.BranchPageId = null;
                      page.OnBranchChange(subPage.Id);
                      break;
                  }
              }
              else
              {
                  AddStep(subPage);
              }
          }
      }
      catch
      {
          throw;
      }
      
      return loc;
    }

    /// <summary>
    /// Restacks the steps from index to the end, starting at top; steps before index are not moved.
    /// Each step's current Height is used, so auto-sized steps keep their spacing.
    /// </summary>
    void MoveControls(int index, int top)
    {
      // And move down the rest
      for (int i = index; i < Controls.Count; i++)
      {
        Controls[i].Top = top;
        Step step = (Step)Controls[i];
        top = top + step.Height + WizardSettings.OrientationPanelStepSeparator;
      }
    }
    
    /// <summary>
    /// Reuses page.NavStep when present, because the Step constructor registers itself there, so a
    /// page keeps one Step across removal and re-adding. Setting minimum and maximum widths both to
    /// the client width leaves AutoSize free to change only the height.
    /// </summary>
    Step CreateNavStep(WizardPage page)
    {
      try
      {
          Step _step = null;
          if (null != page.NavStep)
              _step = page.NavStep;
          else _step = new Step(this, page);
          // Example: IndentationLevel 2 at 10 pixels per level adds 20 to the left padding.
          int indentationPixels = page.IndentationLevel * _pixelsPerIndentation;
          _step.Width = ClientSize.Width;
          _step.MaximumSize = new System.Drawing.Size(ClientSize.Width, WizardSettings.OrientationPanelStepMaximumHeight);

          _step.MinimumSize = new System.Drawing.Size(ClientSize.Width, WizardSettings.OrientationPanelStepMinimumHeight);

          _step.Padding = new System.Windows.Forms.Padding(WizardSettings.OrientationPanelStepMarginLeft + indentationPixels,
                                                           WizardSettings.OrientationPanelStepMarginTop,
                                                           WizardSettings.OrientationPanelStepMarginRight,
                                                           WizardSettings.OrientationPanelStepMarginBottom);
          return _step;
      }
      catch
      {
          throw;
      }      
    }

    // InsertStepAt returns the location at which the step was inserted
    // 'index' is valid from 0 to number of Steps
    public int InsertStepAt(int index, WizardPage page)
    {
      bool moveControls = false;
      // Three cases: an empty panel starts at the top margin; an index at or past the end appends
      // below the last step; otherwise the new step takes the Top of the step now at index, and
      // that step and all later ones shift down.
      int top = WizardSettings.OrientationPanelMarginTop;

      if (Controls.Count > 0)
      {
        if (index >= Controls.Count)
        {
            // User wants the last position
            Step step = (Step)Controls[Controls.Count - 1];
            top = step.Top + step.Height + WizardSettings.OrientationPanelStepSeparator;
        }
        else
        {
            // Inserting the page in the middle

            // We need to move-down all of the controls below the insertion place
            moveControls = true;

            Step step = (Step)Controls[index];
            top = step.Top;
        }
      }

      Step newStep = CreateNavStep(page);
      if (newStep == null)
        return -1;

      newStep.Top = top;

      // When index is at or past the end, SetChildIndex leaves the new step in the last position.
      this.Controls.Add(newStep);
      // Above method adds the control at the end
      // Change its index to the place at where we want
      this.Controls.SetChildIndex(newStep, index);

      if (moveControls)
      {
        // The step that was at index is now at index + 1, so restacking starts there.
        MoveControls(index + 1, newStep.Top + newStep.Height + WizardSettings.OrientationPanelStepSeparator);
      }

      WizardPage subPage = null;
      // Snapshot used to measure how many steps earlier sub-page recursions added. Example: parent
      // at 3, whose first sub-page goes to 4 and brings two sub-steps of its own: the count grows
      // by 3, so the second sub-page goes to 3 + 1 + 3 = 7.
      int stepCount = Controls.Count;
      for (int i = 0; i < page.SubPageCount; i++)
      {
        subPage = page.GetSubPage(i);

        // Branch page control behavior
        if (typeof(BranchPage) == subPage.GetType())
        {
            if (page.BranchPageId != subPage.Id)
                continue;
            else
            {
                page.BranchPageId = null;
                page.OnBranchChange(subPage.Id);
                break;
            }
        }
        else
        {
            // Each sub-page is placed below the parent's step and the steps added before it,
            // the earlier sub-pages' own sub-pages included.
            InsertStepAt(index + 1 + Controls.Count - stepCount, subPage);
        }
      }

      return index;
    }

    /// <summary>
    /// Returns false when referencePage has no step in the panel. The new step goes directly after
    /// the reference step, ahead of any sub-steps that follow the reference step.
    /// </summary>
    public bool InsertStepAfterPage(WizardPage referencePage, WizardPage newPage)
    {
      for (int i = 0; i < this.Controls.Count; i++)
      {
        Step refStep = (Step)Controls[i];
        if (refStep.WizPage == referencePage)
        {
          Step newStep = CreateNavStep(newPage);
          if (newStep != null)
          {
            // The newly inserted step should be located below the reference step
            newStep.Top = refStep.Top + refStep.Height + WizardSettings.OrientationPanelStepSeparator;

            // Add the step
            this.Controls.Add(newStep);
            // Above method adds the control at the end
            // Change its index to the place at where we want
            this.Controls.SetChildIndex(newStep, i + 1);

            // Now that we have added the step, we do not have to move down
            // i+1th step, however we still need to move down subsequent steps
            MoveControls(i + 2, newStep.Top + newStep.Height + WizardSettings.OrientationPanelStepSeparator);

            WizardPage subPage = null;
            int stepCount = Controls.Count;
            for (int subIndex = 0; subIndex < newPage.SubPageCount; subIndex++)
            {
                subPage = newPage.GetSubPage(subIndex);

                // Branch page control behavior
                if (typeof(BranchPage) == subPage.GetType())
                {
                    if (newPage.BranchPageId != subPage.Id)
                        continue;
                    else
                    {
                        newPage.BranchPageId = null;
                        newPage.OnBranchChange(subPage.Id);
                        break;
                    }
                }
                else
                    InsertStepAt(i + 2 + Controls.Count - stepCount, subPage);
            }

            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// The new step takes the reference step's Top and index i, and the reference step plus
    /// everything after it moves down by one slot.
    /// </summary>
    public bool InsertStepBeforePage(WizardPage referencePage, WizardPage newPage)
    {
      for (int i = 0; i < this.Controls.Count; i++)
      {
        Step refStep = (Step)Controls[i];
        if (refStep.WizPage == referencePage)
        {
          Step newStep = CreateNavStep(newPage);
          if (newStep != null)
          {
            newStep.Top = refStep.Top;

            this.Controls.Add(newStep);
            this.Controls.SetChildIndex(newStep, i);

            // The reference step is now at i + 1, so restacking starts with it.
            MoveControls(i + 1, newStep.Top + newStep.Height + WizardSettings.OrientationPanelStepSeparator);

            WizardPage subPage = null;
            int stepCount = Controls.Count;
            for (int subIndex = 0; subIndex < newPage.SubPageCount; subIndex++)
            {
                subPage = newPage.GetSubPage(subIndex);
                if (typeof(BranchPage) == subPage.GetType())
                {
                    if (newPage.BranchPageId != subPage.Id)
                        continue;
                    else
                    {
                        newPage.BranchPageId = null;
                        newPage.OnBranchChange(subPage.Id);
                        break;
                    }
                }
                else
                    InsertStepAt(i + 1 + Controls.Count - stepCount, subPage);
            }

            return true;
          }
        }
      }
      return false;
    }

    /// <summary>
    /// Removes only this page's step; steps belonging to its sub-pages remain. The step is not
    /// disposed and stays registered as page.NavStep, so CreateNavStep can reuse it.
    /// </summary>
    public bool RemoveStep(WizardPage page)
    {
      int count = this.Controls.Count;
      for (int i = 0; i < count; i++)
      {
        Step step = (Step)Controls[i];
        if (step.WizPage == page)
        {
          // Restacking runs while the step is still in the collection, so i + 1 is the first
          // following step, and it moves up into the removed step's Top.
          MoveControls(i + 1, step.Top);
          this.Controls.Remove(step);
          return true;
        }
      }
      return false;
    }

    #region Cleanup
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    /// <summary>
    /// Docked left with AutoScroll, so a long step list scrolls; ActiveStep relies on this to bring
    /// the selected step into view.
    /// </summary>
    private void InitializeComponent()
    {
      this.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.Dock = System.Windows.Forms.DockStyle.Left;
      this.AutoScroll = true;
    }
    #endregion

    public int PixelsPerIndentation
    {
      get { return _pixelsPerIndentation; }
      set { _pixelsPerIndentation = value; }
    }

    /// <summary>
    /// Setting this does not deselect the previously active step, and setting null only clears the
    /// reference.
    /// </summary>
    OrientationPanel.Step _activeStep = null;
    public Step ActiveStep
    {
      get { return _activeStep; }
      set
      {
        _activeStep = value;

        if (_activeStep != null)
        {
          _activeStep.Enabled = true;
          _activeStep.Selected = true;

          // ensure that the selected step is always visible
          this.ScrollControlIntoView(_activeStep);
        }
      }
    }

    /// <summary>
    /// Null when there is no active step, when the active step is first, or when it is not in the
    /// panel.
    /// </summary>
    public Step PreviousStep
    {
      get
      {
        if (_activeStep != null)
        {
          Step prev = null;
          foreach (Step step in this.Controls)
          {
            if (_activeStep == step)
              return prev;
            prev = step;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Returns the step whose predecessor is the active one; null if the active step is last or
    /// absent.
    /// </summary>
    public Step NextStep
    {
      get
      {
        if (_activeStep != null)
        {
          Step prev = null;
          foreach (Step step in this.Controls)
          {
            if (_activeStep == prev)
              return step;
            prev = step;
          }
        }
        return null;
      }
    }

    /// <summary>
    /// Restacks every step from the top margin and refits widths. Heights can change with font or
    /// AutoSize, so each Top is recomputed from the actual Height of the step above.
    /// </summary>
    void ResizeControls()
    {
      int newTop = WizardSettings.OrientationPanelMarginTop;
      foreach (Step step in this.Controls)
      {
          step.Top = newTop;

          step.Width = ClientSize.Width;
          step.MaximumSize = new System.Drawing.Size(ClientSize.Width, WizardSettings.OrientationPanelStepMaximumHeight);
          
          step.MinimumSize = new System.Drawing.Size(ClientSize.Width, WizardSettings.OrientationPanelStepMinimumHeight);

          newTop += step.Height + WizardSettings.OrientationPanelStepSeparator;
      }

      Invalidate();
    }

    // If the font is changed, then we will need to change the 
    // height of the button within resizeControls()
    protected override void OnFontChanged(EventArgs e)
    {
      base.OnFontChanged(e);
      ResizeControls();
    }

    /// <summary>
    /// Refits all steps on every resize of the panel.
    /// </summary>
    protected override void OnResize(EventArgs e)
    {
      ResizeControls();
    }

    /// <summary>
    /// Applies only in SelectedOnly mode; in the other modes the Step constructor has already fixed
    /// Enabled.
    /// </summary>
    internal void EnableNextSteps()
    {
      if (this._orientationPanelStepMode != OrientationPanelStepMode.SelectedOnly)
        return;

      Step nextStep = NextStep;
      if (nextStep != null)
      {
        nextStep.Enabled = true;
        // A visited or skippable next page lets enabling continue forward through skippable pages,
        // up to and including the first non-skippable one. Example: next is visited, then A is
        // skippable, B is not, then C: next, A and B become enabled, and C is left unchanged.
        if (nextStep.WizPage.Visited || nextStep.WizPage.Skippable)
        {
          int index = Controls.IndexOf(nextStep);
          for (index++; index < Controls.Count; index++)
          {
            nextStep = ((Step)Controls[index]);
            if (nextStep.WizPage.Skippable)
            {
                nextStep.Enabled = true;
            }
            else
            {
                nextStep.Enabled = true;
                break;
            }
          }
        }
      }
    }

    /// <summary>
    /// Requires a non-null ActiveStep. Walks the steps after it, passing each page's EnableStep
    /// whether that page is reachable.
    /// </summary>
    internal void SetContinueable(bool bCanContinue)
    {
      WizardPage prevWizPage = _activeStep.WizPage;
      bool enableNext = true;
      int index = this.Controls.IndexOf(_activeStep) + 1;
      
      for (; index < this.Controls.Count; index++)
      {
        WizardPage nextWizPage = ((Step)Controls[index]).WizPage;
        if (bCanContinue && enableNext)
        {
          // Together with the check below, a page is enabled only when the previous page is valid
          // or skippable. Once one page is disabled, every later page is disabled too. Example:
          // active page valid, next1 invalid and not skippable: next1 is enabled, next2 and later
          // are disabled.
          enableNext = nextWizPage.IsDataValid || prevWizPage.IsDataValid || prevWizPage.Skippable;
          if (enableNext && !prevWizPage.Skippable && !(prevWizPage.IsDataValid))
          {
            enableNext = false;
          }
        }
        else
        {
          enableNext = false;
        }
        nextWizPage.EnableStep(enableNext);
        prevWizPage = nextWizPage;
      }
    }

    /// <summary>
    /// Read by the Step constructor, so it must be set before steps are created for it to affect
    /// them.
    /// </summary>
    OrientationPanelStepMode _orientationPanelStepMode;
    public OrientationPanelStepMode OrientationPanelStepMode
    {
      get { return _orientationPanelStepMode; }
      set { _orientationPanelStepMode = value; }
    }

    // This method returns true if the step is located before the active step
    public bool IsPrecededStep(OrientationPanel.Step step)
    {
      int stepIndex = this.Controls.GetChildIndex(step);
      int activeStepIndex = this.Controls.GetChildIndex(_activeStep);
      return stepIndex < activeStepIndex;
    }

    /// <summary>
    /// A link label whose empty LinkArea draws no link text, while OnClick still handles clicks
    /// anywhere on the step.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Step : LinkLabel
    {
        bool _selected = false;
        WizardPage _page;
        OrientationPanel _navGuide;

        public Step(OrientationPanel navGuide, WizardPage page)
        {
            _navGuide = navGuide;
            _page = page;
            // Registers itself on the page; CreateNavStep reuses this registration.
            _page.NavStep = this;
            if (!String.IsNullOrEmpty(page.StepTitle)) Text = page.StepTitle;

            LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            DisabledLinkColor = System.Drawing.SystemColors.GrayText;

            Microsoft.WizardFramework.WizardForm wiz = (Microsoft.WizardFramework.WizardForm)navGuide.FindForm();
            System.Drawing.Color _color = System.Drawing.SystemColors.ButtonFace;
            this.ForeColor = (wiz.GetOrientationPanelForeColor(ref _color)) ? _color : WizardSettings.OrientationPanelForegroundColor;

            Left = 0;
            Height = WizardSettings.OrientationPanelStepHeight;

            TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            Padding = new System.Windows.Forms.Padding(
                                                  WizardSettings.OrientationPanelStepMarginLeft,
                                                  WizardSettings.OrientationPanelStepMarginTop,
                                                  WizardSettings.OrientationPanelStepMarginRight,
                                                  WizardSettings.OrientationPanelStepMarginBottom);

            // AutoSize lets wrapped titles grow the height within the limits CreateNavStep sets.
            this.AutoSize = true;

            // SelectedOnly and AllDisabled both start steps disabled and out of the tab order; in
            // SelectedOnly, EnableNextSteps enables them later.
            if ((navGuide.OrientationPanelStepMode == OrientationPanelStepMode.SelectedOnly)
                  || (navGuide.OrientationPanelStepMode == OrientationPanelStepMode.AllDisabled))
            {
              Enabled = false;
              TabStop = false;
            }
            else
            {
              Enabled = true;
              TabStop = true;
            }

            AccessibleDefaultActionDescription = "Jump";
        }

        Microsoft.WizardFramework.WizardForm Wizard
        {
            get { return (Microsoft.WizardFramework.WizardForm)FindForm(); }
        }

        public WizardPage WizPage
        {
            get { return _page; }
        }

        /// <summary>
        /// Selected steps get the fixed selected color; deselected steps get the wizard's back
        /// color or the setting default.
        /// </summary>
        public bool Selected
        {
            get { return _selected; }
            set
            {
              _selected = value;
              if (_selected)
                  BackColor = WizardSettings.OrientationPanelBackgroundColorSelected;
              else
              {
                  System.Drawing.Color _color = System.Drawing.SystemColors.ButtonFace;
                  BackColor = (Wizard.GetOrientationPanelBackColor(ref _color)) ? _color : WizardSettings.OrientationPanelBackgroundColorNormal;
              }
            }
        }

        /// <summary>
        /// Going backward always succeeds. Going forward, each unvisited page strictly between the
        /// old step and this one gets OnSkip, and the first refusal returns false. Example: old at
        /// 1, this at 4: pages at 2 and 3 are asked. If the old page has no step here, IndexOf
        /// gives -1 and the check starts at 0.
        /// </summary>
        bool NotifySkippedPages(WizardPage oldPage)
        {
          int oldIndex = NavGuide.Controls.IndexOf(oldPage.NavStep);
          int thisIndex = NavGuide.Controls.IndexOf(this);
          if (thisIndex < oldIndex)
            return true;
          for (int i = oldIndex + 1; i < thisIndex; i++)
          {
            Step step = (Step)NavGuide.Controls[i];
            if (!step.WizPage.Visited && !step.WizPage.OnSkip(oldPage, _page))
              return false;
          }
          return true;
        }

        protected override void OnClick(EventArgs e)
        {
          // Clicking the selected step, or the step for the active page, does nothing.
          if ((!Selected) && (Wizard.ActivePage != _page))
          {
            WizardPage prevPage = Wizard.ActivePage;
            // Jumping forward requires the active page to allow deactivation; jumping backward
            // does not.
            if (!NavGuide.IsPrecededStep(this) && !Wizard.ActivePage.CanDeactivate)
              return;

            // Short-circuit order matters: the old page is deactivated before skipped pages are
            // asked, and if the target then fails to activate, the previous page is activated
            // again.
            if (_page.CanActivate && prevPage.Deactivate() && NotifySkippedPages(prevPage))
            {
              if (!_page.Activate())
              {
                prevPage.Activate();
              }
            }
          }
        }

        protected override void OnMouseHover(EventArgs e)
        {
          WizardSettings.InitFontUnderlined(this);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
          WizardSettings.InitFontRegular(this);
        }

        /// <summary>
        /// Resets font, height, colors and width to the settings. The background is then reapplied
        /// through Selected.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
          WizardSettings.InitFontRegular(this);
          // The step height is scaled from the font height with integer division. Example:
          // FontHeight 15 gives 15 * 18 / 13 = 20.
          Height = (FontHeight * WizardSettings.OrientationPanelStepHeight) / 13;
          this.ForeColor = WizardSettings.OrientationPanelForegroundColor;
          this.Selected = _selected;
          this.Width = WizardSettings.OrientationPanelWidth;
        }

        public OrientationPanel NavGuide
        {
            get { return _navGuide; }
        }
    }
  }

  /// <summary>
  /// Which orientation panel steps can be clicked: all of them, the ones reached so far, or none.
  /// </summary>
  public enum OrientationPanelStepMode
  {
    /// <summary>
    /// Steps are enabled and tab stops from creation.
    /// </summary>
    Automatic,
    /// <summary>
    /// Steps start disabled; EnableNextSteps enables them as the user advances.
    /// </summary>
    SelectedOnly,
    /// <summary>
    /// Steps start disabled, and EnableNextSteps leaves them so.
    /// </summary>
    AllDisabled
  }
}
