using System;
using System.Drawing.Design;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Sits between the base and the public wrappers so that both the editable and read-only views
	/// share the language fallback.
	/// </summary>
	public class Page_Object_FormatsExtender : Page_Object_FormatsBase
	{
		/// <summary>
		/// Gets or sets the value of field "NET_LANGUAGE_ID"
		/// </summary>
		protected override decimal NET_LANGUAGE_ID
		{
			get
			{
				// A DBNull language reads as 1 rather than 0. Only the getter is overridden;
				// writes still go through the base setter.
				return (Row["NET_LANGUAGE_ID"] == DBNull.Value) ? 1 : Convert.ToDecimal(Row["NET_LANGUAGE_ID"]);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Page_Object_Formats"></see>
		/// </summary>
		public Page_Object_FormatsExtender(System.Data.DataRow dr) : base(dr) 
		{
		}
	}
}
