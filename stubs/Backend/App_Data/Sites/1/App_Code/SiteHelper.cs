// Backend stand-in (small working replacement of the backend's SOAP service): an App_Code file of site 1, served by GetAppFolders.
public static class SiteHelper
{
    public static string Title(string name)
    {
        return "Main Site - " + name;
    }
}
