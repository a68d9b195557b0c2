/*
 * Shows a progress page with a determinate bar whose range and step follow StartStep, EndStep and
 * StepIncrement. A separate count, _currentStep, moves alongside the bar. On activation, Start
 * resets both to StartStep, and NextStep or Increment advances both. The bar stays within its
 * range, but the count is never clamped.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WizardFramework
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class FiniteProgressPage : ProgressPage
	{
		private int _currentStep;
		private int _startStep;
		/// <summary>
		/// With the defaults the bar runs from 0 to 100 in steps of 5, so 20 NextStep calls fill
		/// it.
		/// </summary>
		private int _endStep = 100;
		private int _stepIncrement = 5;
		private ProgressBar _progressBar;

		private System.ComponentModel.Container components = null;

		public FiniteProgressPage()
		{
			InitializeComponent();
		}

		public FiniteProgressPage(WizardForm wizard)
			: base(wizard)
		{
			InitializeComponent();
		}

		public FiniteProgressPage(WizardForm wizard, WizardPage parentPage)
			: base(wizard, parentPage)
		{
			InitializeComponent();
		}

		public override void Start()
		{
			// Start resets the count and the bar to StartStep, the bar's Minimum.
			_currentStep = _startStep;
			this._progressBar.Value = _startStep;
			base.Start();
		}

		public int StartStep
		{
			get
			{
				return _startStep;
			}
			set
			{
				_startStep = value;
				this._progressBar.Minimum = value;
			}
		}

		public int EndStep
		{
			get
			{
				return _endStep;
			}
			set
			{
				_endStep = value;
				this._progressBar.Maximum = value;
			}
		}

		public int StepIncrement
		{
			get
			{
				return _stepIncrement;
			}
			set
			{
				_stepIncrement = value;
				this._progressBar.Step = value;
			}
		}

		public int CurrentStep
		{
			get
			{
				return _currentStep;
			}
			set
			{
				// For example, with a range of 0 to 100, setting 120 stores 120 while the bar
				// shows 100.
				_currentStep = value;
				// The bar shows the step within its range; the count itself is not clamped.
				this._progressBar.Value = System.Math.Min(System.Math.Max(value, this._progressBar.Minimum), this._progressBar.Maximum);
			}
		}

		public void Increment(int incrementAmount)
		{
			// ProgressBar.Increment stops at the bar's limits, so after enough calls the count can
			// pass EndStep while the bar stays full.
			_currentStep = _currentStep + incrementAmount;
			this._progressBar.Increment(incrementAmount);
		}

		public override void NextStep()
		{
			_currentStep = _currentStep + _stepIncrement;
			// PerformStep moves the bar by its Step, which the StepIncrement setter keeps equal to
			// _stepIncrement.
			this._progressBar.PerformStep();
		}

		public override void OnActivated()
		{
			// Progress is reset and the status text cleared before the base activation disables
			// the navigation buttons.
			Start();
			this.StatusText = "";
			base.OnActivated();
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
			this._progressBar = new ProgressBar();
			this.SuspendLayout();

			//
			// FiniteProgressPage
			//
			this.Controls.Add(this._progressBar);
			this.Name = "FiniteProgressPage";

			this.Controls.SetChildIndex(this._progressBar, 0);
			// 
			// _progressBar
			// 
			this._progressBar.Dock = DockStyle.Top;
			this._progressBar.Location = new System.Drawing.Point(0, 24);
			this._progressBar.Name = "_progressBar";
			this._progressBar.Size = new System.Drawing.Size(500, 23);
			this._progressBar.Step = _stepIncrement;
			this._progressBar.TabIndex = 1;

			
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}

}
