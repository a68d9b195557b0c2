// Stand-in for the IDE's part in running the package: it builds the stand-in IDE from the
// command line, sites ExportTemplatePackage in it, runs the Export Template command as a click
// on its menu item would, and disposes the package once the wizard has closed.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using IdeStandIn;
using Microsoft.VisualStudio.ExportTemplate;

namespace IdeHost
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string ideDirectory = null;
            List<string> projects = new List<string>();
            foreach (string arg in args)
            {
                if (arg.StartsWith("--ide-dir=", StringComparison.Ordinal))
                {
                    ideDirectory = arg.Substring("--ide-dir=".Length);
                }
                else
                {
                    projects.Add(arg);
                }
            }
            if (projects.Count == 0)
            {
                Console.Error.WriteLine("usage: IdeHost.exe [--ide-dir=FOLDER] PROJECT-FILE-OR-WEB-SITE-FOLDER...");
                return 2;
            }

            StandInDte dte = new StandInDte(ideDirectory, projects.ToArray());
            using (ExportTemplatePackage package = new ExportTemplatePackage())
            {
                package.SetSite(dte);
                IMenuCommandService menus = (IMenuCommandService)dte.GetService(typeof(IMenuCommandService));
                if (!menus.GlobalInvoke(new CommandID(ExportTemplatePackage.GuidExportTemplatePackageCmd, 1033)))
                {
                    Console.Error.WriteLine("The package registered no Export Template command.");
                    return 1;
                }
            }
            return 0;
        }
    }
}
