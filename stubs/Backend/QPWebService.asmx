<%-- Backend stand-in (small working replacement of the backend's SOAP service): the ASMX entry; the class is App_Code/QPWebService.cs. --%>
<%@ WebService Language="C#" Class="QPWebService" %>
