/*
 * Maps each column of a PAGE row to a typed protected accessor, following the same pattern as
 * Template_ObjectsBase. Getters turn DBNull into 0, String.Empty, false or DateTime.MinValue, and
 * setters write straight to the row. Audit, assembly and lock columns are get-only, so only
 * wrappers built on this class can decide whether to show them.
 */
using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
 
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	public class Template_PagesBase : ElementWrapperBase
	{
		/// <summary>
		/// Passes the key column, the name column, the "PAGE" string, null and false to
		/// ElementWrapperBase. The object wrapper passes true in the last position.
		/// </summary>
		public Template_PagesBase(DataRow dr)
			: base(dr, "PAGE_ID", "PAGE_NAME", "PAGE", null, false)
		{
		}
	
		protected virtual decimal PAGE_ID { 
			get { return Row["PAGE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PAGE_ID"]); } 
			set { Row["PAGE_ID"] = value; }
		}
		
		protected virtual decimal PAGE_TEMPLATE_ID { 
			get { return Row["PAGE_TEMPLATE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PAGE_TEMPLATE_ID"]); } 
			set { Row["PAGE_TEMPLATE_ID"] = value; }
		}
		
		protected virtual string PAGE_NAME { 
			get { return Row["PAGE_NAME"] == DBNull.Value ? String.Empty : Convert.ToString(Row["PAGE_NAME"]); } 
			set { Row["PAGE_NAME"] = value; }
		}
		
		protected virtual string PAGE_FILENAME { 
			get { return Row["PAGE_FILENAME"] == DBNull.Value ? String.Empty : Convert.ToString(Row["PAGE_FILENAME"]); } 
			set { Row["PAGE_FILENAME"] = value; }
		}
		
		protected virtual string page_folder { 
			get { return Row["page_folder"] == DBNull.Value ? String.Empty : Convert.ToString(Row["page_folder"]); } 
			set { Row["page_folder"] = value; }
		}
		
		protected virtual string DESCRIPTION { 
			get { return Row["DESCRIPTION"] == DBNull.Value ? String.Empty : Convert.ToString(Row["DESCRIPTION"]); } 
			set { Row["DESCRIPTION"] = value; }
		}
		
		protected virtual bool SET_LAST_MODIFIED_HEADER { 
			get { return Row["SET_LAST_MODIFIED_HEADER"] == DBNull.Value ? false : Convert.ToBoolean(Row["SET_LAST_MODIFIED_HEADER"]); } 
			set { Row["SET_LAST_MODIFIED_HEADER"] = value; }
		}
		
		protected virtual decimal PROXY_CACHE { 
			// Numeric settings come back as decimal whatever the column type is; for example, a
			// stored int 24 reads as 24m, and DBNull reads as 0.
			get { return Row["PROXY_CACHE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["PROXY_CACHE"]); } 
			set { Row["PROXY_CACHE"] = value; }
		}
		
		protected virtual decimal CACHE_HOURS { 
			// A missing value and an explicit 0 both read as 0 here.
			get { return Row["CACHE_HOURS"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["CACHE_HOURS"]); } 
			set { Row["CACHE_HOURS"] = value; }
		}
		
		protected virtual string CHARSET { 
			get { return Row["CHARSET"] == DBNull.Value ? String.Empty : Convert.ToString(Row["CHARSET"]); } 
			set { Row["CHARSET"] = value; }
		}
		
		protected virtual decimal LOCALE { 
			// LOCALE is kept as a decimal like the other numeric columns, and no conversion to a
			// culture object happens at this level.
			get { return Row["LOCALE"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["LOCALE"]); } 
			set { Row["LOCALE"] = value; }
		}
		
		protected virtual bool GENERATE_TRACE { 
			get { return Row["GENERATE_TRACE"] == DBNull.Value ? false : Convert.ToBoolean(Row["GENERATE_TRACE"]); } 
			set { Row["GENERATE_TRACE"] = value; }
		}
		
		protected virtual DateTime CREATED { 
			// Get-only, so no wrapper can change the creation time through this class.
			get { return Row["CREATED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["CREATED"]); } 
		}
		
		protected virtual DateTime MODIFIED { 
			get { return Row["MODIFIED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["MODIFIED"]); } 
		}
		
		protected virtual decimal LAST_MODIFIED_BY { 
			get { return Row["LAST_MODIFIED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["LAST_MODIFIED_BY"]); } 
		}
		
		protected virtual DateTime ASSEMBLED { 
			// DateTime.MinValue means the page has no assembly time recorded.
			get { return Row["ASSEMBLED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["ASSEMBLED"]); } 
		}
		
		protected virtual decimal LAST_ASSEMBLED_BY { 
			get { return Row["LAST_ASSEMBLED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["LAST_ASSEMBLED_BY"]); } 
		}
		
		protected virtual bool REASSEMBLE { 
			// Get-only, and DBNull reads as false.
			get { return Row["REASSEMBLE"] == DBNull.Value ? false : Convert.ToBoolean(Row["REASSEMBLE"]); } 
		}
		
		protected virtual decimal LOCKED_BY { 
			get { return Row["LOCKED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(Row["LOCKED_BY"]); } 
		}
		
		protected virtual DateTime LOCKED { 
			get { return Row["LOCKED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(Row["LOCKED"]); } 
		}
		
		protected virtual bool ENABLE_VIEWSTATE { 
			get { return Row["ENABLE_VIEWSTATE"] == DBNull.Value ? false : Convert.ToBoolean(Row["ENABLE_VIEWSTATE"]); } 
			set { Row["ENABLE_VIEWSTATE"] = value; }
		}
		
		protected virtual string page_custom_class { 
			get { return Row["page_custom_class"] == DBNull.Value ? String.Empty : Convert.ToString(Row["page_custom_class"]); } 
			// Stored exactly as given, since no trimming or checking happens at this level.
			set { Row["page_custom_class"] = value; }
		}
		
	}
}
