/*
 * Shows a progress page that displays an image under the status panel while a long action runs.
 * Activation runs the base setup and then Start. Start sets the wait cursor and posts
 * DoWizardAction to the message queue, so the action runs after activation returns. A subclass
 * does its work in DoWizardAction and calls OnActionComplete to move the wizard to the next page.
 * The image is painted with a colour key that makes pure magenta transparent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using Microsoft.WizardFramework.Properties;


namespace Microsoft.WizardFramework
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class InfiniteProgressPage : ProgressPage
	{
		private System.ComponentModel.Container components = null;
		private string _animatedPictureFile = string.Empty;
		private PictureBox _animatedPicture;
		private PaintEventHandler _animatedPicturePaintEventHandler;
		private ImageAttributes imageAttr;

		public InfiniteProgressPage()
		{
			Initialize();
		}

		public InfiniteProgressPage(WizardForm wizard)
			: base(wizard)
		{
			Initialize();
		}

		public InfiniteProgressPage(WizardForm wizard, WizardPage parentPage)
			: base(wizard, parentPage)
		{
			Initialize();
		}

		private void Initialize()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Centres the picture across the page and places it just below the status panel. For
			// example, a page 500 wide and a picture 100 wide give Left = 200.
			this._animatedPicture.Left = (this.Width - this._animatedPicture.Width) / 2;
			this._animatedPicture.Top = StatusBottom;

			_animatedPicturePaintEventHandler = new PaintEventHandler(animatedPicture_Paint);
			// The handler is kept in a field so Dispose can detach the same delegate.
			this._animatedPicture.Paint += _animatedPicturePaintEventHandler;
		}

		void animatedPicture_Paint(object sender, PaintEventArgs e) {
			// The drawing uses imageAttr, which renders pure magenta (255, 0, 255) as transparent.
			// The picture box's own graphics start at its top-left corner, not at its place on the page.
			Rectangle r = new Rectangle(0, 0, _animatedPicture.Width, _animatedPicture.Height);
			// The source rectangle spans the control's width and height, taken as Right - Left and
			// Bottom - Top, so the whole image is drawn at its own size.
			e.Graphics.DrawImage(_animatedPicture.Image, r, 0, 0, _animatedPicture.Right - _animatedPicture.Left, _animatedPicture.Bottom -_animatedPicture.Top, GraphicsUnit.Pixel, imageAttr);
		}

		/// <summary>
		/// Empty hook that subclasses override to do the real work.
		/// </summary>
		public virtual void DoWizardAction()
		{
		}

		public virtual void OnActionComplete()
		{
			// Advances the wizard to the next page once the subclass's action has finished.
			Wizard.OnNext();
		}

		public Image AnimatedPicture
		{
			get
			{
				return this._animatedPicture.Image;
			}
			set
			{
				try
				{
					this._animatedPicture.Image = value;
				}
				catch
				{
					throw;
				}
			}
		}
		public string AnimatedPictureFile
		{
			get
			{
				return _animatedPictureFile;
			}
			set
			{
				try
				{
					_animatedPictureFile = value;
					// The file name is stored before PictureBox.Load reads the file synchronously,
					// so it stays set even if loading throws.
					this._animatedPicture.Load(_animatedPictureFile);
				}
				catch
				{
					throw;
				}

			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._animatedPicture != null && this._animatedPicturePaintEventHandler != null)
				{
					this._animatedPicture.Paint -= this._animatedPicturePaintEventHandler;
				}

				if (components != null)
				{
					components.Dispose();
				}

				if (imageAttr != null)
				{
					imageAttr.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private delegate void ActionStart();

		public override void Start()
		{
			base.Start();
			// BeginInvoke queues DoWizardAction onto this control's UI thread. It therefore runs
			// only after Start and OnActivated have returned, not inside them.
			this.BeginInvoke(new ActionStart(DoWizardAction));
		}

		public override void OnActivated()
		{
			base.OnActivated();
			// The base activation runs first, so the buttons and the orientation panel are already
			// disabled when the action is queued.
			Start();
		}

		public override bool OnDeactivate()
		{
			// Clears the wait cursor that Start set.
			Stop();
			return true;
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			AutoScaleMode = AutoScaleMode.Font;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this._animatedPicture = new PictureBox();
			((System.ComponentModel.ISupportInitialize)(this._animatedPicture)).BeginInit();
			this.SuspendLayout();

			// 
			// _animatedPicture
			// 
			this._animatedPicture.AutoSize = true;
			this._animatedPicture.Name = "_animatedPicture";
			this._animatedPicture.TabIndex = 2;
			this._animatedPicture.TabStop = false;
			this._animatedPicture.Image = global::Microsoft.WizardFramework.Properties.Resources.vs_net;
			this._animatedPicture.Size = global::Microsoft.WizardFramework.Properties.Resources.vs_net.Size;
			this._animatedPicture.BorderStyle = BorderStyle.None;
			this._animatedPicture.Padding = new Padding(0);
			this._animatedPicture.Margin = new Padding(0);

			Color lightPurple = Color.FromArgb(255, 0, 255);
			Color transColor = Color.FromArgb(255, 0, 255);

			imageAttr = new ImageAttributes();
			imageAttr.SetColorKey(lightPurple, transColor, ColorAdjustType.Bitmap);

			this.Controls.Add(this._animatedPicture);
			this.Headline = "Infinite Progress Page";
			this.Id = "InfiniteProgressPage";
			this.Name = "InfiniteProgressPage";
			this.StepTitle = "Infinite Progress Page";

			this.Controls.SetChildIndex(this._animatedPicture, 0);
			((System.ComponentModel.ISupportInitialize)(this._animatedPicture)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
