// Stand-in for the IDE's project systems: the solution, and projects read from MSBuild project
// files with explicit items (.csproj, .vbproj) or from a folder opened as a web site, with their
// items and references as the IDE's automation model shows them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using VSLangProj;
using VSLangProj80;
using VsWebSite;

namespace IdeStandIn
{
    /// <summary>A list that is also one of the automation model's collections.</summary>
    public class StandInList<T> : List<T>, Projects, ProjectItems, References, AssemblyReferences
    {
    }

    public class StandInSolution : Solution, IVsSolution
    {
        readonly StandInList<Project> projects = new StandInList<Project>();

        public StandInSolution(StandInDte dte, IEnumerable<string> projectPaths)
        {
            foreach (string path in projectPaths)
            {
                projects.Add(new StandInProject(dte, path));
            }
        }

        public Projects Projects => projects;

        public int SaveSolutionElement(uint grfSaveOpts, IVsHierarchy pHier, uint docCookie)
        {
            // Everything here is read from disk and nothing is edited, so nothing is unsaved.
            return VSConstants.S_OK;
        }

        public int GetProjectOfUniqueName(string pszUniqueName, out IVsHierarchy ppHierarchy)
        {
            ppHierarchy = projects.Cast<StandInProject>().FirstOrDefault(p => p.UniqueName == pszUniqueName);
            return ppHierarchy == null ? VSConstants.E_FAIL : VSConstants.S_OK;
        }
    }

    public class StandInProject : Project, IVsHierarchy, IVsProject, Properties
    {
        public const string CSharpKind = "{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}";
        public const string VisualBasicKind = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";
        public const string WebSiteKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";

        readonly StandInList<ProjectItem> items = new StandInList<ProjectItem>();
        readonly List<StandInItem> files = new List<StandInItem>();
        readonly Dictionary<string, string> properties = new Dictionary<string, string>();

        public StandInProject(StandInDte dte, string path)
        {
            FullName = Path.GetFullPath(path);
            // Here UniqueName is the full path, taken before a web site's FullName gets its
            // trailing separator, so the two differ for a folder given without one; in the IDE,
            // UniqueName is relative to the solution folder.
            UniqueName = FullName;
            if (Directory.Exists(FullName))
            {
                // A web site is known by its folder, and its Bin folder holds its references.
                FullName = FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                Name = FullName;
                Kind = WebSiteKind;
                AddFolderFiles(FullName, items);
                string bin = Path.Combine(FullName, "Bin");
                StandInList<AssemblyReference> binReferences = new StandInList<AssemblyReference>();
                if (Directory.Exists(bin))
                {
                    // References come only from the DLLs in Bin, unlike the IDE's web-site
                    // reference list, which also holds the assemblies named in web.config.
                    binReferences.AddRange(Directory.GetFiles(bin, "*.dll").Select(f => new StandInAssemblyReference(f)));
                }
                Object = new StandInWebSite(binReferences);
                return;
            }
            Name = Path.GetFileNameWithoutExtension(FullName);
            Kind = Path.GetExtension(FullName).Equals(".vbproj", StringComparison.OrdinalIgnoreCase) ? VisualBasicKind : CSharpKind;
            XDocument document = XDocument.Load(FullName);
            string folder = Path.GetDirectoryName(FullName);
            // Every child of every PropertyGroup is read with its Condition ignored, and a later
            // element of the same name replaces an earlier one, whereas the IDE evaluates the file
            // with MSBuild, so configuration-specific values can differ.
            foreach (XElement property in document.Root.Elements().Where(e => e.Name.LocalName == "PropertyGroup").Elements())
            {
                properties[property.Name.LocalName] = property.Value;
            }
            if (!properties.ContainsKey("RootNamespace"))
            {
                properties["RootNamespace"] = Name;
            }
            List<XElement> elements = document.Root.Elements().Where(e => e.Name.LocalName == "ItemGroup").Elements().ToList();
            // Include is taken literally and only these item types become items, so wildcards are
            // not expanded and types such as Page are not shown, unlike in the IDE.
            string[] fileItemTypes = { "Compile", "Content", "None", "EmbeddedResource", "Folder" };
            List<KeyValuePair<StandInItem, string>> dependents = new List<KeyValuePair<StandInItem, string>>();
            foreach (XElement element in elements.Where(e => fileItemTypes.Contains(e.Name.LocalName)))
            {
                string include = Normalize(element.Attribute("Include").Value);
                string shownAt = Normalize(Metadata(element, "Link") ?? include).TrimEnd(Path.DirectorySeparatorChar);
                string[] parts = shownAt.Split(Path.DirectorySeparatorChar);
                ProjectItems parent = items;
                string itemFolder = folder;
                for (int i = 0; i < parts.Length - 1; i++)
                {
                    itemFolder = Path.Combine(itemFolder, parts[i]);
                    parent = FolderItem(parent, parts[i], itemFolder).ProjectItems;
                }
                string fullPath = Path.GetFullPath(Path.Combine(folder, include));
                if (element.Name.LocalName == "Folder")
                {
                    FolderItem(parent, parts[parts.Length - 1], fullPath);
                    continue;
                }
                StandInItem item = new StandInItem(this, parts[parts.Length - 1], StandInItem.PhysicalFileKind, fullPath);
                files.Add(item);
                ((StandInList<ProjectItem>)parent).Add(item);
                string dependentUpon = Metadata(element, "DependentUpon");
                if (dependentUpon != null)
                {
                    dependents.Add(new KeyValuePair<StandInItem, string>(item, Path.Combine(Path.GetDirectoryName(fullPath), Normalize(dependentUpon))));
                }
            }
            // A file that depends on another is shown nested under it.
            foreach (KeyValuePair<StandInItem, string> dependent in dependents)
            {
                StandInItem owner = files.FirstOrDefault(f => f.Path == dependent.Value);
                if (owner != null)
                {
                    ((StandInList<ProjectItem>)Containing(items, dependent.Key)).Remove(dependent.Key);
                    owner.Children.Add(dependent.Key);
                }
            }
            StandInList<Reference> references = new StandInList<Reference>();
            foreach (XElement element in elements.Where(e => e.Name.LocalName == "Reference"))
            {
                references.Add(new StandInReference(dte, element.Attribute("Include").Value, Metadata(element, "HintPath") == null ? null : Path.Combine(folder, Normalize(Metadata(element, "HintPath"))), Metadata(element, "SpecificVersion")));
            }
            Object = new StandInVSProject(references);
        }

