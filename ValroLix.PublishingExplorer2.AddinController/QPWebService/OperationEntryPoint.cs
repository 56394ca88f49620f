namespace ValroLix.PublishingExplorer2.AddinController.QPWebService
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valrolix.com/webservices/")]
	public partial class OperationEntryPoint {
		
		private string hierarchyElementNameField;
		
		private decimal idField;
		
		private bool recursiveField;
		
		public string HierarchyElementName {
			get {
				return this.hierarchyElementNameField;
			}
			set {
				this.hierarchyElementNameField = value;
			}
		}
		
		public decimal Id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		public bool Recursive {
			get {
				return this.recursiveField;
			}
			set {
				this.recursiveField = value;
			}
		}
	}

}
