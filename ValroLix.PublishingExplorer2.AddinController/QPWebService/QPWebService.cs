namespace ValroLix.PublishingExplorer2.AddinController.QPWebService {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using System.Data;
    
    /// <summary>
    /// Client of the backend's web service: the operations the add-in calls, with the
    /// SecurityHeader sent in every request. Url, header and proxy are set by StartAddinParams.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4016")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="QPWebServiceSoap", Namespace="http://valrolix.com/webservices/")]
    public partial class QPWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SecurityHeader securityHeaderValueField;
        
        private System.Threading.SendOrPostCallback CheckElementFieldsOperationCompleted;
        
        public SecurityHeader SecurityHeaderValue {
            get {
                return this.securityHeaderValueField;
            }
            set {
                this.securityHeaderValueField = value;
            }
        }
        
        public event CheckElementFieldsCompletedEventHandler CheckElementFieldsCompleted;

        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetUserId", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal GetUserId() {
            object[] results = this.Invoke("GetUserId", new object[0]);
            return ((decimal)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetAllHierarchy", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetAllHierarchy() {
            object[] results = this.Invoke("GetAllHierarchy", new object[0]);
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetLatestVersion", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetLatestVersion(OperationEntryPoint[] operationPoints) {
            object[] results = this.Invoke("GetLatestVersion", new object[] {
                        operationPoints});
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/CheckOut", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet CheckOut(OperationEntryPoint[] operationPoints, bool returnData) {
            object[] results = this.Invoke("CheckOut", new object[] {
                        operationPoints,
                        returnData});
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/UndoCheckOut", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet UndoCheckOut(OperationEntryPoint[] operationPoints, bool returnData) {
            object[] results = this.Invoke("UndoCheckOut", new object[] {
                        operationPoints,
                        returnData});
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/CheckIn", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void CheckIn(System.Data.DataSet ds, OperationEntryPoint[] operationPoints, bool keepCheckOut) {
            this.Invoke("CheckIn", new object[] {
                        ds,
                        operationPoints,
                        keepCheckOut});
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/CreateElement", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal CreateElement(System.Data.DataSet ds, bool copyDefaultFormat) {
            object[] results = this.Invoke("CreateElement", new object[] {
                        ds,
                        copyDefaultFormat});
            return ((decimal)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/DeleteElement", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeleteCompletedOperationParam DeleteElement(string hierarchyElementName, decimal id) {
            object[] results = this.Invoke("DeleteElement", new object[] {
                        hierarchyElementName,
                        id});
            return ((DeleteCompletedOperationParam)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/ChangeObjectType", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet ChangeObjectType(decimal objectId, decimal newObjectTypeId, System.Data.DataSet objectParameters) {
            object[] results = this.Invoke("ChangeObjectType", new object[] {
                        objectId,
                        newObjectTypeId,
                        objectParameters});
            return ((System.Data.DataSet)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/PromotePageObjectToTemplateLevel", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PromotePageObjectToTemplateLevel(decimal objectId) {
            this.Invoke("PromotePageObjectToTemplateLevel", new object[] {
                        objectId});
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/CheckElementFields", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckElementFields(System.Data.DataSet ds, bool deleting) {
            object[] results = this.Invoke("CheckElementFields", new object[] {
                        ds,
                        deleting});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetFormatDefaultValue", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFormatDefaultValue(string hierarchyElementName, decimal id, string formatColumnName) {
            object[] results = this.Invoke("GetFormatDefaultValue", new object[] {
                        hierarchyElementName,
                        id,
                        formatColumnName});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetElementInfoPageLocation", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetElementInfoPageLocation(string hierarchyElementName, decimal[] ids) {
            object[] results = this.Invoke("GetElementInfoPageLocation", new object[] {
                        hierarchyElementName,
                        ids});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetOpenFormatHistoryPageLocation", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetOpenFormatHistoryPageLocation(string hierarchyElementName, decimal[] ids) {
            object[] results = this.Invoke("GetOpenFormatHistoryPageLocation", new object[] {
                        hierarchyElementName,
                        ids});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetPreview", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetPreview(string hierarchyElementName, decimal id) {
            object[] results = this.Invoke("GetPreview", new object[] {
                        hierarchyElementName,
                        id});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetBinDlls", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SiteBinDll[] GetBinDlls(decimal siteId) {
            object[] results = this.Invoke("GetBinDlls", new object[] {
                        siteId});
            return ((SiteBinDll[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [ValroLix.PublishingExplorer2.AddinController.ProgressWebService.ProgressExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetAppFolders", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SiteBinDll[] GetAppFolders(decimal siteId) {
            object[] results = this.Invoke("GetAppFolders", new object[] {
                        siteId});
            return ((SiteBinDll[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/AssemblePage", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssemblePage(decimal pageId) {
            object[] results = this.Invoke("AssemblePage", new object[] {
                        pageId});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/AssembleTemplate", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssembleTemplate(decimal templateId) {
            object[] results = this.Invoke("AssembleTemplate", new object[] {
                        templateId});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/AssembleObject", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssembleObject(decimal objectId) {
            object[] results = this.Invoke("AssembleObject", new object[] {
                        objectId});
            return ((string)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://valrolix.com/webservices/GetAssemblePages", RequestNamespace="http://valrolix.com/webservices/", ResponseNamespace="http://valrolix.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public decimal[] GetAssemblePages(string hierarchyElementName, decimal id) {
            object[] results = this.Invoke("GetAssemblePages", new object[] {
                        hierarchyElementName,
                        id});
            return ((decimal[])(results[0]));
        }
        
        public void CheckElementFieldsAsync(System.Data.DataSet ds, bool deleting) {
            this.CheckElementFieldsAsync(ds, deleting, null);
        }
        
        public void CheckElementFieldsAsync(System.Data.DataSet ds, bool deleting, object userState) {
            if ((this.CheckElementFieldsOperationCompleted == null)) {
                this.CheckElementFieldsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckElementFieldsOperationCompleted);
            }
            this.InvokeAsync("CheckElementFields", new object[] {
                        ds,
                        deleting}, this.CheckElementFieldsOperationCompleted, userState);
        }
        
        private void OnCheckElementFieldsOperationCompleted(object arg) {
            if ((this.CheckElementFieldsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckElementFieldsCompleted(this, new CheckElementFieldsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4016")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class CheckElementFieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal CheckElementFieldsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    // The delegates of CompletedEventHandlers.cs name these; no operation of the add-in raises them.

    public partial class AssembleObjectCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private AssembleObjectCompletedEventArgs() : base(null, false, null) { } }
    public partial class AssemblePageCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private AssemblePageCompletedEventArgs() : base(null, false, null) { } }
    public partial class AssembleTemplateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private AssembleTemplateCompletedEventArgs() : base(null, false, null) { } }
    public partial class ChangeObjectTypeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private ChangeObjectTypeCompletedEventArgs() : base(null, false, null) { } }
    public partial class CheckOutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private CheckOutCompletedEventArgs() : base(null, false, null) { } }
    public partial class CreateElementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private CreateElementCompletedEventArgs() : base(null, false, null) { } }
    public partial class DeleteElementCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private DeleteElementCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetAllHierarchyCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetAllHierarchyCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetAppFoldersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetAppFoldersCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetArticlesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetArticlesCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetAssemblePagesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetAssemblePagesCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetBinDllsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetBinDllsCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetContentFieldsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetContentFieldsCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetContentFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetContentFileCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetContentsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetContentsCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetControlDataSetCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetControlDataSetCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetDatabaseVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetDatabaseVersionCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetElementInfoPageLocationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetElementInfoPageLocationCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetFormatDefaultValueCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetFormatDefaultValueCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetLatestVersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetLatestVersionCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetLibraryFileCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetLibraryFileCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetNestedArticlesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetNestedArticlesCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetOpenFormatHistoryPageLocationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetOpenFormatHistoryPageLocationCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetPageControlOutputCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetPageControlOutputCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetPageOutputCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetPageOutputCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetPreviewCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetPreviewCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetSearchArticlesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetSearchArticlesCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetSitesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetSitesCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetTemplateControlOutputCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetTemplateControlOutputCompletedEventArgs() : base(null, false, null) { } }
    public partial class GetUserIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private GetUserIdCompletedEventArgs() : base(null, false, null) { } }
    public partial class SearchInFieldCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private SearchInFieldCompletedEventArgs() : base(null, false, null) { } }
    public partial class UndoCheckOutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs { private UndoCheckOutCompletedEventArgs() : base(null, false, null) { } }
}
