// Backend stand-in (small working replacement of the backend's SOAP service): the SOAP header
// and the data classes of the operations, in the service namespace.
using System.Web.Services.Protocols;
using System.Xml.Serialization;

[XmlType(Namespace = QPWebService.Namespace)]
[XmlRoot(Namespace = QPWebService.Namespace, IsNullable = false)]
public class SecurityHeader : SoapHeader
{
    public string Username;
    public string Password;
    public string CustomerCode;
    public string BEVersion;
}

[XmlType(Namespace = QPWebService.Namespace)]
public class OperationEntryPoint
{
    public string HierarchyElementName;
    public decimal Id;
    public bool Recursive;
}

[XmlType(Namespace = QPWebService.Namespace)]
public class SiteBinDll
{
    public string DllName;
    public byte[] DllBody;
}

[XmlType(Namespace = QPWebService.Namespace)]
public class DeleteCompletedOperationParam
{
    public bool SuccessDeleted;
    public bool NeedReloadParent;
}
