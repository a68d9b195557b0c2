using Microsoft.VisualStudio.VSHelp;
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.WizardFramework
{
    /// <summary>
    /// Summary:
    ///     Shows a summary of all of the actions of the wizard and their status.
    /// </summary>
    [ComVisible(false)]
    public sealed class SummaryPage : WizardPage
    {
        System.ComponentModel.IContainer components = null;
        Label _actionLabel;
        RichTextBox _rtActionBox;

        private StringBuilder _rtfText;

        /// <summary>
        /// Summary:
        ///     Initializes a new instance of the SummaryPage class.
        /// </summary>
        public SummaryPage() 
            : base()
        {
            Initialize();
        }

        /// <summary>
        /// Summary:
        ///     Initializes a new instance of the SummaryPage class.
        /// </summary>
        /// <param name="wizard">Parent wizard.</param>
        public SummaryPage(WizardForm wizard)
            : base(wizard)
        {
            Initialize();
        }

        /// <summary>
        /// Summary:
        ///     Initializes a new instance of the SummaryPage class.
        /// </summary>
        /// <param name="wizard">Parent wizard.</param>
        /// <param name="parentPage">Parent page.</param>
        public SummaryPage(WizardForm wizard, WizardPage parentPage)
            : base(wizard, parentPage)
        {
            Initialize();
        }

        /// <summary>
        /// Initialize the member variables.
        /// </summary>
        private void Initialize()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Append the page actions to the Rtf text of the page.
        /// </summary>
        /// <param name="page">page to add the actions from.</param>
        private void AddActions(WizardPage page)
        {
            // The indent grows with page depth; for example, level 2 with 288 twips per level
            // gives 576 twips.
            int lineIndentation;

            // The exact type is compared, so classes derived from BranchPage do not take this
            // check and are always listed.
            if (page.GetType() == typeof(BranchPage))
            {
                // A branch page with no parent cannot be the chosen branch, so neither its actions
                // nor its sub-pages are shown.
                if (page.ParentPage == null)
                {
                    return;
                }

                // Only the branch whose Id matches the parent's BranchPageId, compared
                // case-insensitively, is summarized; other branches and all their sub-pages are
                // skipped.
                if (String.Compare(page.ParentPage.BranchPageId, page.Id, true, CultureInfo.CurrentCulture) != 0)
                {
                    return;
                }
            }

            // A page with no actions is still walked, so actions on its sub-pages are listed.
            if (page.Actions != null)
            {
                lineIndentation = page.IndentationLevel * WizardSettings.SummaryIndentationTwips;

                foreach (WizardAction action in page.Actions)
                {
                    // Each line starts with its own indentation control word, so lines from one
                    // page keep the same depth regardless of the line before.
                    _rtfText = _rtfText.Append(string.Format(CultureInfo.CurrentCulture, Properties.Resources.RtfIndentation, lineIndentation));

                    // Backslashes and braces in the title, as in a file path, are escaped so that
                    // they show as text and not as RTF control words or groups.
                    string title = action.Title.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}");

                    if (action.IsGroup)
                    {
                        // Bold is turned off again after the title so that it does not carry over
                        // to later lines.
                        _rtfText = _rtfText.Append(Properties.Resources.RtfBold + title + Properties.Resources.RtfUnbold);
                    }
                    else
                    {
                        _rtfText = _rtfText.Append(title);
                    }

                    _rtfText = _rtfText.Append(Properties.Resources.RtfPara);
                }
            }

            // Sub-pages are visited depth-first after the page's own actions, so child actions
            // come directly under their parent's actions.
            for (int subPageIndex = 0; subPageIndex < page.SubPageCount; subPageIndex++)
            {
                AddActions(page.GetSubPage(subPageIndex));
            }
        }

        /// <summary>
        /// Summary:
        ///     Called when the page is unloaded. Perform any necessary cleanup of the page.
        /// </summary>
        public override void OnDeactivated()
        {
            // Restores the Finish caption, which other code may change while this page is active.
            Wizard.SetButtonText(ButtonType.Finish, Properties.Resources.ButtonFinishText);
        }

        /// <summary>
        /// Summary:
        ///     Called by the wizard framework to load and initialize the page.
        /// </summary>
        public override void OnActivated()
        {
            // The text is rebuilt on every activation, so a branch chosen after a return visit is
            // reflected.
            _rtfText = null;
            _rtfText = new StringBuilder();
            _rtfText = _rtfText.Append(Properties.Resources.RtfStart);

            for (int pageIndex = 0; pageIndex < Wizard.PageCount; ++pageIndex)
            {
                AddActions(Wizard.GetPage(pageIndex));
            }

            // The closing group must come after all actions, or the Rtf setter receives an
            // unterminated document.
            _rtfText.Append(Properties.Resources.RtfEnd);
            _rtActionBox.Rtf = _rtfText.ToString();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources; <c>false</c>to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            _actionLabel = new Label();
            _rtActionBox = new RichTextBox();
            this.SuspendLayout();
            // 
            // _actionLabel
            // 
            _actionLabel.AutoSize = true;
            _actionLabel.Dock = DockStyle.Top;
            WizardSettings.InitFontRegular(_actionLabel);
            _actionLabel.Location = new System.Drawing.Point(0, 0);
            _actionLabel.Margin = new System.Windows.Forms.Padding(0);
            _actionLabel.Name = "_actionLabel";
            _actionLabel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 3);
            _actionLabel.Size = new System.Drawing.Size(103, 17);
            _actionLabel.TabIndex = 1;
            _actionLabel.Text = Properties.Resources.SummaryPageSummaryHeading;
            // 
            // _rtActionBox
            // 
            _rtActionBox.Dock = DockStyle.Fill;
            _rtActionBox.Location = new System.Drawing.Point(0, 17);
            _rtActionBox.Name = "_rtActionBox";
            _rtActionBox.ReadOnly = true;
            _rtActionBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;
            _rtActionBox.Size = new System.Drawing.Size(460, 239);
            _rtActionBox.TabIndex = 2;
            // 
            // SummaryPage
            // 
            this.Controls.Add(_rtActionBox);
            this.Controls.Add(_actionLabel);
            Headline = Properties.Resources.SummaryPage;
            Id = "SummaryPage";
            this.Name = "SummaryPage";
            this.Size = new System.Drawing.Size(460, 300);
            StepTitle = Properties.Resources.SummaryPage;
            this.Controls.SetChildIndex(_actionLabel, 0);
            this.Controls.SetChildIndex(_rtActionBox, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