        public string Name { get; }
        public string UniqueName { get; }
        public string FullName { get; }
        public string Kind { get; }
        public Properties Properties => this;
        public ProjectItems ProjectItems => items;
        public object Object { get; }

        public Property Item(object index)
        {
            string value;
            if (!properties.TryGetValue((string)index, out value))
            {
                throw new ArgumentException("The project has no property " + index + ".");
            }
            return new StandInProperty(value);
        }

        public int GetProperty(uint itemid, int propid, out object pvar)
        {
            // A project file excludes none of its items from export (property -2091); the
            // stand-in keeps no other property.
            pvar = false;
            return propid == -2091 && itemid >= 1 && itemid <= files.Count ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
        }

        public int IsDocumentInProject(string pszMkDocument, out int pfFound, VSDOCUMENTPRIORITY[] pdwPriority, out uint pitemid)
        {
            // Item ids are positions in the file list plus one, so a document the project lacks
            // gets id 0 and pfFound 0, whereas IDE hierarchies hand out ids of their own.
            int index = files.FindIndex(f => f.Path == pszMkDocument);
            pfFound = index < 0 ? 0 : 1;
            pitemid = (uint)(index + 1);
            if (pdwPriority != null && pdwPriority.Length > 0)
            {
                pdwPriority[0] = index < 0 ? VSDOCUMENTPRIORITY.DP_Unsupported : VSDOCUMENTPRIORITY.DP_Standard;
            }
            return VSConstants.S_OK;
        }

