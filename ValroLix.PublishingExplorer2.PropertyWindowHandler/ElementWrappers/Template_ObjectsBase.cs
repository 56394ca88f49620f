/*
 * Maps each column of an OBJECT row to a typed protected accessor. Getters turn DBNull into a
 * default: 0 for numbers, String.Empty for text, false for flags and DateTime.MinValue for dates.
 * Setters write the value to the row with no validation, and audit and lock columns have no
 * setter. Derived wrappers choose which accessors to expose and add checks and events on top.
 */
using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
 
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	public class Template_ObjectsBase : ElementWrapperBase
	{
		/// <summary>
		/// Passes the key column, the name column, the "OBJECT" string, null and true to
		/// ElementWrapperBase. Template_PagesBase passes false as the last argument instead.
		/// </summary>
		public Template_ObjectsBase(DataRow dr)
			: base(dr, "OBJECT_ID", "OBJECT_NAME", "OBJECT", null, true)
		{
		}
	
		protected virtual decimal OBJECT_ID { 
			// Because DBNull reads as 0, callers cannot tell a missing id from a stored 0.
			get { return Row["OBJECT_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["OBJECT_ID"]); } 
			set { Row["OBJECT_ID"] = value; }
		}
		
		protected virtual decimal PAGE_TEMPLATE_ID { 
			get { return Row["PAGE_TEMPLATE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PAGE_TEMPLATE_ID"]); } 
			set { Row["PAGE_TEMPLATE_ID"] = value; }
		}
		
		protected virtual decimal PAGE_ID { 
			get { return Row["PAGE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PAGE_ID"]); } 
			set { Row["PAGE_ID"] = value; }
		}
		
		protected virtual string OBJECT_NAME { 
			get { return Row["OBJECT_NAME"] == DBNull.Value ? String.Empty : Convert.ToString(Row["OBJECT_NAME"]); } 
			set { Row["OBJECT_NAME"] = value; }
		}
		
		protected virtual string NET_OBJECT_NAME { 
			get { return Row["NET_OBJECT_NAME"] == DBNull.Value ? String.Empty : Convert.ToString(Row["NET_OBJECT_NAME"]); } 
			set { Row["NET_OBJECT_NAME"] = value; }
		}
		
		protected virtual decimal OBJECT_TYPE_ID { 
			get { return Row["OBJECT_TYPE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["OBJECT_TYPE_ID"]); } 
			set { Row["OBJECT_TYPE_ID"] = value; }
		}
		
		protected virtual string DESCRIPTION { 
			get { return Row["DESCRIPTION"] == DBNull.Value ? String.Empty : Convert.ToString(Row["DESCRIPTION"]); } 
			set { Row["DESCRIPTION"] = value; }
		}
		
		protected virtual decimal OBJECT_FORMAT_ID { 
			get { return Row["OBJECT_FORMAT_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["OBJECT_FORMAT_ID"]); } 
			set { Row["OBJECT_FORMAT_ID"] = value; }
		}
		
		protected virtual bool allow_stage_edit { 
			// Convert.ToBoolean accepts a stored bool or a numeric column, where any nonzero value
			// reads as true.
			get { return Row["allow_stage_edit"] == DBNull.Value ? false : Convert.ToBoolean(Row["allow_stage_edit"]); } 
			set { Row["allow_stage_edit"] = value; }
		}
		
		protected virtual DateTime CREATED { 
			// DateTime.MinValue stands for "never set", so consumers comparing dates should treat
			// it as empty.
			get { return Row["CREATED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["CREATED"]); } 
		}
		
		protected virtual DateTime MODIFIED { 
			get { return Row["MODIFIED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["MODIFIED"]); } 
		}
		
		protected virtual decimal LAST_MODIFIED_BY { 
			get { return Row["LAST_MODIFIED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["LAST_MODIFIED_BY"]); } 
		}
		
		protected virtual decimal LOCKED_BY { 
			get { return Row["LOCKED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["LOCKED_BY"]); } 
		}
		
		protected virtual DateTime LOCKED { 
			get { return Row["LOCKED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["LOCKED"]); } 
		}
		
		protected virtual string Object_Parameters { 
			// Never touches the row: the getter returns a constant label, and the setter ignores
			// its value.
			get { return "Collection"; } 
			set { }
		}
		
		protected virtual bool ENABLE_VIEWSTATE { 
			get { return Row["ENABLE_VIEWSTATE"] == DBNull.Value ? false : Convert.ToBoolean(Row["ENABLE_VIEWSTATE"]); } 
			set { Row["ENABLE_VIEWSTATE"] = value; }
		}
		
		protected virtual string control_custom_class { 
			get { return Row["control_custom_class"] == DBNull.Value ? String.Empty : Convert.ToString(Row["control_custom_class"]); } 
			set { Row["control_custom_class"] = value; }
		}
		
		protected virtual bool DISABLE_DATABIND { 
			get { return Row["DISABLE_DATABIND"] == DBNull.Value ? false : Convert.ToBoolean(Row["DISABLE_DATABIND"]); } 
			set { Row["DISABLE_DATABIND"] = value; }
		}
		
	}
}
