/*
 * Provides the row of wizard navigation buttons (Previous, Next, Finish, Cancel) and routes their
 * clicks to the form that hosts the bar. Each click handler looks up the containing form as a
 * WizardForm and calls its matching handler. The public methods and the DefaultButton setter pick
 * a button by ButtonType to enable it, relabel it or make it the form's accept button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Microsoft.WizardFramework
{
    internal class NavigationButtonBar : FlowLayoutPanel
    {
        private Button _btnFinish;
        private Button _btnCancel;
        private Button _btnPrevious;
        private Button _btnNext;
        private System.ComponentModel.IContainer components;

        public NavigationButtonBar()
            : base()
        {
            this.InitializeComponent();
        }
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel is added first and the flow runs right to left, so it sits at the right edge and
        /// the row reads Previous, Next, Finish, Cancel from left to right. The left margins of 3
        /// and 7 pixels set the gaps between neighbouring buttons, and the panel padding leaves 12
        /// pixels above and to the right.
        /// </summary>
        private void InitializeComponent()
        {
            this._btnPrevious = new System.Windows.Forms.Button();
            this._btnNext = new System.Windows.Forms.Button();
            this._btnFinish = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _btnPrevious
            // 
            this._btnPrevious.AutoSize = false;
            this._btnPrevious.MinimumSize = new System.Drawing.Size(75, 23);
            this._btnPrevious.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnPrevious.Location = new System.Drawing.Point(31, 12);
            this._btnPrevious.Margin = new System.Windows.Forms.Padding(0);
            this._btnPrevious.Name = "_btnPrevious";
            this._btnPrevious.TabIndex = 0;
            this._btnPrevious.Text = Microsoft.WizardFramework.Properties.Resources.ButtonPreviousText;
            this._btnPrevious.Click += new System.EventHandler(OnPrevious);
            // 
            // _btnNext
            // 
            this._btnNext.AutoSize = false;
            this._btnNext.MinimumSize = new System.Drawing.Size(75, 23);
            this._btnNext.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnNext.Location = new System.Drawing.Point(109, 12);
            this._btnNext.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this._btnNext.Name = "_btnNext";
            this._btnNext.TabIndex = 1;
            this._btnNext.Text = Microsoft.WizardFramework.Properties.Resources.ButtonNextText;
            this._btnNext.Click += new System.EventHandler(OnNext);
            // 
            // _btnFinish
            // 
            this._btnFinish.AutoSize = false;
            this._btnFinish.MinimumSize = new System.Drawing.Size(75, 23);
            this._btnFinish.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnFinish.Location = new System.Drawing.Point(27, 12);
            this._btnFinish.Margin = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this._btnFinish.Name = "_btnFinish";
            this._btnFinish.TabIndex = 2;
            this._btnFinish.Text = Microsoft.WizardFramework.Properties.Resources.ButtonFinishText;
            this._btnFinish.Click += new System.EventHandler(OnFinish);
            // 
            // _btnCancel
            // 
            this._btnCancel.AutoSize = false;
            this._btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
            this._btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this._btnCancel.Location = new System.Drawing.Point(109, 12);
            this._btnCancel.Margin = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.TabIndex = 3;
            this._btnCancel.Text = Microsoft.WizardFramework.Properties.Resources.ButtonCancelText;
            this._btnCancel.Click += new System.EventHandler(OnCancel);
            // 
            // NavigationButtonBar
            // 
            this.AutoSize = true;
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnFinish);
            this.Controls.Add(this._btnNext);
            this.Controls.Add(this._btnPrevious);
            this.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Padding = new System.Windows.Forms.Padding(0, 12, 12, 9);
            this.Size = new System.Drawing.Size(200, 47);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The bar must sit on a WizardForm: the cast throws for any other form, and a bar not yet
        /// on a form yields null, so every handler that uses this would fail.
        /// </summary>
        private WizardForm Wizard
        {
            get { return (WizardForm)this.FindForm(); }
        }

        /// <summary>
        /// Passes the button as sender, so the form sees which control raised the click.
        /// </summary>
        private void OnPrevious(object sender, EventArgs e)
        {
            this.Wizard.OnPreviousClicked(sender, e);
        }

        private void OnNext(object sender, EventArgs e)
        {
            this.Wizard.OnNextClicked(sender, e);
        }

        private void OnFinish(object sender, EventArgs e)
        {
            this.Wizard.OnFinishClicked(sender, e);
        }

        private void OnCancel(object sender, EventArgs e)
        {
            this.Wizard.OnCancelClicked(sender, e);
        }

        /// <summary>
        /// A value outside the four named members falls to default and changes nothing;
        /// SetButtonText below follows the same rule.
        /// </summary>
        public void EnableButton(ButtonType buttonType, bool enable)
        {
            switch (buttonType)
            {
                case ButtonType.Previous:
                    _btnPrevious.Enabled = enable;
                    break;
                case ButtonType.Next:
                    _btnNext.Enabled = enable;
                    break;
                case ButtonType.Finish:
                    _btnFinish.Enabled = enable;
                    break;
                case ButtonType.Cancel:
                    _btnCancel.Enabled = enable;
                    break;
                default:
                    break;
            }
        }

        public void SetButtonText(ButtonType buttonType, string buttonText)
        {
            switch (buttonType)
            {
                case ButtonType.Previous:
                    _btnPrevious.Text = buttonText;
                    break;
                case ButtonType.Next:
                    _btnNext.Text = buttonText;
                    break;
                case ButtonType.Finish:
                    _btnFinish.Text = buttonText;
                    break;
                case ButtonType.Cancel:
                    _btnCancel.Text = buttonText;
                    break;
                default:
                    break;
            }
        }
        #region Overridden methods:

        /// <summary>
        /// Reapplies the regular wizard font to all four buttons before the base raises the event,
        /// so the buttons keep that font after a system colour change.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            WizardSettings.InitFontRegular(_btnPrevious);
            WizardSettings.InitFontRegular(_btnNext);
            WizardSettings.InitFontRegular(_btnFinish);
            WizardSettings.InitFontRegular(_btnCancel);
            base.OnSystemColorsChanged(e);
        }

        #endregion
        #region Internal properties

        internal Button CancelButton
        {
            get { return _btnCancel; }
        }

        /// <summary>
        /// Setter only; it writes the accept button of the hosting form, so the bar must already be
        /// on a WizardForm. An unknown value returns and leaves the current accept button in place.
        /// </summary>
        public ButtonType DefaultButton
        {
            set
            {
                switch (value)
                {
                    case ButtonType.Previous:
                        Wizard.AcceptButton = _btnPrevious;
                        break;
                    case ButtonType.Next:
                        Wizard.AcceptButton = _btnNext;
                        break;
                    case ButtonType.Finish:
                        Wizard.AcceptButton = _btnFinish;
                        break;
                    case ButtonType.Cancel:
                        Wizard.AcceptButton = _btnCancel;
                        break;

                    default:
                        return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// The buttons of the navigation bar.
    /// </summary>
    public enum ButtonType
    {
        Previous,
        Next,
        Finish,
        Cancel
    }
}
