namespace ValroLix.PublishingExplorer2.AddinController.QPWebService
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valrolix.com/webservices/")]
	public partial class SiteBinDll {
		
		private string dllNameField;
		
		private byte[] dllBodyField;
		
		public string DllName {
			get {
				return this.dllNameField;
			}
			set {
				this.dllNameField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
		public byte[] DllBody {
			get {
				return this.dllBodyField;
			}
			set {
				this.dllBodyField = value;
			}
		}
	}

}
