// The plain stand-in of Visual Studio (the host program), not a rebuild of it: the solution and its
// web-site projects. The solution is a plain .sln text file; a web-site project is a folder on disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using EnvDTE;
using EnvDTE80;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    /// <summary>DTE.Solution, which is also its own Projects collection.</summary>
    public class SolutionFile : Solution2, Solution, Projects
    {
        const string WebSiteKind = "{E24C65DC-7377-472B-9ABA-BC803B73C61A}";
        readonly VisualStudioHost host;
        public readonly List<WebSite> Sites = new List<WebSite>();

        internal SolutionFile(VisualStudioHost host) => this.host = host;

        /// <summary>The .sln path exactly as given to SaveAs or Open; "" when none is open or saved.</summary>
        public string FullName { get; private set; } = "";
        public string FileName => FullName;
        public int Count => Sites.Count;
        public Projects Projects => this;
        public DTE DTE => host;
        public IEnumerator GetEnumerator() => Sites.ToList().GetEnumerator();

        /// <summary>
        /// The arguments are ignored here: this only closes the open solution and writes nothing
        /// until SaveAs, while Visual Studio's Create sets up a new solution named Name in
        /// Destination.
        /// </summary>
        public void Create(string Destination, string Name) => Close(false);

        public void SaveAs(string FileName)
        {
            FullName = FileName;
            Write();
        }

        public void Open(string FileName)
        {
            Close(false);
            foreach (Match project in Regex.Matches(File.ReadAllText(Disk(FileName)), "^Project\\(\"[^\"]*\"\\) = \"([^\"]*)\", \"([^\"]*)\"", RegexOptions.Multiline))
                Sites.Add(new WebSite(host, project.Groups[2].Value, project.Groups[1].Value));
            FullName = FileName;
            host.ShowSolution();
        }

        /// <summary>Closes the editors and the projects (saving the .sln first when asked).</summary>
        public void Close(bool SaveFirst = false)
        {
            if (SaveFirst) Write();
            foreach (var editor in host.Editors.ToList()) editor.Close(vsSaveChanges.vsSaveChangesNo);
            Sites.Clear();
            FullName = "";
            host.ShowSolution();
        }

        /// <summary>
        /// Only joins the arguments into a relative path; no installed template is looked up,
        /// unlike Visual Studio, which returns the full path of the template it finds.
        /// </summary>
        public string GetProjectTemplate(string TemplateName, string Language) => "ProjectTemplates\\" + Language + "\\" + TemplateName;

        /// <summary>An empty web site: the folder, as a project of this solution. The template is not read.</summary>
        public Project AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive = false)
        {
            Directory.CreateDirectory(Disk(Destination));
            Sites.Add(new WebSite(host, Destination, ProjectName));
            Write();
            // Returns null even though a web site was added; the new WebSite is reached through
            // Sites or by enumerating the solution.
            return null;
        }

        public ProjectItem FindProjectItem(string FileName) => Sites.Select(s => s.Find(FileName)).FirstOrDefault(i => i != null);

        void Write()
        {
            if (FullName != "")
                File.WriteAllText(Disk(FullName), "Microsoft Visual Studio Solution File, Format Version 9.00\r\n" + string.Concat(Sites.Select(s =>
                    "Project(\"" + WebSiteKind + "\") = \"" + s.Name + "\", \"" + s.FullName + "\", \"{" + s.Id.ToString().ToUpper() + "}\"\r\nEndProject\r\n")));
            host.ShowSolution();
        }

        // Members the add-in does not call:
        public DTE Parent => throw NI;
        public Properties Properties => throw NI;
        public bool IsDirty { get => throw NI; set => throw NI; }
        public bool Saved { get => throw NI; set => throw NI; }
        public Globals Globals => throw NI;
        public AddIns AddIns => throw NI;
        public object ExtenderNames => throw NI;
        public string ExtenderCATID => throw NI;
        public bool IsOpen => throw NI;
        public SolutionBuild SolutionBuild => throw NI;
        public Project Item(object index) => throw NI;
        public Project AddFromFile(string FileName, bool Exclusive) => throw NI;
        public void Remove(Project proj) => throw NI;
        public string get_TemplatePath(string projectType) => throw NI;
        public object get_Extender(string extenderName) => throw NI;
        public string ProjectItemsTemplatePath(string ProjectKind) => throw NI;
        public Project AddSolutionFolder(string Name) => throw NI;
        public string GetProjectItemTemplate(string TemplateName, string Language) => throw NI;
        public string Kind => throw NI;
    }

    /// <summary>A web-site project: a folder; its path is echoed exactly as given (with its trailing separator).</summary>
    public class WebSite : Project, VsWebSite.VSWebSite, VsWebSite.AssemblyReferences
    {
        readonly VisualStudioHost host;
        internal readonly Guid Id = Guid.NewGuid();
        /// <summary>The assemblies added as references (VSWebSite.References.AddFromFile).</summary>
        public readonly List<string> ReferencePaths = new List<string>();

        internal WebSite(VisualStudioHost host, string path, string name)
        {
            this.host = host;
            FullName = path;
            Name = name;
        }

        public string FullName { get; }
        public string FileName => FullName;
        public string Name { get; set; }
        public ProjectItems ProjectItems => new Folder(host, this, null, FullName);
        /// <summary>
        /// Only these two properties exist here, while Visual Studio's web-site project has many
        /// more; asking for any other name finds nothing.
        /// </summary>
        public Properties Properties => new ProjectProperties(("FullPath", FullName), ("BrowseURL", "http://localhost/" + Name));
        /// <summary>
        /// Does nothing in this stub: the folder on disk already is the project.
        /// </summary>
        public void Save(string FileName = "") { }
        public object Object => this;
        public VsWebSite.AssemblyReferences References => this;

        public VsWebSite.AssemblyReference AddFromFile(string strPath)
        {
            ReferencePaths.Add(strPath);
            // Records the path and returns null, where Visual Studio returns the new
            // AssemblyReference.
            return null;
        }

        internal bool Contains(string path) => (Full(path) + "/").StartsWith(Full(FullName) + "/");

        internal FileItem Find(string path) => Contains(path) && (File.Exists(Disk(path)) || Directory.Exists(Disk(path))) ? new FileItem(host, this, path) : null;

        // Members the add-in does not call:
        public bool IsDirty { get => throw NI; set => throw NI; }
        public Projects Collection => throw NI;
        public DTE DTE => throw NI;
        public string Kind => throw NI;
        public string UniqueName => throw NI;
        public object get_Extender(string ExtenderName) => throw NI;
        public object ExtenderNames => throw NI;
        public string ExtenderCATID => throw NI;
        public bool Saved { get => throw NI; set => throw NI; }
        public ConfigurationManager ConfigurationManager => throw NI;
        public Globals Globals => throw NI;
        public ProjectItem ParentProjectItem => throw NI;
        public CodeModel CodeModel => throw NI;
        public void SaveAs(string NewFileName) => throw NI;
        public void Delete() => throw NI;
    }

    public class ProjectProperties : Properties
    {
        readonly List<ProjectProperty> properties;

        internal ProjectProperties(params (string name, object value)[] properties) => this.properties = properties.Select(p => new ProjectProperty(p.name, p.value)).ToList();

        public IEnumerator GetEnumerator() => properties.GetEnumerator();

        // Members the add-in does not call:
        public object Application => throw NI;
        public object Parent => throw NI;
        public int Count => throw NI;
        public DTE DTE => throw NI;
        public Property Item(object index) => throw NI;
    }

    public class ProjectProperty : Property
    {
        internal ProjectProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; set; }

        // Members the add-in does not call:
        public object get_IndexedValue(object Index1, object Index2, object Index3, object Index4) => throw NI;
        public void set_IndexedValue(object Index1, object Index2, object Index3, object Index4, object value) => throw NI;
        public short NumIndices => throw NI;
        public object Application => throw NI;
        public Properties Parent => throw NI;
        public Properties Collection => throw NI;
        public object Object { get => throw NI; set => throw NI; }
        public DTE DTE => throw NI;
        public void let_Value(object lppvReturn) => throw NI;
    }
}
