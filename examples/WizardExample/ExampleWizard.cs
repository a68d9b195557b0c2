using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.WizardFramework;
using Microsoft.WizardFrameworkVS;

namespace WizardExample
{
    /// <summary>
    /// The example wizard: the text to write, the folder with the file name as its sub-page, a
    /// choice between writing the text as typed or in capitals, a summary, a run that checks the
    /// output, and the confirmation. Completing it records OK as the result for the engine.
    /// </summary>
    public class ExampleWizard : WizardFormVS
    {
        /// <summary>
        /// Key under which every input of this wizard is stored: each InputPage writes its text
        /// under (Task, its Id), StylePage writes under (Task, "Style"), and OutputFile reads
        /// Folder and File back.
        /// </summary>
        public const string Task = "Example";

        public ExampleWizard(WizardInputs wi)
            : base((_DTE)wi.FindItem(Generic.wiTaskName, Generic.wiApplication))
        {
            // Inputs is set before any page is built, since the StylePage constructor writes its
            // default style through it.
            Inputs = wi;
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExampleWizard));
            Title = resources.GetString("Title");
            WizardTitleType = TitleType.NumberOfN;
            DisplayConfirmation = true;
            HelpKeyword = "example.wizard";

            InputPage text = new InputPage(this, null, "Text", resources.GetString("Text.Default"));
            text.HelpKeyword = "example.text";
            text.ShowInfoPanel = true;
            text.InfoRTBoxText = resources.GetString("Text.Info");
            AddPage(text);
            InputPage folder = new InputPage(this, null, "Folder", Path.Combine(Path.GetTempPath(), "wizard-example"));
            AddPage(folder);
            // File is a sub-page of Folder, and OutputFile joins the two: Folder
            // ...\wizard-example and File hello.txt give ...\wizard-example\hello.txt.
            folder.AddSubPage(new InputPage(this, folder, "File", "hello.txt"));
            StylePage style = new StylePage(this);
            AddPage(style);
            // Each branch name is used three ways and must match: as the BranchPage Id, as the Id
            // of its note page (so resource keys such as Capitals.Action), and as the value that
            // StylePage passes to OnBranchChange and stores as Style.
            foreach (string branch in new[] { "AsTyped", "Capitals" })
            {
                BranchPage branchPage = new BranchPage(this, style) { Id = branch };
                style.AddSubPage(branchPage);
                branchPage.AddSubPage(new InputPage(this, branchPage, branch, null));
            }
            // Starts on the branch whose radio button is checked by default, because StylePage
            // raises no change for that first state.
            style.OnBranchChange("AsTyped");
            AddPage(new SummaryPage(this));
            AddPage(new RunPage(this));
            // OnCancel records OK only while this page is active, so it must stay the last page.
            AddPage(new ConfirmationPage(this));
        }

        public WizardInputs Inputs { get; }

        public static string OutputFile(WizardInputs wi)
        {
            return Path.Combine((string)wi.FindItem(Task, "Folder"), (string)wi.FindItem(Task, "File"));
        }

        /// <summary>
        /// Tells the engine, when the IDE's wizard manager runs the wizard, that the inputs changed.
        /// </summary>
        public void InputsChanged()
        {
            // The callback is there only when the wizard manager put it in the inputs. When the
            // wizard runs directly it is absent, and nobody is told.
            WizardCallback callback = Inputs.FindItem(Generic.wiTaskName, Generic.wiWizardCallback) as WizardCallback;
            if (callback != null)
            {
                callback(Inputs);
            }
        }

        /// <summary>
        /// Closing from the confirmation page completes the wizard; any other close cancels it.
        /// </summary>
        public override void OnCancel()
        {
            if (ActivePage is ConfirmationPage)
            {
                // The result is recorded before base.OnCancel closes the form, so the caller can
                // read it afterwards.
                Inputs.AddEditItem(Generic.wiTaskName, Generic.wiResult, DialogResult.OK);
            }
            base.OnCancel();
        }
    }

    /// <summary>
    /// A page that asks for one value and keeps it in the wizard inputs; without a value it is a
    /// note, with the action that its choice stands for.
    /// </summary>
    public class InputPage : WizardPage
    {
        private Label promptLabel;
        private TextBox valueTextBox;

        public InputPage(ExampleWizard wizard, WizardPage parent, string id, string value)
            : base(wizard, parent)
        {
            InitializeComponent();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExampleWizard));
            // Id is set before the text below, because setting the text stores it under Id.
            Id = id;
            StepTitle = resources.GetString(id + ".StepTitle");
            Headline = resources.GetString(id + ".Headline");
            promptLabel.Text = resources.GetString(id + ".Prompt");
            valueTextBox.Visible = value != null;
            // A non-empty value raises TextChanged, which stores the default in the inputs at
            // once. A null value leaves the inputs untouched.
            valueTextBox.Text = value;
            if (value == null)
            {
                // A note page's action carries the page Id, so the resources need an Id.Action
                // string for it.
                AddAction(id, resources.GetString(id + ".Action"), null, false, WizardActionStatus.NotStarted);
            }
        }

        /// <summary>
        /// A note page is always valid. An input page is valid only while its text is non-empty.
        /// </summary>
        public override bool IsDataValid => !valueTextBox.Visible || valueTextBox.Text.Length > 0;

        private void valueTextBox_TextChanged(object sender, EventArgs e)
        {
            ((ExampleWizard)Wizard).Inputs.AddEditItem(ExampleWizard.Task, Id, valueTextBox.Text);
            // Reports the change so the wizard rechecks IsDataValid after each keystroke.
            Wizard.OnValidationStateChanged(this);
        }

        private void InitializeComponent()
        {
            this.promptLabel = new Label();
            this.valueTextBox = new TextBox();
            this.SuspendLayout();
            // 
            // valueTextBox
            // 
            this.valueTextBox.Dock = DockStyle.Top;
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.TabIndex = 1;
            this.valueTextBox.TextChanged += new EventHandler(this.valueTextBox_TextChanged);
            // 
            // promptLabel
            // 
            this.promptLabel.AutoSize = true;
            this.promptLabel.Dock = DockStyle.Top;
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Padding = new Padding(0, 0, 0, 6);
            this.promptLabel.TabIndex = 0;
            // 
            // InputPage
            // 
            this.Controls.Add(this.valueTextBox);
            this.Controls.Add(this.promptLabel);
            this.Name = "InputPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// The choice between the two branches: the text as typed, or in capitals.
    /// </summary>
    public class StylePage : WizardPage
    {
        private RadioButton asTypedRadioButton;
        private RadioButton capitalsRadioButton;

        public StylePage(ExampleWizard wizard)
            : base(wizard)
        {
            InitializeComponent();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExampleWizard));
            Id = "Style";
            StepTitle = resources.GetString("Style.StepTitle");
            Headline = resources.GetString("Style.Headline");
            asTypedRadioButton.Text = resources.GetString("AsTyped.StepTitle");
            capitalsRadioButton.Text = resources.GetString("Capitals.StepTitle");
            // The as-typed button is checked in InitializeComponent before its handler is
            // attached, so no event stores this first choice, and it is written here instead.
            wizard.Inputs.AddEditItem(ExampleWizard.Task, "Style", "AsTyped");
        }

        private void styleRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // A switch raises CheckedChanged on both buttons, the one losing the check and the one
            // gaining it. Acting only for the checked one changes the branch once.
            if (((RadioButton)sender).Checked)
            {
                string style = capitalsRadioButton.Checked ? "Capitals" : "AsTyped";
                OnBranchChange(style);
                ((ExampleWizard)Wizard).Inputs.AddEditItem(ExampleWizard.Task, "Style", style);
                ((ExampleWizard)Wizard).InputsChanged();
            }
        }

        private void InitializeComponent()
        {
            this.asTypedRadioButton = new RadioButton();
            this.capitalsRadioButton = new RadioButton();
            this.SuspendLayout();
            // 
            // capitalsRadioButton
            // 
            this.capitalsRadioButton.Dock = DockStyle.Top;
            this.capitalsRadioButton.Name = "capitalsRadioButton";
            this.capitalsRadioButton.TabIndex = 1;
            this.capitalsRadioButton.CheckedChanged += new EventHandler(this.styleRadioButton_CheckedChanged);
            // 
            // asTypedRadioButton
            // 
            this.asTypedRadioButton.Checked = true;
            this.asTypedRadioButton.Dock = DockStyle.Top;
            this.asTypedRadioButton.Name = "asTypedRadioButton";
            this.asTypedRadioButton.TabIndex = 0;
            this.asTypedRadioButton.CheckedChanged += new EventHandler(this.styleRadioButton_CheckedChanged);
            // 
            // StylePage
            // 
            this.Controls.Add(this.capitalsRadioButton);
            this.Controls.Add(this.asTypedRadioButton);
            this.Name = "StylePage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Runs the wizard's check of the output: a missing folder is a warning, an existing file a
    /// failure, which the confirmation page then shows.
    /// </summary>
    public class RunPage : InfiniteProgressPage
    {
        private readonly ComponentResourceManager resources = new ComponentResourceManager(typeof(ExampleWizard));

        public RunPage(ExampleWizard wizard)
            : base(wizard)
        {
            Id = "Run";
            StepTitle = resources.GetString("Run.StepTitle");
            Headline = resources.GetString("Run.Headline");
            AddAction("Run", resources.GetString("Run.Action"), null, false, WizardActionStatus.NotStarted);
        }

        public override void DoWizardAction()
        {
            WizardInputs wi = ((ExampleWizard)Wizard).Inputs;
            string file = ExampleWizard.OutputFile(wi);
            StatusText = file;
            WizardActionStatus status = WizardActionStatus.Complete;
            // A file can exist only in an existing folder, so at most one of the two outcomes
            // below applies.
            if (!Directory.Exists(Path.GetDirectoryName(file)))
            {
                AddActionWarning("Run", string.Format(resources.GetString("Run.Warning"), Path.GetDirectoryName(file)));
                status = WizardActionStatus.CompleteWithWarnings;
            }
            if (File.Exists(file))
            {
                AddActionFailure("Run", string.Format(resources.GetString("Run.Failure"), file));
                AddActionCorrection("Run", resources.GetString("Run.Correction"));
                status = WizardActionStatus.CompleteWithFailures;
            }
            // The status is set before OnActionComplete, so the completion sees the final result.
            UpdateActionStatus("Run", status);
            OnActionComplete();
        }
    }
}
