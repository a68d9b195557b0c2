using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.WizardFramework;
using VsWebSite;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	/// <summary>
	///  The Export Template wizard's form, with the file and project helpers its pages share.
	/// </summary>
	[ComVisible(false)]
	public class TemplateWizardForm : WizardForm
	{
		/// <summary>
		/// Per-user, source-control and build-output files, which a template never holds.
		/// </summary>
		private static readonly string[] restrictedExtensions = { ".user", ".suo", ".scc", ".vspscc", ".vssscc", ".vsscc", ".pdb" };

		/// <summary>
		/// Gets the folder that exported templates are written to, creating it when missing.
		/// </summary>
		public static string GetExportedTemplatesDirectory()
		{
			string rootDir = ExportTemplatePackage.GetVisualStudioDirectory();
			if (String.IsNullOrEmpty(rootDir))
			{
				rootDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}
			return Directory.CreateDirectory(Path.Combine(rootDir, "My Exported Templates")).FullName;
		}

		/// <summary>
		/// Gets the project's own name, without path or extension; a web site is named by its
		/// folder or address.
		/// </summary>
		public static string GetSimpleProjectName(Project project)
		{
			string name = project.Name.TrimEnd('\\', '/');
			name = name.Substring(name.LastIndexOfAny(new char[] { '\\', '/', ':' }) + 1);
			return project.Object is VSWebSite ? name : Path.GetFileNameWithoutExtension(name);
		}

		/// <summary>
		/// Checks whether a name is one that a file can't have on the IDE's platform: reserved
		/// characters, a trailing dot or space, or a device name.
		/// </summary>
		public static bool IsIllegalFileName(string name)
		{
			if (name.IndexOfAny("<>:\"/\\|?*".ToCharArray()) >= 0 || name.Any(c => c < ' ') || name.EndsWith(".") || name.EndsWith(" "))
			{
				return true;
			}
			return Regex.IsMatch(name.Split('.')[0].Trim(), "^(CON|PRN|AUX|NUL|COM[1-9]|LPT[1-9])$", RegexOptions.IgnoreCase);
		}

		/// <summary>
		/// Checks whether a file is one that a template never holds.
		/// </summary>
		public static bool IsInRestrictedList(string path)
		{
			string[] folders = path.Split('\\', '/');
			return restrictedExtensions.Any(e => path.EndsWith(e, StringComparison.OrdinalIgnoreCase))
				|| folders.Take(folders.Length - 1).Any(f => f.Equals("bin", StringComparison.OrdinalIgnoreCase) || f.Equals("obj", StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Gets the source-control service's path translation, or null when the IDE has none.
		/// </summary>
		public static IVsSccEnlistmentPathTranslation GetSccEnlistmentPathTranslation(DTE dte)
		{
			IServiceProvider sp = dte as IServiceProvider;
			Guid guid = typeof(IVsSccEnlistmentPathTranslation).GUID;
			IntPtr pUnk;
			if (sp == null || sp.QueryService(ref guid, ref guid, out pUnk) != VSConstants.S_OK)
			{
				return null;
			}
			object translation = Marshal.GetObjectForIUnknown(pUnk);
			Marshal.Release(pUnk);
			return translation as IVsSccEnlistmentPathTranslation;
		}

		/// <summary>
		/// Checks whether the item's file lies outside the project's folder.
		/// </summary>
		public static bool IsFileALink(IVsSccEnlistmentPathTranslation translation, IVsProject vsProject, ProjectItem item)
		{
			string file = Translate(translation, item.get_FileNames(1));
			string folder = Translate(translation, Path.GetDirectoryName(item.ContainingProject.FullName) + Path.DirectorySeparatorChar);
			return !file.StartsWith(folder, StringComparison.OrdinalIgnoreCase);
		}

		private static string Translate(IVsSccEnlistmentPathTranslation translation, string path)
		{
			string enlistmentPath, enlistmentPathUNC;
			if (translation != null && translation.TranslateProjectPathToEnlistmentPath(path, out enlistmentPath, out enlistmentPathUNC) == VSConstants.S_OK)
			{
				return enlistmentPath;
			}
			return path;
		}
	}
}
