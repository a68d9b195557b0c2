using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using IdeStandIn;
using Microsoft.WizardFramework;
using Microsoft.WizardFrameworkVS;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Task that logs each call with the current "Answer" input, so tests can assert which engine
    /// hooks ran and in what order.
    /// </summary>
    public class RecordingTask : WizardTask
    {
        /// <summary>
        /// Static so the log survives across engine instances that WizardManager creates by
        /// reflection; each test clears it first.
        /// </summary>
        public static List<string> Log = new List<string>();
        public bool Done;
        /// <summary>
        /// Once Execute has set Done, the engine treats the task as finished and does not run it
        /// again.
        /// </summary>
        public override bool Finished => Done;
        /// <summary>
        /// FindItem returns null when "Answer" was never added, so the entry becomes "execute "
        /// with nothing after it.
        /// </summary>
        public override void Execute(WizardInputs wi) { Log.Add("execute " + wi.FindItem("Answer")); Done = true; }
        public override void UndoTask(WizardInputs wi) { }
        public override void OnListChanged(WizardInputs wi) { Log.Add("changed " + wi.FindItem("Answer")); }
    }

    public class TestEngine : WizardEngine
    {
        /// <summary>
        /// The wi parameter goes unused; the manager builds the engine by type name.
        /// </summary>
        public TestEngine(WizardInputs wi)
        {
            RecordingTask task = new RecordingTask();
            // Registering the same task for both execution and list-change notices makes one
            // instance log both kinds of entry.
            AddTask(task);
            AddOnListChanged(task);
        }

        public override void OnListChanged(WizardInputs wi)
        {
            // Forwards the notice to every task registered through AddTask, not just those given
            // to AddOnListChanged.
            foreach (WizardTask task in registeredTasks)
            {
                task.OnListChanged(wi);
            }
        }
    }

    /// <summary>
    /// Initializer that cancels the wizard before the UI is built when "Stop=yes" appears among the
    /// custom parameters.
    /// </summary>
    public class TestInitializer
    {
        public TestInitializer(WizardInputs wi)
        {
            object[] custom = (object[])wi.FindItem(Generic.wiTaskName, Generic.wiCustomParams);
            // Exact match on the whole string, so "Stop=no" or "stop=yes" would not cancel.
            if (Array.IndexOf(custom, "Stop=yes") >= 0)
            {
                wi.EditItem(Generic.wiTaskName, Generic.wiWizardInitialized, wizardResult.wizardResultCancel);
            }
        }
    }

    public class TestUI : WizardForm
    {
        /// <summary>
        /// Answer is the dialog result that the form will report; Shown counts how many times any
        /// TestUI was displayed.
        /// </summary>
        public static DialogResult Answer;
        public static int Shown;

        public TestUI(WizardInputs wi)
        {
            AddPage(new WizardPage(this) { Id = "only" });
            // Drives the form without a user: once it appears, it stores Answer=42, fires the
            // wizard callback (producing the "changed 42" entry), records the chosen result and
            // closes.
            base.Shown += (s, e) =>
            {
                Shown++;
                wi.AddItem("Answer", "42");
                ((WizardCallback)wi.FindItem(Generic.wiTaskName, Generic.wiWizardCallback))(wi);
                // The manager turns this DialogResult into the IDE result: OK gives success and
                // Cancel gives cancel.
                wi.EditItem(Generic.wiTaskName, Generic.wiResult, Answer);
                Close();
            };
        }
    }

    public class WizardFrameworkVSTests
    {
        /// <summary>
        /// Runs WizardManager end to end through the IDE interface; extra strings are appended
        /// after the default parameters.
        /// </summary>
        static wizardResult Run(DialogResult answer, params object[] extra)
        {
            RecordingTask.Log.Clear();
            TestUI.Answer = answer;
            List<object> custom = new List<object> { "Initializer=Tests.TestInitializer", "InitializerAssemblyName=Tests", "Engine=Tests.TestEngine", "EngineAssemblyName=Tests", "UI=Tests.TestUI", "UIAssemblyName=Tests", "ProjectType=WinForm" };
            custom.AddRange(extra);
            object[] context = new object[0];
            object[] customParams = custom.ToArray();
            // Starting at failure shows that any success or cancel seen by a test was written by
            // the manager.
            wizardResult result = wizardResult.wizardResultFailure;
            IDTWizard wizard = new WizardManager();
            wizard.Execute(new StandInDte(null), 0, ref context, ref customParams, ref result);
            return result;
        }

        [Fact]
        public void ManagerRunsUIThenEngineOnlyWhenTheUserFinishes()
        {
            Assert.Equal(wizardResult.wizardResultSuccess, Run(DialogResult.OK));
            Assert.Equal(new[] { "changed 42", "execute 42" }, RecordingTask.Log);

            // On Cancel the callback still fired, but the engine never executed.
            Assert.Equal(wizardResult.wizardResultCancel, Run(DialogResult.Cancel));
            Assert.Equal(new[] { "changed 42" }, RecordingTask.Log);

            // A full assembly name holds '=' signs; a UI in the initializer's assembly is found
            // after an engine from another assembly.
            Assert.Equal(wizardResult.wizardResultSuccess, Run(DialogResult.OK, "EngineAssemblyName=" + typeof(TestEngine).Assembly.FullName));
            Assert.Equal(new[] { "changed 42", "execute 42" }, RecordingTask.Log);
            int shownBefore = TestUI.Shown;
            // Even with the engine named from another assembly, the UI is shown exactly once
            // before the cancel.
            Assert.Equal(wizardResult.wizardResultCancel, Run(DialogResult.Cancel, "Engine=WizardExample.ExampleEngine", "EngineAssemblyName=WizardExample"));
            Assert.Equal(shownBefore + 1, TestUI.Shown);

            int shown = TestUI.Shown;
            // The initializer cancels, so neither the UI nor any task runs although the answer
            // would have been OK.
            Assert.Equal(wizardResult.wizardResultCancel, Run(DialogResult.OK, "Stop=yes"));
            Assert.Empty(RecordingTask.Log);
            Assert.Equal(shown, TestUI.Shown);
        }

        [Fact]
        public void ManagerNeedsAnEngine()
        {
            object[] context = new object[0];
            object[] custom = { "UI=Tests.TestUI", "UIAssemblyName=Tests" };
            wizardResult result = wizardResult.wizardResultFailure;
            // With no Engine parameter the manager throws instead of reporting a result.
            Assert.Throws<NullReferenceException>(() => new WizardManager().Execute(new StandInDte(null), 0, ref context, ref custom, ref result));

            // With no UI nothing reports OK: the engine does not run and the IDE hears of a cancel.
            custom = new object[] { "Engine=Tests.TestEngine", "EngineAssemblyName=Tests" };
            RecordingTask.Log.Clear();
            new WizardManager().Execute(new StandInDte(null), 0, ref context, ref custom, ref result);
            Assert.Equal(wizardResult.wizardResultCancel, result);
            Assert.Empty(RecordingTask.Log);
        }

        [Fact]
        public void FormTakesTheIdesOwnerWindowColoursFontAndHelp()
        {
            StandInDte dte = new StandInDte(null);
            using (Form ide = new Form())
            {
                dte.UIShell.OwnerWindow = ide.Handle;
                WizardFormVS form = new WizardFormVS();
                form.AddPage(new WizardPage(form) { Id = "A", HelpKeyword = "page.help" });
                bool modelessOff = false;
                Form owner = null;
                Color back = Color.Empty;
                Font font = null;
                StringWriter help = new StringWriter();
                // State is captured while the form is showing, because modeless mode is switched
                // off only during Execute.
                form.Shown += (s, e) =>
                {
                    modelessOff = !dte.UIShell.ModelessEnabled;
                    owner = form.Owner;
                    back = WizardFrameworkTests.Find(form, "_navPanel").BackColor;
                    font = WizardFrameworkTests.Find(form, "_headlineLabel").Font;
                    TextWriter console = Console.Out;
                    Console.SetOut(help);
                    // OnHelpRequested is protected on Control, so it is invoked by reflection; the
                    // console is redirected meanwhile to capture the help keyword written for the
                    // current page.
                    typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { new HelpEventArgs(Point.Empty) });
                    Console.SetOut(console);
                    form.Close();
                };
                object[] context = new object[0], custom = new object[0];
                wizardResult result = wizardResult.wizardResultSuccess;
                ((IDTWizard)form).Execute(dte, 0, ref context, ref custom, ref result);

                Assert.True(modelessOff);
                // After Execute returns, modeless mode is back on.
                Assert.True(dte.UIShell.ModelessEnabled);
                Assert.Same(ide, owner);
                Assert.Equal(SystemColors.GrayText.ToArgb(), back.ToArgb());
                Assert.Equal(SystemFonts.DialogFont.Name, font.Name);
                Assert.Equal(GraphicsUnit.Pixel, font.Unit);
                // The dialog font size is converted from points to pixels at 96 DPI and rounded,
                // e.g. 9 pt becomes 9*96/72 = 12 px.
                Assert.Equal(Math.Round(SystemFonts.DialogFont.SizeInPoints * 96 / 72), font.Size);
                Assert.Contains("page.help", help.ToString());
            }
        }

        [Fact]
        public void InputsKeepNameValuePairsPerTask()
        {
            WizardInputs wi = new WizardInputs();
            wi.AddItem("Global", "Name", "a");
            // The overload without a task name stores into a default task, separate from "Global".
            wi.AddItem("Name", "default");
            Assert.Equal("a", wi.FindItem("Global", "Name"));
            Assert.Equal("default", wi.FindItem("Name"));
            Assert.Contains("Name", Assert.Throws<InvalidOperationException>(() => wi.AddItem("Global", "Name", "b")).Message);

            wi.EditItem("Global", "Name", "b");
            wi.AddEditItem("Global", "Other", 1);
            // AddEditItem adds the name if it is absent and replaces it otherwise, so 2 wins.
            wi.AddEditItem("Global", "Other", 2);
            Assert.Equal("b", wi.FindItem("Global", "Name"));
            Assert.Equal(2, wi.FindItem("Global", "Other"));
            Assert.Throws<InvalidOperationException>(() => wi.EditItem("Global", "Missing", 1));
            // An unknown task fails with a NullReferenceException that names the task, unlike an
            // unknown item name.
            Assert.Contains("Nowhere", Assert.Throws<NullReferenceException>(() => wi.EditItem("Nowhere", "Name", 1)).Message);

            // Single-argument lookups and removals follow CurrentTask, so "Name" now resolves to
            // Global's "b" and not "default".
            wi.CurrentTask = "Global";
            Assert.Equal("b", wi.FindItem("Name"));
            wi.RemoveItem("Name");
            Assert.Null(wi.FindItem("Name"));
            Assert.Null(wi.GetTaskItemEnumerator("Nowhere"));
        }

        [Fact]
        public void EngineRunsOnlyUnfinishedTasks()
        {
            RecordingTask.Log.Clear();
            WizardInputs wi = new WizardInputs();
            TestEngine engine = new TestEngine(wi);
            Assert.True(engine.TasksRegistered);
            engine.Execute(wi);
            // The second Execute skips the task because Finished is now true, so the log gets a
            // single entry.
            engine.Execute(wi);
            Assert.Equal(new[] { "execute " }, RecordingTask.Log);
            engine.OnListChanged(wi);
            // "Answer" was never set in these inputs, so the logged value is empty.
            Assert.Equal("changed ", RecordingTask.Log[1]);
        }
    }
}
