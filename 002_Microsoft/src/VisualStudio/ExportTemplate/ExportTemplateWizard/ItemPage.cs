using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.WizardFramework;
using VsWebSite;

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard
{
	/// <summary>
	///  This is a wizard page to enable selection of the items to be exported as part of the exported template.
	/// </summary>
	[ComVisible(false)]
	public partial class ItemPage : WizardPage
	{
		/// <summary>
		/// Holds the single checked leaf, so checking another leaf can clear it and the tree acts
		/// like a radio group.
		/// </summary>
		private TreeNode	checkedNode;	//! Node that has been selected
		/// <summary>
		/// Set while BeforeCheck runs, because changing Checked inside the handler raises
		/// BeforeCheck again.
		/// </summary>
		private bool		fInBeforeCheck;	//! To avoid recursion in before check event

		/// <summary>
		/// Constructor
		/// </summary>
		public ItemPage(WizardForm parentForm, WizardPage parentPage)
			: base(parentForm, parentPage)
		{
			InitializeComponent();

		}

		/// <summary>
		/// Called when the wizard page is activated.
		/// </summary>
		public override void OnActivated()
		{
			// Check whether the items have been exported already.
			bool fItemsExported = Wizard.DoesUserDataExist("ProjectItemsTree");
			// Stays 0 when no tree is stored yet, which sends control into the rebuild branch
			// below.
			int cNodes = 0;
			if (fItemsExported)
			{
				// Cross check to see if the list is valid. This can happen if 
				// - User canceled the export and then try the export again
				// - User choose a diff project to export
				cNodes = ((TreeView)Wizard.GetUserData("ProjectItemsTree")).Nodes.Count;
			}

			// A stored but empty tree is rebuilt too, so a cancelled run or a switch to another
			// project does not leave a stale empty list.
			if (!fItemsExported || cNodes == 0)
			{
				// Store a reference to our tree so other wizard pages can store and modify its data
				Wizard.SetUserData("ProjectItemsTree", itemsToExportTreeView);

				// Create a list of all of the files and folders in the project, minus filtered types
				if (Wizard.DoesUserDataExist("Project"))
				{
					// Get the project and hierarchy from the user data
					EnvDTE.Project project = (EnvDTE.Project)Wizard.GetUserData("Project");
					// The DTE is queried as an OLE service provider to reach the solution service,
					// which maps the project to its IVsHierarchy.
					EnvDTE.DTE dte = (EnvDTE.DTE)Wizard.GetUserData("DTE");
                    // These stay null when the lookup fails; UpdateTreeWithItems then skips the
                    // exclude-from-export check.
                    IVsHierarchy hierarchy = null;
                    IVsProject vsProject = null;
                    try
                    {
                        Microsoft.VisualStudio.OLE.Interop.IServiceProvider sp = dte as Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
                        Guid guidSolution = typeof(IVsSolution).GUID;
                        Guid guidSSolution = typeof(SVsSolution).GUID;
                        IntPtr ppSolution = IntPtr.Zero;
                        // QueryService returns an AddRef'd interface pointer, which is released
                        // once the runtime wrapper has been created from it.
                        if (sp.QueryService(ref guidSSolution, ref guidSolution, out ppSolution) == VSConstants.S_OK)
                        {
                            // returns a COM object of type IVsSolution
                            IVsSolution solution = (IVsSolution)Marshal.GetObjectForIUnknown(ppSolution);

                            // The project is looked up by unique name because the EnvDTE project
                            // object does not expose its hierarchy here.
                            if (solution.GetProjectOfUniqueName(project.UniqueName, out hierarchy) == VSConstants.S_OK)
                            {
                                vsProject = (IVsProject)hierarchy;
                            }
                            Marshal.Release(ppSolution);
                        }
                    }
                    catch
                    {
                    }

					// Update the tree with the items
					UpdateTreeWithItems(
                            TemplateWizardForm.GetSccEnlistmentPathTranslation(dte),
                            hierarchy,
                            vsProject,
                            this.itemsToExportTreeView.Nodes, 
                            project.ProjectItems);

					// Expand all
					this.itemsToExportTreeView.ExpandAll();

					// We have no checked node yet.
					checkedNode = null;
				}
			}

			// Enable the Next button only if a node is checked.
			Wizard.EnableButton(ButtonType.Next, checkedNode != null);
		}

		/// <summary>
		/// Checks if the data entered on this page is valid.
		/// </summary>
		public override bool IsDataValid
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Recursivley goes through each project item and adds it and its children to the tree.
		/// </summary>
		private bool UpdateTreeWithItems(IVsSccEnlistmentPathTranslation vsSccEnlistmentPathTranslation, IVsHierarchy vsHierarchy, IVsProject vsProject, TreeNodeCollection nodes, EnvDTE.ProjectItems items)
		{
			// Kind GUIDs compared case-insensitively against ProjectItem.Kind; file and
			// virtual-folder items are leaves, sub-projects and other kinds are recursed into.
			const string physicalFileKind = "{6BB5F8EE-4483-11D3-8BCF-00C04F8EC28C}";
			const string virtualFolderKind = "{6BB5F8F0-4483-11D3-8BCF-00C04F8EC28C}";
			const string subProjectKind = "{EA6618E8-6E24-4528-94BE-6889FE16485C}";
			// Hierarchy property id read for each file; when it is true the file is left out of
			// the tree.
			const int excludeFromExportPropertyId = -2091;

			TreeNode node;

			// The collection is cleared first so that a rebuild never stacks nodes on top of an
			// earlier fill.
			nodes.Clear();

			if (items != null)
			{
				// This first pass collects the files that web items list as related, so the second
				// pass can hide them under the item they belong to.
				System.Collections.ArrayList relatedFiles = new System.Collections.ArrayList();

				// First, create a list of all used related files so we can later skip these
				foreach (EnvDTE.ProjectItem vsItem in items)
				{
					if (vsItem.Object is VsWebSite.VSWebProjectItem)
					{
						VSWebProjectItem webItem = (VSWebProjectItem)(vsItem.Object);
						foreach (EnvDTE.ProjectItem relatedFile in webItem.RelatedFiles)
						{
							relatedFiles.Add(relatedFile);
						}
					}
				}


				foreach (EnvDTE.ProjectItem vsItem in items)
				{

					if (string.Compare(vsItem.Kind, physicalFileKind, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(vsItem.Kind, virtualFolderKind, StringComparison.OrdinalIgnoreCase) == 0)
					{
						if (TemplateWizardForm.IsFileALink(vsSccEnlistmentPathTranslation, vsProject, vsItem))
							continue;

						bool fIsRelatedFile = false;
						if (vsItem.Object is VsWebSite.VSWebProjectItem)
						{
							foreach (EnvDTE.ProjectItem relatedFile in relatedFiles)
							{
								// Reference equality is used here; a related file matches only
								// when it is the same runtime object.
								if (relatedFile == vsItem)
								{
									fIsRelatedFile = true;
									break;
								}
							}
						}

						if (!fIsRelatedFile)
						{
							// Do the actual Add.
							string path = vsItem.get_FileNames(1);
							if (!TemplateWizardForm.IsInRestrictedList(path))
							{
								bool fIsInvalidFile = false;
								if (vsProject != null && vsHierarchy != null)
								{
									try
									{
										uint itemId = 0;
										int found = 0;
										VSDOCUMENTPRIORITY[] pdwPriority = new VSDOCUMENTPRIORITY[1];
										// IsDocumentInProject succeeds with found set to 0 when
										// the path is not in the project; the item id is only
										// valid when found is nonzero.
										if ((vsProject.IsDocumentInProject(path, out found, pdwPriority, out itemId) >= 0) && found != 0)
										{
											object propVal;
											if (vsHierarchy.GetProperty(itemId, excludeFromExportPropertyId, out propVal) >= 0)
											{
												// The cast assumes the property is boolean; any
												// failure in this block is swallowed and the file is
												// kept.
												fIsInvalidFile = (bool)propVal;
											}
										}
									}
									catch
									{
									}
								}
								if (!fIsInvalidFile)
								{
									node = nodes.Add(vsItem.Name);
									node.Tag = vsItem;
								}
							}
						}
					}
					else if (string.Compare(vsItem.Kind, subProjectKind, StringComparison.OrdinalIgnoreCase) != 0)
					{
						if (TemplateWizardForm.IsFileALink(vsSccEnlistmentPathTranslation, vsProject, vsItem))
							continue;

						// Do the actual Add.
						node = nodes.Add(vsItem.Name);
						node.Tag = vsItem;

						// Check the project item's children
						bool fHasChildren = UpdateTreeWithItems(vsSccEnlistmentPathTranslation, vsHierarchy, vsProject, node.Nodes, vsItem.ProjectItems);

						// If no valid children or invalid project item, remove node.
						if (!fHasChildren)
							nodes.Remove(node);
					}
					else
					{
						if (TemplateWizardForm.IsFileALink(vsSccEnlistmentPathTranslation, vsProject, vsItem))
							continue;

						// Do the actual Add.
						node = nodes.Add(vsItem.Name);
						node.Tag = vsItem;

						// Check the project item's children
						bool fHasChildren = UpdateTreeWithItems(vsSccEnlistmentPathTranslation, vsHierarchy, vsProject, node.Nodes, vsItem.ProjectItems);

						// If no valid children or invalid project item, remove node.
						if (!fHasChildren)
							nodes.Remove(node);
					}
				}
			}
            // True only when at least one node was added at this level; callers use it to prune
            // empty containers.
            return (nodes.Count > 0);
        }

		/// <summary>
		/// Called before the user checks a node.
		/// </summary>
		private void itemsToExportTreeView_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Return if we are already in a BeforeCheck event.
			if (fInBeforeCheck)
				return;

			// Set the boolean. This will be false when this is called after beforecheck
			fInBeforeCheck = true;

			// If the node has children, just check it and expand
			if (e.Node.Nodes.Count > 0)
			{
				// Expand and check
				e.Node.Checked = true;
				// A container is checked as well, and clicking it toggles its expansion instead of
				// making it the selection.
				if (e.Node.IsExpanded)
				{
					e.Node.Collapse();
				}
				else
				{
					e.Node.Expand();
				}
			}
			else
			{ 
				// Treat this like a radio button group and uncheck other selected node
				if (checkedNode != null)
				{
					// Unchecking the previous leaf raises BeforeCheck again, and the
					// fInBeforeCheck guard swallows that nested call.
					checkedNode.Checked = false;
				}
			
				// Store off the newly selected node
				checkedNode = e.Node;

				// Enable next, make sure previous is on.
				Wizard.EnableButton(ButtonType.Next, true);
				Wizard.EnableButton(ButtonType.Previous, true);
			}
			// The flag is only reset on this path, so an exception above would leave every later
			// BeforeCheck ignored.
			fInBeforeCheck = false;
		}
	}
}
