using System;
using System.Drawing.Design;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Represents a data element "Page_Object_Formats"
	/// </summary>
	public class Page_Object_FormatsBase : ElementWrapperBase
	{
		/// <summary>
		/// Gets or sets the value of field "OBJECT_FORMAT_ID"
		/// </summary>
		protected virtual decimal OBJECT_FORMAT_ID
		{
			get
			{
				// Every getter in this class maps DBNull to a default: 0 for numbers, an empty
				// string for text and DateTime.MinValue for dates. This means the grid never sees
				// DBNull.
				return (Row["OBJECT_FORMAT_ID"] == DBNull.Value) ? 0 : Convert.ToDecimal(Row["OBJECT_FORMAT_ID"]);
			}
			set
			{
				// Setters write the value unchecked. Length checks and change events belong to the
				// public wrappers.
				Row["OBJECT_FORMAT_ID"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "OBJECT_ID"
		/// </summary>
		protected virtual decimal OBJECT_ID
		{
			get
			{
				return (Row["OBJECT_ID"] == DBNull.Value) ? 0 : Convert.ToDecimal(Row["OBJECT_ID"]);
			}
			set
			{
				Row["OBJECT_ID"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "Presentation"
		/// </summary>
		protected virtual string Presentation
		{
			get
			{
				return (Row["Presentation"] == DBNull.Value) ? string.Empty : Convert.ToString(Row["Presentation"]);
			}
			set
			{
				Row["Presentation"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "Code_Behind"
		/// </summary>
		protected virtual string Code_Behind
		{
			get
			{
				return (Row["Code_Behind"] == DBNull.Value) ? string.Empty : Convert.ToString(Row["Code_Behind"]);
			}
			set
			{
				Row["Code_Behind"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "FORMAT_NAME"
		/// </summary>
		protected virtual string FORMAT_NAME
		{
			get
			{
				return (Row["FORMAT_NAME"] == DBNull.Value) ? string.Empty : Convert.ToString(Row["FORMAT_NAME"]);
			}
			set
			{
				Row["FORMAT_NAME"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "NET_FORMAT_NAME"
		/// </summary>
		protected virtual string NET_FORMAT_NAME
		{
			get
			{
				return (Row["NET_FORMAT_NAME"] == DBNull.Value) ? string.Empty : Convert.ToString(Row["NET_FORMAT_NAME"]);
			}
			set
			{
				Row["NET_FORMAT_NAME"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "NET_LANGUAGE_ID"
		/// </summary>
		protected virtual decimal NET_LANGUAGE_ID
		{
			get
			{
				// 0 here; the Extender changes the fallback to 1.
				return (Row["NET_LANGUAGE_ID"] == DBNull.Value) ? 0 : Convert.ToDecimal(Row["NET_LANGUAGE_ID"]);
			}
			set
			{
				Row["NET_LANGUAGE_ID"] = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "DESCRIPTION"
		/// </summary>
		protected virtual string DESCRIPTION
		{
			get
			{
				return (Row["DESCRIPTION"] == DBNull.Value) ? string.Empty : Convert.ToString(Row["DESCRIPTION"]);
			}
			set
			{
				Row["DESCRIPTION"] = value;
			}
		}
		
		/// <summary>
		/// Gets the value of field "CREATED"
		/// </summary>
		protected virtual DateTime CREATED
		{
			get
			{
				// Audit and lock fields have no setters; the grid shows them but cannot change
				// them.
				return (Row["CREATED"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(Row["CREATED"]);
			}
		}
		
		/// <summary>
		/// Gets the value of field "MODIFIED"
		/// </summary>
		protected virtual DateTime MODIFIED
		{
			get
			{
				return (Row["MODIFIED"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(Row["MODIFIED"]);
			}
		}
		
		/// <summary>
		/// Gets the value of field "LAST_MODIFIED_BY"
		/// </summary>
		protected virtual decimal LAST_MODIFIED_BY
		{
			get
			{
				return (Row["LAST_MODIFIED_BY"] == DBNull.Value) ? 0 : Convert.ToDecimal(Row["LAST_MODIFIED_BY"]);
			}
		}
		
		/// <summary>
		/// Gets the value of field "LOCKED_BY"
		/// </summary>
		protected virtual decimal LOCKED_BY
		{
			get
			{
				return (Row["LOCKED_BY"] == DBNull.Value) ? 0 : Convert.ToDecimal(Row["LOCKED_BY"]);
			}
		}
		
		/// <summary>
		/// Gets the value of field "LOCKED"
		/// </summary>
		protected virtual DateTime LOCKED
		{
			get
			{
				// DateTime.MinValue stands for "not locked" when the cell is DBNull.
				return (Row["LOCKED"] == DBNull.Value) ? DateTime.MinValue : Convert.ToDateTime(Row["LOCKED"]);
			}
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Page_Object_Formats"></see>
		/// </summary>
		public Page_Object_FormatsBase(System.Data.DataRow dr)
			: base(dr, "OBJECT_FORMAT_ID", "FORMAT_NAME", "OBJECT_FORMAT", new string[] 
			  { "Presentation", "Code_Behind" }, true)
		{
		}
	}
}
