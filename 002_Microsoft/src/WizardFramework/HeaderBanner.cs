/*
 * Draws a banner docked at the top with a fixed height of 64 pixels. A logo sits on the left and a
 * bold headline fills the rest, both on the window background colour. Its properties pass straight
 * through to the two child controls. The bold font is applied during construction, again after
 * system colour changes, and whenever SetVSFont is called.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Microsoft.WizardFramework
{
    internal class HeaderBanner : Control
    {
        private PictureBox _pageLogo;
        private Label _headlineLabel;
        private System.ComponentModel.Container components = null;

        public HeaderBanner() {
            InitializeComponent();
        }

        public string HeadlineText {
            get
            {
                return this._headlineLabel.Text;
            }
            set
            {
                this._headlineLabel.Text = value;
            }
        }

        public Bitmap PageLogo
        {
            get
            {
                // The setter takes only a Bitmap, so the cast holds for any image set through this
                // property.
                return (Bitmap)this._pageLogo.Image;
            }
            set
            {
                this._pageLogo.Image = value;
            }
        }

        public void SetVSFont()
        {
            WizardSettings.InitFontBold(this._headlineLabel);
        }
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // The bold font is set up again before the base handler runs, so the headline stays
            // bold after the system settings change.
            WizardSettings.InitFontBold(this._headlineLabel);
            base.OnSystemColorsChanged(e);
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
        private void InitializeComponent() {
            this._pageLogo = new PictureBox();
            this._headlineLabel = new Label();
            ((System.ComponentModel.ISupportInitialize)(this._pageLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // _pageLogo
            // 
            this._pageLogo.BackColor = SystemColors.Window;
            this._pageLogo.Dock = DockStyle.Left;
            this._pageLogo.Location = new Point(0, 0);
            this._pageLogo.Margin = new Padding(0);
            this._pageLogo.Name = "_pageLogo";
            this._pageLogo.Size = new Size(65, 64);
            this._pageLogo.TabIndex = 0;
            this._pageLogo.TabStop = false;
            // 
            // _headlineLabel
            // 
            this._headlineLabel.Dock = DockStyle.Fill;
            this._headlineLabel.Location = new Point(65, 0);
            this._headlineLabel.Margin = new Padding(0);
            this._headlineLabel.Name = "_headlineLabel";
            this._headlineLabel.Padding = new Padding(8, 4, 8, 4);
            this._headlineLabel.Size = new Size(400, 55);
            this._headlineLabel.TabIndex = 1;
            this._headlineLabel.TabStop = false;
            this._headlineLabel.TextAlign = ContentAlignment.MiddleLeft;
            WizardSettings.InitFontBold(this._headlineLabel);
            // 
            // HeaderBanner
            // 
            this.BackColor = SystemColors.Window;
            this.Controls.Add(this._headlineLabel);
            this.Controls.Add(this._pageLogo);
            this.Dock = DockStyle.Top;
            this.Margin = new Padding(0);
            this.MaximumSize = new Size(0, 64);
            this.MinimumSize = new Size(0, 64);
            this.Size = new Size(0, 64);
            ((System.ComponentModel.ISupportInitialize)(this._pageLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