        static string Normalize(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        static string Metadata(XElement element, string name)
        {
            XElement child = element.Elements().FirstOrDefault(e => e.Name.LocalName == name);
            return child == null ? (string)element.Attribute(name) : child.Value;
        }

        StandInItem FolderItem(ProjectItems parent, string name, string path)
        {
            StandInItem folder = parent.Cast<StandInItem>().FirstOrDefault(i => i.Kind == StandInItem.PhysicalFolderKind && i.Name == name);
            if (folder == null)
            {
                folder = new StandInItem(this, name, StandInItem.PhysicalFolderKind, path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                ((StandInList<ProjectItem>)parent).Add(folder);
            }
            return folder;
        }

        static ProjectItems Containing(ProjectItems parent, StandInItem item)
        {
            if (parent.Cast<object>().Contains(item))
            {
                return parent;
            }
            return parent.Cast<StandInItem>().Select(i => Containing(i.ProjectItems, item)).FirstOrDefault(p => p != null);
        }

        void AddFolderFiles(string folder, StandInList<ProjectItem> into)
        {
            foreach (string directory in Directory.GetDirectories(folder).OrderBy(d => d))
            {
                AddFolderFiles(directory, FolderItem(into, Path.GetFileName(directory), directory).Children);
            }
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
            {
                StandInItem item = new StandInItem(this, Path.GetFileName(file), StandInItem.PhysicalFileKind, file);
                item.Object = new StandInWebItem();
                files.Add(item);
                into.Add(item);
            }
            // A page's code-behind file (Default.aspx.cs beside Default.aspx) is related to the page.
            foreach (StandInItem page in into.Cast<StandInItem>().Where(i => i.Object != null))
            {
                ((StandInWebItem)page.Object).Related.AddRange(into.Cast<StandInItem>().Where(i => i.Path.StartsWith(page.Path + ".", StringComparison.OrdinalIgnoreCase)));
            }
        }
    }

    public class StandInItem : ProjectItem
    {
        public const string PhysicalFileKind = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
        public const string PhysicalFolderKind = "{6BB5F8EF-4483-11D3-8BCF-00C04F8EC28C}";

        public StandInItem(Project project, string name, string kind, string path)
        {
            ContainingProject = project;
            Name = name;
            Kind = kind;
            Path = path;
        }

        public string Name { get; }
        public string Kind { get; }
        public string Path { get; }
        public Project ContainingProject { get; }
        public object Object { get; set; }
        public StandInList<ProjectItem> Children { get; } = new StandInList<ProjectItem>();
        public ProjectItems ProjectItems => Children;

        /// <summary>
        /// The index is ignored and the one stored path comes back, whereas in the IDE the index is
        /// one-based and picks among an item's file names.
        /// </summary>
        public string get_FileNames(short index)
        {
            return Path;
        }
    }

    public class StandInProperty : Property
    {
        public StandInProperty(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class StandInVSProject : VSProject
    {
        public StandInVSProject(References references)
        {
            References = references;
        }

        public References References { get; }
    }

    public class StandInReference : Reference3
    {
        public StandInReference(DTE dte, string include, string hintPath, string specificVersion)
        {
            DTE = dte;
            AssemblyName name = new AssemblyName(include);
            Name = name.Name;
            // With no HintPath, the file is looked for only in the running runtime's folder, not
            // through MSBuild's search paths such as the GAC, so some references the IDE resolves
            // have an empty Path here.
            string path = hintPath ?? System.IO.Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), Name + ".dll");
            // As in the IDE, an unresolved reference, whose file is not there, has no path.
            Path = File.Exists(path) ? path : string.Empty;
            if (name.Version == null && Path.Length > 0)
            {
                name = AssemblyName.GetAssemblyName(Path);
            }
            Version = name.Version == null ? string.Empty : name.Version.ToString();
            Culture = name.CultureInfo == null ? string.Empty : name.CultureInfo.Name;
            byte[] token = name.GetPublicKeyToken();
            PublicKeyToken = token == null ? string.Empty : string.Concat(token.Select(b => b.ToString("x2")));
            SpecificVersion = specificVersion == null ? include.Contains("Version=") : bool.Parse(specificVersion);
        }

        public string Name { get; }
        public string Path { get; }
        public string Version { get; }
        public string Culture { get; }
        public string PublicKeyToken { get; }
        public DTE DTE { get; }
        public bool SpecificVersion { get; }
    }

    public class StandInWebSite : VSWebSite
    {
        public StandInWebSite(AssemblyReferences references)
        {
            References = references;
        }

        public AssemblyReferences References { get; }
    }

    public class StandInWebItem : VSWebProjectItem
    {
        public StandInList<ProjectItem> Related { get; } = new StandInList<ProjectItem>();
        public ProjectItems RelatedFiles => Related;
    }

    public class StandInAssemblyReference : AssemblyReference
    {
        public StandInAssemblyReference(string path)
        {
            FullPath = path;
            StrongName = AssemblyName.GetAssemblyName(path).FullName;
        }

        public string StrongName { get; }
        public string FullPath { get; }
    }
}
