using System;
using System.Drawing.Design;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Holds the language fallback shared by all template format wrappers derived from it.
	/// </summary>
	public class Template_Object_FormatsExtender : Template_Object_FormatsBase
	{
		/// <summary>
		/// Gets or sets the value of field "NET_LANGUAGE_ID"
		/// </summary>
		protected override decimal NET_LANGUAGE_ID
		{
			get
			{
				// A DBNull language reads as 1, matching the default given to new form rows.
				// Writes still go through the base setter.
				return (Row["NET_LANGUAGE_ID"] == DBNull.Value) ? 1 : Convert.ToDecimal(Row["NET_LANGUAGE_ID"]);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Template_Object_Formats"></see>
		/// </summary>
		public Template_Object_FormatsExtender(System.Data.DataRow dr) : base(dr) 
		{
		}
	}
}
