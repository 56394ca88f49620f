namespace ValroLix.PublishingExplorer2.AddinController.QPWebService
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valrolix.com/webservices/")]
	public partial class DeleteCompletedOperationParam {
		
		private bool successDeletedField;
		
		private bool needReloadParentField;
		
		public bool SuccessDeleted {
			get {
				return this.successDeletedField;
			}
			set {
				this.successDeletedField = value;
			}
		}
		
		public bool NeedReloadParent {
			get {
				return this.needReloadParentField;
			}
			set {
				this.needReloadParentField = value;
			}
		}
	}
}
