// Stand-in for the IDE's automation model (EnvDTE, VSLangProj, VSLangProj80, VsWebSite):
// only the types and members that the code of this tree calls, written from those callers.
// The stand-in IDE in StandIn/ implements them over project files and web-site folders.
using System.Collections;
using System.Runtime.InteropServices;

namespace EnvDTE
{
    public enum wizardResult
    {
        wizardResultSuccess = -1,
        wizardResultFailure = 0,
        wizardResultCancel = 1,
        wizardResultBackOut = 2
    }

    [Guid("7c3a5b0e-2f1d-4b6a-9d3e-51c0f8a4e201")]
    public interface IDTWizard
    {
        void Execute(object Application, int hwndOwner, ref object[] ContextParams, ref object[] CustomParams, ref wizardResult retval);
    }

    [Guid("7c3a5b0e-2f1d-4b6a-9d3e-51c0f8a4e202")]
    public interface _DTE
    {
        int LocaleID { get; }
        string RegistryRoot { get; }
        Solution Solution { get; }
    }

    [Guid("7c3a5b0e-2f1d-4b6a-9d3e-51c0f8a4e203")]
    public interface DTE : _DTE
    {
    }

    public interface Solution
    {
        Projects Projects { get; }
    }

    public interface Projects : IEnumerable
    {
        int Count { get; }
    }

    public interface Project
    {
        string Name { get; }
        string UniqueName { get; }
        string FullName { get; }
        string Kind { get; }
        Properties Properties { get; }
        ProjectItems ProjectItems { get; }
        object Object { get; }
    }

    public interface ProjectItems : IEnumerable
    {
        int Count { get; }
    }

    public interface ProjectItem
    {
        string Name { get; }
        string Kind { get; }
        object Object { get; }
        ProjectItems ProjectItems { get; }
        Project ContainingProject { get; }
        string get_FileNames(short index);
    }

    /// <summary>
    /// Only Item is declared here, whereas the EnvDTE Properties collection also has Count and can
    /// be enumerated, so code that loops over a project's properties does not build against this
    /// stub.
    /// </summary>
    public interface Properties
    {
        Property Item(object index);
    }

    public interface Property
    {
        object Value { get; }
    }
}

namespace VSLangProj
{
    public interface VSProject
    {
        References References { get; }
    }

    public interface References : IEnumerable
    {
    }

    public interface Reference
    {
        string Name { get; }
        string Path { get; }
        string Version { get; }
        string Culture { get; }
        string PublicKeyToken { get; }
        EnvDTE.DTE DTE { get; }
    }
}

namespace VSLangProj80
{
    public interface Reference3 : VSLangProj.Reference
    {
        bool SpecificVersion { get; }
    }
}

namespace VsWebSite
{
    public interface VSWebSite
    {
        AssemblyReferences References { get; }
    }

    public interface AssemblyReferences : IEnumerable
    {
    }

    public interface AssemblyReference
    {
        string StrongName { get; }
        string FullPath { get; }
    }

    public interface VSWebProjectItem
    {
        EnvDTE.ProjectItems RelatedFiles { get; }
    }
}
