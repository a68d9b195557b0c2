/*
 * Runs the example wizard once inside a StandInDte that has no projects. Default custom
 * parameters, with Key=Value arguments laid over them, become an array of "Key=Value" strings.
 * That array goes with an empty context array into IDTWizard.Execute. A shown Form acts as the
 * IDE's main window, and its handle is both the hwndOwner argument and the UI shell's dialog
 * owner; the outcome is then written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using IdeStandIn;
using Microsoft.WizardFrameworkVS;

namespace WizardExample
{
    /// <summary>
    /// Starts the example wizard as the IDE starts a wizard: through WizardManager, which loads the
    /// initializer, engine and UI that the custom parameters name, or, with --direct, through the
    /// UI form's own IDTWizard. Other Key=Value arguments replace custom parameters.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>
            {
                { "Initializer", "WizardExample.ExampleInitializer" }, { "InitializerAssemblyName", "WizardExample" },
                { "Engine", "WizardExample.ExampleEngine" }, { "EngineAssemblyName", "WizardExample" },
                { "UI", "WizardExample.ExampleWizard" }, { "UIAssemblyName", "WizardExample" },
                { "ProjectType", "WinForm" }
            };
            foreach (string arg in args.Where(a => a.Contains("=")))
            {
                // The split is at the first '=', so Engine=A=B sets Engine to A=B, and a later
                // argument with the same key replaces an earlier one; --direct has no '=' and so
                // never becomes a parameter.
                parameters[arg.Substring(0, arg.IndexOf('='))] = arg.Substring(arg.IndexOf('=') + 1);
            }
            object[] contextParams = new object[0];
            object[] customParams = parameters.Select(p => (object)(p.Key + "=" + p.Value)).ToArray();
            wizardResult result = wizardResult.wizardResultFailure;

            StandInDte dte = new StandInDte(null);
            using (Form ide = new Form { Text = "Stand-in IDE", Size = new System.Drawing.Size(1000, 740), StartPosition = FormStartPosition.CenterScreen })
            {
                ide.Show();
                dte.UIShell.OwnerWindow = ide.Handle;
                WizardInputs direct = args.Contains("--direct") ? new WizardInputs() : null;
                IDTWizard wizard = direct != null ? (IDTWizard)new ExampleWizard(direct) : new WizardManager();
                wizard.Execute(dte, ide.Handle.ToInt32(), ref contextParams, ref customParams, ref result);
                // In direct mode the printed answer is not result but the value stored in the
                // inputs under wiTaskName and wiResult, shown as Cancel when FindItem gives null.
                Console.WriteLine(direct != null ? "The wizard's UI reported " + (direct.FindItem(Generic.wiTaskName, Generic.wiResult) ?? DialogResult.Cancel) : "Wizard result: " + result);
            }
        }
    }
}
