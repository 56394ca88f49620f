// Stand-in for the three VsWebSite interop interfaces (Visual Studio's web-site project
// automation) that the add-in uses; no package registry serves them. The Visual Studio
// stand-in implements them.
namespace VsWebSite
{
    public interface VSWebSite
    {
        AssemblyReferences References { get; }
    }

    public interface AssemblyReferences
    {
        AssemblyReference AddFromFile(string strPath);
    }

    public interface AssemblyReference
    {
    }
}
