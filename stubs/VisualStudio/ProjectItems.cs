// The plain stand-in of Visual Studio (the host program), not a rebuild of it: the items of a web-site
// project, which are the files and folders on disk (a folder's path ends with a separator).
using System.Collections;
using System.IO;
using System.Linq;
using EnvDTE;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    /// <summary>The items of a project or folder (ProjectItems).</summary>
    public class Folder : ProjectItems
    {
        readonly VisualStudioHost host;
        readonly WebSite site;
        readonly FileItem parent;
        readonly string path;

        internal Folder(VisualStudioHost host, WebSite site, FileItem parent, string path)
        {
            this.host = host;
            this.site = site;
            this.parent = parent;
            this.path = path;
        }

        public Project ContainingProject => site;
        public object Parent => (object)parent ?? site;

        public IEnumerator GetEnumerator() => Directory.EnumerateFileSystemEntries(Disk(path)).OrderBy(e => e)
            .Select(e => Item(path + Path.GetFileName(e) + (Directory.Exists(e) ? "/" : ""))).GetEnumerator();

        public ProjectItem AddFolder(string Name, string Kind = Constants.vsProjectItemKindPhysicalFolder)
        {
            Directory.CreateDirectory(Disk(path + Name));
            return Item(path + Name + "/");
        }

        /// <summary>The file is already in the site's folder: the item is that file.</summary>
        public ProjectItem AddFromFile(string FileName) => Item(FileName);
        public ProjectItem AddFromDirectory(string Directory) => Item(Directory.TrimEnd('/', '\\') + "/");

        public ProjectItem AddFromFileCopy(string FilePath)
        {
            var copy = path + Path.GetFileName(Disk(FilePath));
            File.Copy(Disk(FilePath), Disk(copy), true);
            return Item(copy);
        }

        FileItem Item(string itemPath) => new FileItem(host, site, itemPath);

        // Members the add-in does not call:
        public int Count => throw NI;
        public DTE DTE => throw NI;
        public string Kind => throw NI;
        public ProjectItem Item(object index) => throw NI;
        public ProjectItem AddFromTemplate(string FileName, string Name) => throw NI;
    }

    /// <summary>A file or folder of a web site (ProjectItem); its path is kept as given.</summary>
    public class FileItem : ProjectItem
    {
        readonly VisualStudioHost host;
        readonly WebSite site;
        readonly string path;

        internal FileItem(VisualStudioHost host, WebSite site, string path)
        {
            this.host = host;
            this.site = site;
            this.path = path;
        }

        bool IsFolder => path.EndsWith("/") || path.EndsWith("\\");

        public string Name { get => Path.GetFileName(Disk(path).TrimEnd('/')); set => throw NI; }
        public string get_FileNames(short index) => path;
        public ProjectItems ProjectItems => IsFolder ? new Folder(host, site, this, path) : null;
        public Document Document => host.FindEditor(path);
        public bool Saved { get => Document?.Saved ?? true; set => throw NI; }
        public bool get_IsOpen(string ViewKind = Constants.vsViewKindAny) => Document != null;
        public Window Open(string ViewKind = Constants.vsViewKindPrimary) => host.Open(path, this).Pane;

        /// <summary>
        /// Removes the item from the project and from disk (its editor is closed), with the files that
        /// Visual Studio nests under it as its dependents ("x.aspx.cs" under "x.aspx").
        /// </summary>
        public void Delete()
        {
            host.FindEditor(path)?.Close(vsSaveChanges.vsSaveChangesNo);
            if (IsFolder) Directory.Delete(Disk(path), true);
            else
            {
                foreach (var dependent in Directory.GetFiles(Path.GetDirectoryName(Disk(path))).Where(f => Path.GetFileName(f).StartsWith(Name + ".")))
                    new FileItem(host, site, dependent).Delete();
                File.Delete(Disk(path));
            }
        }

        // Members the add-in does not call:
        public bool IsDirty { get => throw NI; set => throw NI; }
        public short FileCount => throw NI;
        public ProjectItems Collection => throw NI;
        public Properties Properties => throw NI;
        public DTE DTE => throw NI;
        public string Kind => throw NI;
        public object Object => throw NI;
        public object get_Extender(string ExtenderName) => throw NI;
        public object ExtenderNames => throw NI;
        public string ExtenderCATID => throw NI;
        public ConfigurationManager ConfigurationManager => throw NI;
        public FileCodeModel FileCodeModel => throw NI;
        public Project SubProject => throw NI;
        public Project ContainingProject => throw NI;
        public bool SaveAs(string NewFileName) => throw NI;
        public void Remove() => throw NI;
        public void ExpandView() => throw NI;
        public void Save(string FileName) => throw NI;
    }
}
