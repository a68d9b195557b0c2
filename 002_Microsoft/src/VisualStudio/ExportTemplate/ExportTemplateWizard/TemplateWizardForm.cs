using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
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

		private static readonly XNamespace vstemplate = "http://schemas.microsoft.com/developer/vstemplate/2005";

		/// <summary>
		/// Exports the template, and closes the wizard only when that succeeded.
		/// </summary>
		public override void OnFinish()
		{
			try
			{
				ExportTemplate();
			}
			catch (Exception ex)
			{
				ResourceManager strings = new ResourceManager("Strings", Assembly.GetExecutingAssembly());
				MessageBox.Show(String.Format(strings.GetString("exportFailed"), ex.Message), strings.GetString("appTitle"), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			base.OnFinish();
		}

		/// <summary>
		/// Writes what the pages collected as a template zip, imports it and shows its folder when asked.
		/// </summary>
		private void ExportTemplate()
		{
			DTE dte = (DTE)GetUserData("DTE");
			Project project = (Project)GetUserData("Project");
			bool projectTemplate = (bool)GetUserData("ProjectTemplate");
			string name = (string)GetUserData("TemplateName");
			string zipPath = (string)GetUserData("OutputLocation");
			string rootNamespace = project.Object is VSWebSite ? null : project.Properties.Item("RootNamespace").Value as string;
			IVsSccEnlistmentPathTranslation translation = GetSccEnlistmentPathTranslation(dte);
			Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
			XElement content = new XElement(vstemplate + "TemplateContent");
			string defaultName = name;

			if (projectTemplate)
			{
				// The project's namespace and name become the name the user gives the new project.
				List<KeyValuePair<string, string>> replacements = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>(rootNamespace, "$safeprojectname$"),
					new KeyValuePair<string, string>(GetSimpleProjectName(project), "$safeprojectname$")
				};
				string projectFile = Path.GetFileName(project.FullName);
				XElement projectElement = new XElement(vstemplate + "Project", new XAttribute("TargetFileName", projectFile), new XAttribute("File", projectFile), new XAttribute("ReplaceParameters", "true"));
				files[projectFile] = ReadReplaced(project.FullName, replacements);
				AddProjectItems(project.ProjectItems, projectElement, "", files, replacements, translation);
				content.Add(projectElement);
			}
			else
			{
				foreach (ProjectItem item in CheckedItems(((TreeView)GetUserData("ProjectItemsTree")).Nodes))
				{
					// The item's class and namespace become the new item's own.
					string baseName = Path.GetFileNameWithoutExtension(item.Name);
					List<KeyValuePair<string, string>> replacements = new List<KeyValuePair<string, string>>
					{
						new KeyValuePair<string, string>(rootNamespace, "$rootnamespace$"),
						new KeyValuePair<string, string>(baseName, "$safeitemname$")
					};
					AddItemFiles(item, baseName, content, files, replacements);
					defaultName = item.Name;
				}
				if (files.Count == 0)
				{
					throw new InvalidOperationException(new ResourceManager("Strings", Assembly.GetExecutingAssembly()).GetString("noItemChecked"));
				}
				if (DoesUserDataExist("ProjectItemReferences"))
				{
					XElement references = new XElement(vstemplate + "References");
					foreach (ListViewItem reference in ((ListView)GetUserData("ProjectItemReferences")).CheckedItems)
					{
						references.Add(new XElement(vstemplate + "Reference", new XElement(vstemplate + "Assembly", reference.Text)));
					}
					content.AddFirst(references);
				}
			}

			XElement data = new XElement(vstemplate + "TemplateData",
				new XElement(vstemplate + "Name", name),
				new XElement(vstemplate + "Description", DoesUserDataExist("TemplateDescription") ? GetUserData("TemplateDescription") : ""),
				new XElement(vstemplate + "ProjectType", project.Kind.Equals("{F184B08F-C81C-45F6-A57F-5ABD9991F28F}", StringComparison.OrdinalIgnoreCase) ? "VisualBasic" : project.Object is VSWebSite ? "Web" : "CSharp"),
				new XElement(vstemplate + "DefaultName", defaultName));
			AddImage(data, "Icon", "IconPath", files);
			AddImage(data, "PreviewImage", "PreviewImagePath", files);

			Directory.CreateDirectory(Path.GetDirectoryName(zipPath));
			using (ZipArchive zip = new ZipArchive(new FileStream(zipPath, FileMode.Create), ZipArchiveMode.Create))
			{
				using (Stream stream = zip.CreateEntry("MyTemplate.vstemplate").Open())
				{
					new XDocument(new XElement(vstemplate + "VSTemplate", new XAttribute("Version", "2.0.0"), new XAttribute("Type", projectTemplate ? "Project" : "Item"), data, content)).Save(stream);
				}
				foreach (KeyValuePair<string, byte[]> file in files)
				{
					using (Stream stream = zip.CreateEntry(file.Key).Open())
					{
						stream.Write(file.Value, 0, file.Value.Length);
					}
				}
			}

			// The check boxes start checked and store a value only when the user changes them.
			if (!DoesUserDataExist("AutoImport") || (bool)GetUserData("AutoImport"))
			{
				string importDir = Directory.CreateDirectory(Path.Combine(GetTemplatesRootDirectory(), "Templates", projectTemplate ? "ProjectTemplates" : "ItemTemplates")).FullName;
				File.Copy(zipPath, Path.Combine(importDir, Path.GetFileName(zipPath)), true);
			}
			if (!DoesUserDataExist("ExplorerOnZip") || (bool)GetUserData("ExplorerOnZip"))
			{
				Process.Start("explorer.exe", "\"" + Path.GetDirectoryName(zipPath) + "\"");
			}
		}

		/// <summary>
		/// Adds the files and folders of a project, as the item page would keep them, to the template.
		/// </summary>
		private static void AddProjectItems(ProjectItems items, XElement parent, string folder, Dictionary<string, byte[]> files, List<KeyValuePair<string, string>> replacements, IVsSccEnlistmentPathTranslation translation)
		{
			foreach (ProjectItem item in items)
			{
				string path = item.get_FileNames(1);
				if (IsFileALink(translation, null, item) || IsInRestrictedList(path))
				{
					continue;
				}
				if (File.Exists(path))
				{
					files[folder + item.Name] = ReadReplaced(path, replacements);
					parent.Add(new XElement(vstemplate + "ProjectItem", new XAttribute("ReplaceParameters", "true"), new XAttribute("TargetFileName", item.Name), item.Name));
					// Files nested under this one (a form's designer file) sit in the same folder.
					AddProjectItems(item.ProjectItems, parent, folder, files, replacements, translation);
				}
				else
				{
					XElement folderElement = new XElement(vstemplate + "Folder", new XAttribute("Name", item.Name), new XAttribute("TargetFolderName", item.Name));
					AddProjectItems(item.ProjectItems, folderElement, folder + item.Name + "/", files, replacements, translation);
					parent.Add(folderElement);
				}
			}
		}

		/// <summary>
		/// Adds an item's file, the files nested under it and a web page's related files to the template.
		/// </summary>
		private static void AddItemFiles(ProjectItem item, string baseName, XElement content, Dictionary<string, byte[]> files, List<KeyValuePair<string, string>> replacements)
		{
			files[item.Name] = ReadReplaced(item.get_FileNames(1), replacements);
			string target = item.Name.StartsWith(baseName, StringComparison.OrdinalIgnoreCase) ? "$fileinputname$" + item.Name.Substring(baseName.Length) : item.Name;
			content.Add(new XElement(vstemplate + "ProjectItem", new XAttribute("ReplaceParameters", "true"), new XAttribute("TargetFileName", target), item.Name));
			IEnumerable<ProjectItem> nested = item.ProjectItems.Cast<ProjectItem>();
			if (item.Object is VSWebProjectItem)
			{
				nested = nested.Concat(((VSWebProjectItem)item.Object).RelatedFiles.Cast<ProjectItem>());
			}
			foreach (ProjectItem child in nested)
			{
				AddItemFiles(child, baseName, content, files, replacements);
			}
		}

		private static IEnumerable<ProjectItem> CheckedItems(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				ProjectItem item = node.Tag as ProjectItem;
				if (node.Checked && item != null && File.Exists(item.get_FileNames(1)))
				{
					yield return item;
				}
				foreach (ProjectItem child in CheckedItems(node.Nodes))
				{
					yield return child;
				}
			}
		}

		/// <summary>
		/// Reads a file for the template; in a text file each whole-word name becomes its parameter.
		/// </summary>
		private static byte[] ReadReplaced(string path, List<KeyValuePair<string, string>> replacements)
		{
			byte[] bytes = File.ReadAllBytes(path);
			if (Array.IndexOf(bytes, (byte)0) >= 0)
			{
				return bytes;
			}
			string text = new StreamReader(new MemoryStream(bytes)).ReadToEnd();
			foreach (KeyValuePair<string, string> replacement in replacements.Where(r => !String.IsNullOrEmpty(r.Key)))
			{
				text = Regex.Replace(text, @"\b" + Regex.Escape(replacement.Key) + @"\b", replacement.Value.Replace("$", "$$"));
			}
			return Encoding.UTF8.GetBytes(text);
		}

		private void AddImage(XElement data, string element, string key, Dictionary<string, byte[]> files)
		{
			string path = DoesUserDataExist(key) ? (string)GetUserData(key) : null;
			if (!String.IsNullOrEmpty(path))
			{
				files[Path.GetFileName(path)] = File.ReadAllBytes(path);
				data.Add(new XElement(vstemplate + element, Path.GetFileName(path)));
			}
		}

		/// <summary>
		/// Gets the user's IDE folder, or the user's documents folder when the IDE gives none.
		/// </summary>
		private static string GetTemplatesRootDirectory()
		{
			string rootDir = ExportTemplatePackage.GetVisualStudioDirectory();
			return String.IsNullOrEmpty(rootDir) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : rootDir;
		}

		/// <summary>
		/// Gets the folder that exported templates are written to, creating it when missing.
		/// </summary>
		public static string GetExportedTemplatesDirectory()
		{
			return Directory.CreateDirectory(Path.Combine(GetTemplatesRootDirectory(), "My Exported Templates")).FullName;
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
