/*
 * Wraps one Page_Objects DataRow in protected virtual typed properties, which the wrapper classes
 * derived from it re-expose or override. Each getter turns DBNull into a default (0, empty string,
 * false or DateTime.MinValue) and converts the stored object with Convert. Each setter writes
 * straight into the row. The constructor hands the row and fixed string, null and true arguments
 * to ElementWrapperBase.
 */
using System;
using System.Drawing.Design;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{    
    /// <summary>
    /// Базовый класс-расширитель строк для таблицы Page_Objects. 
    /// </summary>    
	public class Page_ObjectsBase : ElementWrapperBase
	{
		/// <summary>
		/// Базовый конструктор в котором происходит вызов конструктора базового класса ElementWrapper с параметром row(DataRow)<br>
		/// </summary>
		public Page_ObjectsBase(DataRow dr) : base(dr, @"OBJECT_ID", @"OBJECT_NAME", @"OBJECT", null, true)
		{
        }
		/// <summary>
		/// A null OBJECT_ID reads as 0, so callers cannot tell a stored 0 from a missing value.
		/// </summary>
		protected virtual decimal OBJECT_ID		{
			get {return (Convert.IsDBNull(Row[@"OBJECT_ID"])) ? 0 : Convert.ToDecimal(Row[@"OBJECT_ID"]);} 
			// The value goes straight into the row, so the DataColumn's type conversion and
			// constraints apply at this assignment.
			set {Row[@"OBJECT_ID"] = value;}  
		}
		protected virtual decimal PAGE_TEMPLATE_ID		{
			get {return (Convert.IsDBNull(Row[@"PAGE_TEMPLATE_ID"])) ? 0 : Convert.ToDecimal(Row[@"PAGE_TEMPLATE_ID"]);} 
			set {Row[@"PAGE_TEMPLATE_ID"] = value;}  
		}
		protected virtual decimal PAGE_ID		{
			get {return (Convert.IsDBNull(Row[@"PAGE_ID"])) ? 0 : Convert.ToDecimal(Row[@"PAGE_ID"]);} 
			set {Row[@"PAGE_ID"] = value;}  
		}
		protected virtual string OBJECT_NAME		{
			get {return (Convert.IsDBNull(Row[@"OBJECT_NAME"])) ? string.Empty : Convert.ToString(Row[@"OBJECT_NAME"]);} 
			set {Row[@"OBJECT_NAME"] = value;}  
		}
		protected virtual string NET_OBJECT_NAME		{
			get {return (Convert.IsDBNull(Row[@"NET_OBJECT_NAME"])) ? string.Empty : Convert.ToString(Row[@"NET_OBJECT_NAME"]);} 
			set {Row[@"NET_OBJECT_NAME"] = value;}  
		}
		/// <summary>
		/// Page_ObjectsExtender overrides only the setter, so reads still come from this getter.
		/// Page_Objects passes the 0 returned for null to Rows.Find on the OBJECT_TYPE table.
		/// </summary>
		protected virtual decimal OBJECT_TYPE_ID		{
			get {return (Convert.IsDBNull(Row[@"OBJECT_TYPE_ID"])) ? 0 : Convert.ToDecimal(Row[@"OBJECT_TYPE_ID"]);} 
			set {Row[@"OBJECT_TYPE_ID"] = value;}  
		}
		protected virtual string DESCRIPTION		{
			get {return (Convert.IsDBNull(Row[@"DESCRIPTION"])) ? string.Empty : Convert.ToString(Row[@"DESCRIPTION"]);} 
			set {Row[@"DESCRIPTION"] = value;}  
		}
		protected virtual decimal OBJECT_FORMAT_ID		{
			get {return (Convert.IsDBNull(Row[@"OBJECT_FORMAT_ID"])) ? 0 : Convert.ToDecimal(Row[@"OBJECT_FORMAT_ID"]);} 
			set {Row[@"OBJECT_FORMAT_ID"] = value;}  
		}
		protected virtual bool allow_stage_edit		{
			get {return (Convert.IsDBNull(Row[@"allow_stage_edit"])) ? false : Convert.ToBoolean(Row[@"allow_stage_edit"]);} 
			set {Row[@"allow_stage_edit"] = value;}  
		}
		/// <summary>
		/// CREATED, MODIFIED, LAST_MODIFIED_BY, LOCKED_BY and LOCKED have no setter, so no wrapper
		/// can write these columns.
		/// </summary>
		protected virtual DateTime CREATED		{
			get {return (Convert.IsDBNull(Row[@"CREATED"])) ? DateTime.MinValue : Convert.ToDateTime(Row[@"CREATED"]);} 
		}
		protected virtual DateTime MODIFIED		{
			get {return (Convert.IsDBNull(Row[@"MODIFIED"])) ? DateTime.MinValue : Convert.ToDateTime(Row[@"MODIFIED"]);} 
		}
		/// <summary>
		/// Page_Objects looks up the 0 returned for null in the USERS table through Rows.Find.
		/// </summary>
		protected virtual decimal LAST_MODIFIED_BY		{
			get {return (Convert.IsDBNull(Row[@"LAST_MODIFIED_BY"])) ? 0 : Convert.ToDecimal(Row[@"LAST_MODIFIED_BY"]);} 
		}
		protected virtual decimal LOCKED_BY		{
			get {return (Convert.IsDBNull(Row[@"LOCKED_BY"])) ? 0 : Convert.ToDecimal(Row[@"LOCKED_BY"]);} 
		}
		protected virtual DateTime LOCKED		{
			get {return (Convert.IsDBNull(Row[@"LOCKED"])) ? DateTime.MinValue : Convert.ToDateTime(Row[@"LOCKED"]);} 
		}
		/// <summary>
		/// This property is backed by no column. It always reads the fixed text "Collection" and
		/// discards any value assigned. Page_Objects attaches ObjectParametersEditor to its public
		/// form.
		/// </summary>
		protected virtual string Object_Parameters
		{ 
			get {return "Collection";} 
			set {} 
		}
		protected virtual bool ENABLE_VIEWSTATE		{
			// A null cell reads as false here, whatever default the column itself declares.
			get {return (Convert.IsDBNull(Row[@"ENABLE_VIEWSTATE"])) ? false : Convert.ToBoolean(Row[@"ENABLE_VIEWSTATE"]);} 
			set {Row[@"ENABLE_VIEWSTATE"] = value;}  
		}
		protected virtual string control_custom_class		{
			get {return (Convert.IsDBNull(Row[@"control_custom_class"])) ? string.Empty : Convert.ToString(Row[@"control_custom_class"]);} 
			set {Row[@"control_custom_class"] = value;}  
		}
		protected virtual bool DISABLE_DATABIND		{
			get {return (Convert.IsDBNull(Row[@"DISABLE_DATABIND"])) ? false : Convert.ToBoolean(Row[@"DISABLE_DATABIND"]);} 
			set {Row[@"DISABLE_DATABIND"] = value;}  
		}
	}
}
