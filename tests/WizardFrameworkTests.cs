/*
 * Tests the WizardFramework pieces on their own. Build assembles a wizard with sub-pages and two
 * branches, and the tests navigate it, finish it, break its rules and read its state. Private
 * controls such as the orientation panel, help provider and info panel are reached by reflection,
 * and Answer's timer replies to modal boxes. Parallel runs are turned off for the whole assembly
 * because tests share Application.OpenForms, SampleProjects.Root, PATH and the package's static
 * instance.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.WizardFramework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A progress page that runs its actions and reports a warning, a failure and a correction.</summary>
    class WorkPage : InfiniteProgressPage
    {
        /// <summary>
        /// The single action starts as NotStarted. DoWizardAction marks it CompleteWithFailures and
        /// adds one note of each kind, which the confirmation page numbers as Warning 1, Problem 1
        /// and Corrective action 1. OnActionComplete then lets the wizard move on.
        /// </summary>
        public WorkPage(WizardForm form, WizardPage parent) : base(form, parent)
        {
            AddAction("copy", "Copy files", null, false, WizardActionStatus.NotStarted);
        }

        public override void DoWizardAction()
        {
            UpdateActionStatus("copy", WizardActionStatus.CompleteWithFailures);
            AddActionWarning("copy", "disk nearly full");
            AddActionFailure("copy", "a.txt is locked");
            AddActionCorrection("copy", "close the editor");
            OnActionComplete();
        }
    }

    class ActionPage : WizardPage
    {
        /// <summary>
        /// The id doubles as the step title and the action name, so steps and summary lines can be
        /// matched to pages.
        /// </summary>
        public ActionPage(WizardForm form, WizardPage parent, string id, string action) : base(form, parent)
        {
            Id = id;
            StepTitle = id;
            AddAction(id, action, null, false, WizardActionStatus.NotStarted);
        }
    }

    public class WizardFrameworkTests
    {
        internal static Control Find(Control form, string name) => form.Controls.Find(name, true)[0];

        /// <summary>
        /// Reads the private _navPanel and lists each step's text, suffixed with "-" when the step
        /// is disabled; for example, "A,B,C-" means C cannot be clicked yet.
        /// </summary>
        internal static string Steps(WizardForm form)
        {
            Control panel = (Control)typeof(WizardForm).GetField("_navPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            return string.Join(",", panel.Controls.Cast<Control>().Select(c => c.Text + (c.Enabled ? "" : "-")));
        }

        /// <summary>Answers the next message box that opens over the form, and returns its title.</summary>
        internal static Func<string> Answer(Form form, DialogResult answer)
        {
            string title = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Every form other than the wizard gets the answer, which closes a modal box. The
                // timer is disposed once any such form is found, and title keeps the last one's
                // text.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    title = box.Text;
                    box.DialogResult = answer;
                    timer.Dispose();
                }
            };
            timer.Start();
            return () => title;
        }

        internal static void Pump(Func<bool> until)
        {
            // Pumps messages at most 200 times with 10 ms pauses, about two seconds in all, then
            // returns whether or not the condition holds and leaves the caller's assertion to
            // fail.
            for (int i = 0; i < 200 && !until(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>A, B (sub-pages B1, B2), C (branches BR1: X1 and BR2: Y1, Y2), Summary.</summary>
        static WizardForm Build(out WizardPage c)
        {
            // NumberOfN makes the title read "Demo - Page n of m".
            WizardForm form = new WizardForm { Title = "Demo", WizardTitleType = TitleType.NumberOfN };
            form.AddPage(new ActionPage(form, null, "A", "Do A"));
            WizardPage b = new ActionPage(form, null, "B", "Do B");
            form.AddPage(b);
            b.AddSubPage(new WizardPage(form, b) { Id = "B1", StepTitle = "B1" });
            b.AddSubPage(new WizardPage(form, b) { Id = "B2", StepTitle = "B2" });
            c = new WizardPage(form) { Id = "C", StepTitle = "C", Headline = "Pick one" };
            form.AddPage(c);
            BranchPage br1 = new BranchPage(form, c) { Id = "BR1" };
            BranchPage br2 = new BranchPage(form, c) { Id = "BR2" };
            c.AddSubPage(br1);
            c.AddSubPage(br2);
            br1.AddSubPage(new ActionPage(form, br1, "X1", @"Do X in C:\{x}"));
            br2.AddSubPage(new ActionPage(form, br2, "Y1", "Do Y"));
            br2.AddSubPage(new WizardPage(form, br2) { Id = "Y2", StepTitle = "Y2" });
            form.AddPage(new SummaryPage(form));
            return form;
        }

        [Fact]
        public void BuildsPagesSubPagesAndBranches()
        {
            WizardPage c;
            WizardForm form = Build(out c);
            // Only the chosen branch's sub-pages appear as steps, so switching to BR1 replaces Y1
            // and Y2 with X1.
            c.OnBranchChange("BR2");
            Assert.Equal("A,B,B1,B2,C,Y1,Y2,Summary", Steps(form));
            c.OnBranchChange("BR1");
            Assert.Equal("A,B,B1,B2,C,X1,Summary", Steps(form));

            form.InsertPageBefore("B", new WizardPage(form) { Id = "A2", StepTitle = "A2" });
            form.InsertPageAfter(0, new WizardPage(form) { Id = "A1", StepTitle = "A1" });
            // Inserting before B and after index 0 gives A, A1, A2, B at the top level. Removing
            // A1 by id and then index 1, which is A2, leaves A, B, C and the summary page.
            Assert.Equal(new[] { "A", "A1", "A2", "B" }, Enumerable.Range(0, 4).Select(i => form.GetPage(i).Id));
            form.RemovePage("A1");
            form.RemovePage(1);
            Assert.Equal(4, form.PageCount);
            // GetPage finds a nested page even on the branch that is not chosen.
            Assert.Equal("Y2", form.GetPage("Y2").Id);
            Assert.Equal("A,B,B1,B2,C,X1,Summary", Steps(form));

            // A page inserted with its sub-pages, nested ones too, gets their steps in order.
            WizardPage Page(string id, params WizardPage[] subPages)
            {
                WizardPage page = new WizardPage(form) { Id = id, StepTitle = id };
                foreach (WizardPage subPage in subPages)
                {
                    page.AddSubPage(subPage);
                }
                return page;
            }
            form.InsertPageBefore("C", Page("Q", Page("Q1"), Page("Q2")));
            form.InsertPageAfter("SummaryPage", Page("P", Page("P1", Page("P1a", Page("P1a1")), Page("P1b")), Page("P2")));
            Assert.Equal("A,B,B1,B2,Q,Q1,Q2,C,X1,Summary,P,P1,P1a,P1a1,P1b,P2", Steps(form));
            // A page built without a form must still accept a logo without throwing.
            new WizardPage().Logo = new System.Drawing.Bitmap(1, 1);

            bool shown = false;
            // Start is modal, so the Shown handler cancels to let it return.
            form.Shown += (s, e) => { shown = true; form.OnCancel(); };
            form.Start();
            Assert.True(shown);

            WizardForm modeless = Build(out c);
            modeless.StartModeless(null);
            Assert.True(modeless.Visible);
            Assert.True(modeless.Width >= modeless.WizardFormMinSize.Width);
            Assert.Equal("A", modeless.ActivePage.Id);
            modeless.Close();
        }

        [Fact]
        public void NavigatesWithButtonsStepsAndTitle()
        {
            WizardPage c;
            WizardForm form = Build(out c);
            c.OnBranchChange("BR2");
            form.StartModeless(null);
            string walk = "";
            for (int i = 0; i < 8; i++)
            {
                // Each entry records the page and which of Next, Finish and Previous are enabled.
                // Next on the last page leaves it in place, so eight calls end on SummaryPage,
                // page 8 of 8.
                walk += form.ActivePage.Id + "(" + (Find(form, "_btnNext").Enabled ? "N" : "") + (Find(form, "_btnFinish").Enabled ? "F" : "") + (Find(form, "_btnPrevious").Enabled ? "P" : "") + ") ";
                form.OnNext();
            }
            Assert.Equal("A(N) B(NP) B1(NP) B2(NP) C(NP) Y1(NP) Y2(FP) SummaryPage(FP) ", walk);
            Assert.Equal("Demo - Page 8 of 8", form.Text);
            form.OnPrevious();
            form.OnPrevious();
            form.OnPrevious();
            // Three steps back from SummaryPage pass Y2 and Y1 and reach C.
            Assert.Equal("C", form.ActivePage.Id);
            Assert.Equal("Pick one", ((Label)Find(form, "_headlineLabel")).Text);

            // A click on an orientation panel step jumps to its page.
            Control step = Find(form, "_navPanel").Controls.Cast<Control>().First(s => s.Text == "B1");
            // OnClick is protected, so reflection invokes it to act as a user click.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(step, new object[] { EventArgs.Empty });
            Assert.Equal("B1", form.ActivePage.Id);
            Assert.Equal("Demo - Page 3 of 8", form.Text);

            // With a confirmation, answering No keeps the wizard open.
            form.DisplayConfirmation = true;
            // Answer is set up before OnCancel because the confirmation box blocks until it is
            // answered.
            Answer(form, DialogResult.No);
            form.OnCancel();
            Assert.True(form.Visible);
            form.DisplayConfirmation = false;
            form.OnCancel();
            Assert.False(form.Visible);
        }

        [Fact]
        public void SelectedOnlyStepsOpenAsTheUserMovesOn()
        {
            WizardForm form = new WizardForm { OrientationPanelStepMode = OrientationPanelStepMode.SelectedOnly };
            foreach (string id in new[] { "A", "B", "C" })
            {
                form.AddPage(new WizardPage(form) { Id = id, StepTitle = id });
            }
            form.StartModeless(null);
            // In SelectedOnly mode, steps are enabled only up to the page after the current one,
            // so moving to B enables C.
            Assert.Equal("A,B,C-", Steps(form));
            form.OnNext();
            Assert.Equal("A,B,C", Steps(form));
            form.Close();
        }

        [Fact]
        public void FinishShowsSummaryRunsProgressAndConfirms()
        {
            WizardPage c;
            WizardForm form = Build(out c);
            c.OnBranchChange("BR1");
            form.AddPage(new WorkPage(form, null));
            form.AddPage(new ConfirmationPage(form));

            // A finite progress page starts at its StartStep and moves its bar with the count.
            FiniteProgressPage finite = new FiniteProgressPage(form) { StartStep = 10 };
            // Built outside the wizard flow: OnActivated starts it at StartStep 10, and after two
            // NextStep calls both CurrentStep and the bar reach 20.
            finite.OnActivated();
            finite.NextStep();
            finite.NextStep();
            Assert.Equal(20, finite.CurrentStep);
            Assert.Equal(20, ((ProgressBar)Find(finite, "_progressBar")).Value);

            form.StartModeless(null);
            form.GotoPage("X1");
            // Finish from X1 first shows the summary. It lists only actions of pages on the chosen
            // branch, and text such as braces and backslashes is kept as written.
            form.OnFinish();
            Assert.Equal("SummaryPage", form.ActivePage.Id);
            string summary = Find(form, "_rtActionBox").Text;
            Assert.Contains("Do A", summary);
            Assert.Contains(@"Do X in C:\{x}", summary);
            Assert.DoesNotContain("Do Y", summary);

            // The second Finish runs the actions. WorkPage completes on its own, and Pump waits
            // until the confirmation page is active.
            form.OnFinish();
            Pump(() => form.ActivePage is ConfirmationPage);
            string details = Find(form, "_detailTextBox").Text;
            Assert.Contains("Warning 1: disk nearly full", details);
            Assert.Contains("Problem 1: a.txt is locked", details);
            Assert.Contains("Corrective action 1: close the editor", details);
            Assert.Equal("Close", Find(form, "_btnCancel").Text);
            Assert.False(Find(form, "_btnFinish").Enabled);
            // Once the confirmation page is active, Cancel reads Close and closes the wizard
            // without asking, even with DisplayConfirmation on.
            form.DisplayConfirmation = true;
            form.OnCancel();
            Assert.False(form.Visible);
        }

        [Fact]
        public void KeepsUserDataHelpAndInfoPanel()
        {
            WizardForm form = new WizardForm();
            WizardPage page = new WizardPage(form) { Id = "A" };
            form.AddPage(page);
            Assert.Null(form.GetUserData("missing"));
            form.SetUserData("name", "one");
            // A second SetUserData under the same key replaces the value.
            form.SetUserData("name", "two");
            Assert.Equal("two", form.GetUserData("name"));
            Assert.True(form.DoesUserDataExist("name"));
            Assert.Throws<ArgumentException>(() => form.GetUserData("missing"));

            // Setting HelpKeyword turns on the form's help button.
            form.HelpKeyword = "wizard.start";
            Assert.True(form.HelpButton);
            TextBox box = new TextBox();
            form.SetControlHelpPopupText(box, "Type a name");
            // The popup text goes into the form's private HelpProvider, which reflection reaches
            // for the check.
            HelpProvider provider = (HelpProvider)typeof(WizardForm).GetField("_helpProvider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            Assert.Equal("Type a name", provider.GetHelpString(box));
            Assert.True(provider.GetShowHelp(box));

            // These are set before the form starts; once it is shown, the page's private info
            // panel is visible and keeps the text.
            page.ShowInfoPanel = true;
            page.InfoRTBoxText = "Note";
            form.StartModeless(null);
            Assert.True(page.InfoPanelVisible());
            Assert.Equal("Note", page.InfoRTBoxText);
            form.Close();
        }

        [Fact]
        public void FinishNeedsEveryPageVisitedOrSkippableAndValidData()
        {
            WizardForm form = new WizardForm();
            InvalidPage a = new InvalidPage(form) { Id = "A" };
            WizardPage b = new WizardPage(form) { Id = "B" };
            form.AddPage(a);
            form.AddPage(b);
            form.StartModeless(null);
            // Next follows the active page's IsDataValid, which is re-read when
            // OnValidationStateChanged is called.
            Assert.False(Find(form, "_btnNext").Enabled);
            a.Valid = true;
            form.OnValidationStateChanged(a);
            Assert.True(Find(form, "_btnNext").Enabled);
            Assert.False(Find(form, "_btnFinish").Enabled);
            // Finish stays off while B is neither visited nor Skippable.
            b.Skippable = true;
            form.OnValidationStateChanged(a);
            Assert.True(Find(form, "_btnFinish").Enabled);
            form.OnFinish();
            Assert.False(form.Visible);
        }

        [Fact]
        public void RefusesDuplicateMisplacedAndMissingPages()
        {
            WizardForm form = new WizardForm();
            // Each misuse throws with a message naming the problem. The failed calls leave the
            // page list unchanged, so one page remains.
            Assert.Contains("no page", Assert.ThrowsAny<Exception>(() => form.Start()).Message);
            WizardPage a = new WizardPage(form) { Id = "A" };
            form.AddPage(a);
            Assert.Contains("same Id", Assert.ThrowsAny<Exception>(() => form.AddPage(new WizardPage(form) { Id = "A" })).Message);
            Assert.Contains("ZZ does not exist", Assert.ThrowsAny<Exception>(() => form.GetPage("ZZ")).Message);
            Assert.Contains("ZZ because it is not", Assert.ThrowsAny<Exception>(() => form.RemovePage("ZZ")).Message);
            Assert.Contains("ZZ does not exist", Assert.ThrowsAny<Exception>(() => form.InsertPageBefore("ZZ", new WizardPage(form) { Id = "N" })).Message);
            Assert.Equal(1, form.PageCount);
            // A branch page may not be a top-level page, and OnBranchChange needs a page that has
            // branches.
            Assert.ThrowsAny<Exception>(() => form.AddPage(new BranchPage(form, null)));
            Assert.ThrowsAny<Exception>(() => a.OnBranchChange("BR"));

            a.AddSubPage(new BranchPage(form, a) { Id = "BR" });
            // Once a page holds a branch, a plain sub-page is refused beside it, and a branch with
            // no sub-pages cannot be chosen.
            Assert.ThrowsAny<Exception>(() => a.AddSubPage(new WizardPage(form, a) { Id = "plain" }));
            Assert.Contains("BR has no subpages", Assert.ThrowsAny<Exception>(() => a.OnBranchChange("BR")).Message);

            WizardPage b = new WizardPage(form) { Id = "B" };
            form.AddPage(b);
            b.AddSubPage(new WizardPage(form, b) { Id = "B1" });
            Assert.Contains("same Id", Assert.ThrowsAny<Exception>(() => b.InsertSubPageAfter("B1", new WizardPage(form, b) { Id = "B1" })).Message);
            Assert.ThrowsAny<Exception>(() => b.InsertSubPageBefore("ZZ", new WizardPage(form, b) { Id = "B0" }));

            // ConfirmationPage must stay last and takes no sub-pages.
            form.AddPage(new ConfirmationPage(form));
            Assert.ThrowsAny<Exception>(() => form.AddPage(new WizardPage(form) { Id = "After" }));
            Assert.ThrowsAny<Exception>(() => form.GetPage("ConfirmationPage").AddSubPage(new WizardPage(form) { Id = "Sub" }));
            // An empty action name counts as missing.
            Assert.Throws<ArgumentNullException>(() => new WizardAction("", "t", null, false, WizardActionStatus.NotStarted));
        }
    }

    /// <summary>
    /// Validity is a plain field so a test can flip it and then call OnValidationStateChanged.
    /// </summary>
    class InvalidPage : WizardPage
    {
        public InvalidPage(WizardForm form) : base(form) { }
        public bool Valid;
        public override bool IsDataValid => Valid;
    }

    static class PageExtensions
    {
        /// <summary>
        /// Reads the private infoPanel field by reflection and returns its Visible flag.
        /// </summary>
        public static bool InfoPanelVisible(this WizardPage page) => ((Control)typeof(WizardPage).GetField("infoPanel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page)).Visible;
    }
}
