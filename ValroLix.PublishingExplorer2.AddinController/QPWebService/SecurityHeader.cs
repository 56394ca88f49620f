namespace ValroLix.PublishingExplorer2.AddinController.QPWebService
{
	using System.Xml.Serialization;
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://valrolix.com/webservices/")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://valrolix.com/webservices/", IsNullable=false)]
	public partial class SecurityHeader : System.Web.Services.Protocols.SoapHeader {
		
		private string usernameField;
		
		private string passwordField;
		
		private string customerCodeField;

		private string bEVersionField;

		private System.Xml.XmlAttribute[] anyAttrField;
		
		public string Username {
			get {
				return this.usernameField;
			}
			set {
				this.usernameField = value;
			}
		}
		
		public string Password {
			get {
				return this.passwordField;
			}
			set {
				this.passwordField = value;
			}
		}
		
		public string CustomerCode {
			get {
				return this.customerCodeField;
			}
			set {
				this.customerCodeField = value;
			}
		}

		public string BEVersion
		{
			get
			{
				return this.bEVersionField;
			}
			set
			{
				this.bEVersionField = value;
			}
		}

		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Xml.XmlAttribute[] AnyAttr {
			get {
				return this.anyAttrField;
			}
			set {
				this.anyAttrField = value;
			}
		}
	}

}
