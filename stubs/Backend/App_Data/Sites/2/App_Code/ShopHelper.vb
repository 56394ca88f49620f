' Backend stand-in (small working replacement of the backend's SOAP service): an App_Code file of site 2, served by GetAppFolders.
Public Module ShopHelper
    Public Function Price(value As Decimal) As String
        Return value.ToString("0.00")
    End Function
End Module
