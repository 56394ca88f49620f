/*
 * Maps each column of a page-template DataRow to a typed protected accessor that the grid wrappers
 * override and re-expose. Every getter reads Row by column name and replaces DBNull with a fixed
 * default: 0 for numbers, String.Empty for text, DateTime.MinValue for dates and false for flags.
 * Otherwise it converts the value with Convert. Setters write the given value straight into the
 * column. The version and locking columns have no setter. TemplatesExtender adds only a
 * pass-through constructor, and it is the class the Templates wrapper derives from.
 */
using System;
using System.Data;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	public class TemplatesBase : ElementWrapperBase
	{
		/// <summary>
		/// The constructor passes ElementWrapperBase the two column names PAGE_TEMPLATE_ID and
		/// TEMPLATE_NAME, the string PAGE_TEMPLATE, an array naming the Presentation and
		/// Code_Behind columns, and false.
		/// </summary>
		public TemplatesBase(DataRow dr): base(dr, "PAGE_TEMPLATE_ID", "TEMPLATE_NAME", "PAGE_TEMPLATE", new[] { "Presentation", "Code_Behind" }, false) { }

		/// <summary>
		/// Both a DBNull key and a stored 0 read back as 0, so callers cannot tell the two apart
		/// through this accessor.
		/// </summary>
		virtual protected decimal PAGE_TEMPLATE_ID { get { return this.Row["PAGE_TEMPLATE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(this.Row["PAGE_TEMPLATE_ID"]); } set { this.Row["PAGE_TEMPLATE_ID"] = value; } }

		virtual protected decimal SITE_ID { get { return this.Row["SITE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(this.Row["SITE_ID"]); } set { this.Row["SITE_ID"] = value; } }

		virtual protected string Presentation { get { return this.Row["Presentation"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["Presentation"]); } set { this.Row["Presentation"] = value; } }

		virtual protected string Code_Behind { get { return this.Row["Code_Behind"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["Code_Behind"]); } set { this.Row["Code_Behind"] = value; } }

		/// <summary>
		/// The setter does not turn "" back into DBNull. After a set of "" the column holds an
		/// empty string, although a DBNull column also reads as "".
		/// </summary>
		virtual protected string TEMPLATE_NAME { get { return this.Row["TEMPLATE_NAME"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["TEMPLATE_NAME"]); } set { this.Row["TEMPLATE_NAME"] = value; } }

		virtual protected string NET_TEMPLATE_NAME { get { return this.Row["NET_TEMPLATE_NAME"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["NET_TEMPLATE_NAME"]); } set { this.Row["NET_TEMPLATE_NAME"] = value; } }

		/// <summary>
		/// NET_LANGUAGE_ID and locale are stored as decimal keys, but charset is stored as text.
		/// The wrappers' setters convert to match these types.
		/// </summary>
		virtual protected decimal NET_LANGUAGE_ID { get { return this.Row["NET_LANGUAGE_ID"] == DBNull.Value ? 0 : Convert.ToDecimal(this.Row["NET_LANGUAGE_ID"]); } set { this.Row["NET_LANGUAGE_ID"] = value; } }

		virtual protected string TEMPLATE_FOLDER { get { return this.Row["TEMPLATE_FOLDER"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["TEMPLATE_FOLDER"]); } set { this.Row["TEMPLATE_FOLDER"] = value; } }

		virtual protected string DESCRIPTION { get { return this.Row["DESCRIPTION"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["DESCRIPTION"]); } set { this.Row["DESCRIPTION"] = value; } }

		virtual protected string charset { get { return this.Row["charset"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["charset"]); } set { this.Row["charset"] = value; } }

		virtual protected decimal locale { get { return this.Row["locale"] == DBNull.Value ? 0 : Convert.ToDecimal(this.Row["locale"]); } set { this.Row["locale"] = value; } }

		/// <summary>
		/// DateTime.MinValue stands for a missing date. CREATED, MODIFIED and LOCKED have no
		/// setter, so this class cannot change them.
		/// </summary>
		virtual protected DateTime CREATED { get { return this.Row["CREATED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(this.Row["CREATED"]); } }

		virtual protected DateTime MODIFIED { get { return this.Row["MODIFIED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(this.Row["MODIFIED"]); } }

		/// <summary>
		/// The user-id columns are read-only here and default to 0 when DBNull.
		/// </summary>
		virtual protected decimal LAST_MODIFIED_BY { get { return this.Row["LAST_MODIFIED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(this.Row["LAST_MODIFIED_BY"]); } }

		virtual protected decimal LOCKED_BY { get { return this.Row["LOCKED_BY"] == DBNull.Value ? 0 : Convert.ToDecimal(this.Row["LOCKED_BY"]); } }

		virtual protected DateTime LOCKED { get { return this.Row["LOCKED"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(this.Row["LOCKED"]); } }

		/// <summary>
		/// A DBNull flag reads as false. A set always writes an explicit true or false.
		/// </summary>
		virtual protected bool ENABLE_VIEWSTATE { get { return this.Row["ENABLE_VIEWSTATE"] == DBNull.Value ? false : Convert.ToBoolean(this.Row["ENABLE_VIEWSTATE"]); } set { this.Row["ENABLE_VIEWSTATE"] = value; } }

		virtual protected string template_custom_class { get { return this.Row["template_custom_class"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["template_custom_class"]); } set { this.Row["template_custom_class"] = value; } }

		virtual protected string custom_class_for_pages { get { return this.Row["custom_class_for_pages"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["custom_class_for_pages"]); } set { this.Row["custom_class_for_pages"] = value; } }

		virtual protected string custom_class_for_generics { get { return this.Row["custom_class_for_generics"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["custom_class_for_generics"]); } set { this.Row["custom_class_for_generics"] = value; } }

		virtual protected string custom_class_for_containers { get { return this.Row["custom_class_for_containers"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["custom_class_for_containers"]); } set { this.Row["custom_class_for_containers"] = value; } }

		virtual protected string custom_class_for_forms { get { return this.Row["custom_class_for_forms"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["custom_class_for_forms"]); } set { this.Row["custom_class_for_forms"] = value; } }

		/// <summary>
		/// Reads and writes the row column "using", so the column name does not match the property
		/// name CustomNamespace.
		/// </summary>
		virtual protected string CustomNamespace { get { return this.Row["using"] == DBNull.Value ? String.Empty : Convert.ToString(this.Row["using"]); } set { this.Row["using"] = value; } }

		virtual protected bool DISABLE_DATABIND { get { return this.Row["DISABLE_DATABIND"] == DBNull.Value ? false : Convert.ToBoolean(this.Row["DISABLE_DATABIND"]); } set { this.Row["DISABLE_DATABIND"] = value; } }
	}

	/// <summary>
	/// This class adds nothing but a constructor that hands the DataRow to TemplatesBase.
	/// </summary>
	public class TemplatesExtender : TemplatesBase
	{
		public TemplatesExtender(DataRow dr): base(dr) { }
	}
}
