using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WizardFramework
{
    /// <summary>
    /// Summary:
    ///     Shows action execution status in detail.
    /// </summary>
    internal class ProgressStatusPanel : Panel
    {
        /// <summary>
        /// _statusText holds the changing status message; _statusLabel holds the fixed caption
        /// placed to its left.
        /// </summary>
        Label _statusText;
        Label _statusLabel;

        System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Summary:
        ///     Initializes a new instance of the ProgressStatusPanel class.
        /// </summary>
        public ProgressStatusPanel()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the progress status text.
        /// </summary>
        public string StatusText
        {
            get
            {
                // Reads the label directly, so it returns whatever text was last assigned, or the
                // empty string set at construction.
                return _statusText.Text;
            }

            set
            {
                _statusText.Text = value;
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing">
        ///     <c>true</c> to release both managed and unmanaged resources; <c>false</c>to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Only the managed path disposes components; the child labels are disposed through the
            // Controls collection by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Must run even when components is null so the base panel releases its window handle.
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _statusText = new Label();
            _statusLabel = new Label();

            // _statusLabel
            _statusLabel.AutoSize = true;
            _statusLabel.Location = new System.Drawing.Point(4, 4);
            _statusLabel.Name = "_statusLabel";
            _statusLabel.MaximumSize = new Size(50, 14);
            _statusLabel.TabIndex = 1;
            _statusLabel.Text = Properties.Resources.ProgressStatusLabel;
            _statusLabel.UseWaitCursor = true;
            WizardSettings.InitFontBold(_statusLabel);

            // _statusText
            _statusText.AutoSize = true;
            _statusText.Location = new System.Drawing.Point(55, 4);
            _statusText.Name = "_statusText";
            _statusText.MaximumSize = new Size(491 - _statusText.Location.X, 42);
            _statusText.TabIndex = 2;
            _statusText.Text = string.Empty;
            _statusText.UseWaitCursor = true;

            // ProgressStatusPanel
            this.Controls.Add(_statusLabel);
            this.Controls.Add(_statusText);
            this.AutoSize = true;
            this.Dock = DockStyle.Top;
            this.Margin = new System.Windows.Forms.Padding(0);
        }
    }
}
