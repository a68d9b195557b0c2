/*
 * Writes a fresh sample tree for each test under a random folder in the temp directory and keeps
 * its path in Root, which tests read when placing extra files.
 */
using System.IO;

namespace Tests
{
    /// <summary>Writes a small C# project and a web-site folder for the package tests.</summary>
    static class SampleProjects
    {
        /// <summary>
        /// Root is static and reset by every Create, so it points at the tree written last. Tests
        /// run one at a time, so they do not race on it.
        /// </summary>
        public static string Root;

        public static string Create()
        {
            Root = Path.Combine(Path.GetTempPath(), "export-template-tests", Path.GetRandomFileName());
            // The project file gives the export something to trim: a reference with a HintPath,
            // one whose DLL is never written, a designer file dependent on MainForm.cs, a file
            // linked from ../Shared and a source-control file.
            Write("App/App.csproj", @"<Project xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup><RootNamespace>Acme.App</RootNamespace></PropertyGroup>
  <ItemGroup>
    <Reference Include=""System"" />
    <Reference Include=""Widgets, Version=1.2.0.0, Culture=neutral, PublicKeyToken=null""><SpecificVersion>True</SpecificVersion><HintPath>lib\Widgets.dll</HintPath></Reference>
    <Reference Include=""Ghost""><HintPath>lib\Ghost.dll</HintPath></Reference>
  </ItemGroup>
  <ItemGroup>
    <Compile Include=""Program.cs"" />
    <Compile Include=""MainForm.cs"" />
    <Compile Include=""MainForm.Designer.cs""><DependentUpon>MainForm.cs</DependentUpon></Compile>
    <Compile Include=""Helpers\TextTools.cs"" />
    <Compile Include=""..\Shared\Common.cs""><Link>Common.cs</Link></Compile>
    <None Include=""App.csproj.vspscc"" />
  </ItemGroup>
</Project>");
            Write("App/Program.cs", "namespace Acme.App { static class Program { static void Main() { new MainForm(); } } }");
            Write("App/MainForm.cs", "namespace Acme.App { public partial class MainForm { public MainForm() { InitializeComponent(); } } }");
            Write("App/MainForm.Designer.cs", "namespace Acme.App { partial class MainForm { void InitializeComponent() { } } }");
            Write("App/Helpers/TextTools.cs", "namespace Acme.App.Helpers { static class TextTools { } }");
            Write("App/App.csproj.vspscc", "scc");
            Write("Shared/Common.cs", "namespace Acme.Shared { class Common { } }");
            Write("Web/Default.aspx", "<%@ Page CodeFile=\"Default.aspx.cs\" Inherits=\"_Default\" %>");
            Write("Web/Default.aspx.cs", "public partial class _Default { }");
            Directory.CreateDirectory(Path.Combine(Root, "App/lib"));
            Directory.CreateDirectory(Path.Combine(Root, "Web/Bin"));
            // Widgets.dll is a copy of the xunit assembly, so it has a real assembly name to
            // compare against. The Web folder has no project file, only its pages and a Bin
            // folder.
            string widgets = typeof(Xunit.Assert).Assembly.Location;
            File.Copy(widgets, Path.Combine(Root, "App/lib/Widgets.dll"));
            File.Copy(widgets, Path.Combine(Root, "Web/Bin/Widgets.dll"));
            return Root;
        }

        static void Write(string path, string text)
        {
            string full = Path.Combine(Root, path);
            // Parent folders are made first, so nested paths such as App/Helpers/TextTools.cs can
            // be written in any order.
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, text);
        }
    }
}
