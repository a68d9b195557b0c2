using System;
using System.IO;
using EnvDTE;
using Microsoft.WizardFrameworkVS;

namespace WizardExample
{
    /// <summary>
    /// Runs before the wizard: it goes on only for a Windows Forms designer in an IDE.
    /// </summary>
    public class ExampleInitializer
    {
        public ExampleInitializer(WizardInputs wi)
        {
            bool fromIde = wi.FindItem(Generic.wiTaskName, Generic.wiApplication) is _DTE;
            if (!fromIde || (string)wi.FindItem(Generic.wiTaskName, Generic.wiDesignerType) != Generic.wiWinForm)
            {
                Console.WriteLine("The example wizard needs the IDE and ProjectType=WinForm; it stops here.");
                wi.EditItem(Generic.wiTaskName, Generic.wiWizardInitialized, wizardResult.wizardResultCancel);
            }
        }
    }

    /// <summary>
    /// Holds the one task of the example, and tells it when the wizard's inputs change.
    /// </summary>
    public class ExampleEngine : WizardEngine
    {
        public ExampleEngine(WizardInputs wi)
        {
            WriteFileTask task = new WriteFileTask();
            AddTask(task);
            AddOnListChanged(task);
        }

        public override void OnListChanged(WizardInputs wi)
        {
            foreach (WizardTask task in registeredTasks)
            {
                task.OnListChanged(wi);
            }
        }
    }

    /// <summary>
    /// Writes the text that the pages collected into the chosen file, as typed or in capitals.
    /// </summary>
    public class WriteFileTask : WizardTask
    {
        public override void Execute(WizardInputs wi)
        {
            string file = ExampleWizard.OutputFile(wi);
            string text = (string)wi.FindItem(ExampleWizard.Task, "Text");
            if (File.Exists(file))
            {
                Console.WriteLine("Task: left " + file + " as it was; it already exists.");
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            bool capitals = (string)wi.FindItem(ExampleWizard.Task, "Style") == "Capitals";
            File.WriteAllText(file, capitals ? text.ToUpperInvariant() : text);
            Console.WriteLine("Task: wrote " + file + (capitals ? " in capitals" : " as typed"));
        }

        public override void UndoTask(WizardInputs wi)
        {
            File.Delete(ExampleWizard.OutputFile(wi));
        }

        public override void OnListChanged(WizardInputs wi)
        {
            Console.WriteLine("Task: the style is now " + wi.FindItem(ExampleWizard.Task, "Style"));
        }
    }
}
