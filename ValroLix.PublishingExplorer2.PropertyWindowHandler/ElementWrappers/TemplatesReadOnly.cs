/*
 * Shows a page template as read-only in a property grid by hiding TemplatesExtender's members with
 * get-only public properties. Browsable, Category and DisplayName decide which properties the grid
 * lists and how it groups and labels them. Most getters pass the inherited value through
 * unchanged. The language, charset, locale and user ids instead look up a row in another table of
 * the same DataSet and pass it to GetValuePresentation, so the grid shows readable text instead of
 * the raw id.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Обертка над сущностью шаблона страницы
	/// </summary>
	public class TemplatesReadOnly : TemplatesExtender {
		/// <summary>
		/// Adds no state; all values come from the row through TemplatesExtender.
		/// </summary>
		public TemplatesReadOnly(DataRow dr) : base(dr){}

		/// <summary>
		/// Keeps the ids and the Presentation and Code_Behind text out of the grid, while code can
		/// still read them through these public getters.
		/// </summary>
		[Browsable(false)]
		public new decimal PAGE_TEMPLATE_ID {
			get { return base.PAGE_TEMPLATE_ID; }
		}
		[Browsable(false)]
		public new decimal SITE_ID {
			get { return base.SITE_ID; }
		}
		[Browsable(false)]
		public new string Presentation {
			get { return base.Presentation; }
		}
		[Browsable(false)]
		public new string Code_Behind {
			get { return base.Code_Behind; }
		}
		[Category("Parameters"), DisplayName("Template Name") ]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Browsable(true)]
		public new string TEMPLATE_NAME {
			get { return base.TEMPLATE_NAME; }
		}
		[Category("Parameters"), DisplayName(".NET Template Name") ]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Browsable(true)]
		public new string NET_TEMPLATE_NAME {
			get { return base.NET_TEMPLATE_NAME; }
		}
		[Category("Parameters"), DisplayName(".NET Language")]
		[Browsable(true)]
		public new string NET_LANGUAGE_ID {
			// DataRowCollection.Find searches NET_LANGUAGES by its primary key, throws
			// MissingPrimaryKeyException if the table has none, and returns null when no row
			// matches. For an id of 2, the row keyed 2 and the column name NET_LANGUAGE_NAME go to
			// GetValuePresentation.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["NET_LANGUAGES"].Rows.Find(base.NET_LANGUAGE_ID), "NET_LANGUAGE_NAME"); }
		}
		[Category("Parameters"), DisplayName("Folder Name")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Browsable(true)]
		public new string TEMPLATE_FOLDER {
			get { return base.TEMPLATE_FOLDER; }
		}
		[Category("Parameters"), DisplayName("Description")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(512)]
		[Browsable(true)]
		public new string DESCRIPTION {
			get { return base.DESCRIPTION; }
		}
		[Category("International"), DisplayName("Charset") ]
		[Browsable(true)]
		public new string charset {
			// Works like the language lookup, against the CHARSET table and its CHARSET_NAME
			// column, and LOCALE below does the same.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["CHARSET"].Rows.Find(base.charset), "CHARSET_NAME"); }
		}
		[Category("International"), DisplayName("Locale")]
		[Browsable(true)]
		public new string locale {
			get { return GetValuePresentation(Row.Table.DataSet.Tables["LOCALE"].Rows.Find(base.locale), "LOCALE_NAME"); }
		}
		[Category("Version"), DisplayName("Created")]
		[Browsable(true)]
		public new DateTime CREATED {
			get { return base.CREATED; }
		}
		[Category("Version"), DisplayName("Modified")]
		[Browsable(true)]
		public new DateTime MODIFIED {
			get { return base.MODIFIED; }
		}
		[Category("Version"), DisplayName("Last Modified by") ]
		[Browsable(true)]
		public new string LAST_MODIFIED_BY {
			// Unlike the other lookups, the second argument joins FIRST_NAME and LAST_NAME with a
			// space rather than naming a single column.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY), "FIRST_NAME + ' ' + LAST_NAME"); }
		}
		[Category("Locking"), DisplayName("Locked by")]
		[Browsable(true)]
		public new string LOCKED_BY {
			// Uses the same USERS lookup as LAST_MODIFIED_BY. An id of 0 from an unlocked row is
			// passed to Find like any other key.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY), "FIRST_NAME + ' ' + LAST_NAME"); }
		}
		[Category("Locking"), DisplayName("Locked") ]
		[Browsable(true)]
		public new DateTime LOCKED {
			get { return base.LOCKED; }
		}
        /// <summary>
        /// Returns the inherited flag unchanged, with no lookup.
        /// </summary>
        [Category("ViewState"), DisplayName("Enable ViewState")]
        [Browsable(true)]
        public new bool ENABLE_VIEWSTATE {
            get { return base.ENABLE_VIEWSTATE; }
        }
        /// <summary>
        /// Category decides the grid group, so this property sits under Control Inheritance while
        /// custom_class_for_pages appears under Page Inheritance.
        /// </summary>
        [Category("Control Inheritance"), DisplayName("Template Custom Class")]
        [Browsable(true)]
        public new string template_custom_class {
            get { return base.template_custom_class; }
        }
        [Category("Page Inheritance"), DisplayName("Custom Class For Pages")]
        [Browsable(true)]
        public new string custom_class_for_pages {
            get { return base.custom_class_for_pages; }
        }
        [Category("Control Inheritance"), DisplayName("Custom Class For Generics")]
        [Browsable(true)]
        public new string custom_class_for_generics {
            get { return base.custom_class_for_generics; }
        }
        [Category("Control Inheritance"), DisplayName("Custom Class For Containers")]
        [Browsable(true)]
        public new string custom_class_for_containers {
            get { return base.custom_class_for_containers; }
        }
        [Category("Control Inheritance"), DisplayName("Custom Class For Forms")]
        [Browsable(true)]
        public new string custom_class_for_forms {
            get { return base.custom_class_for_forms; }
        }
        [Category("Control Inheritance"), DisplayName("Additional Namespaces")]
        [Browsable(true)]
        public new string CustomNamespace {
            get { return base.CustomNamespace; }
        }
        [Category("Data Binding"), DisplayName("Disable Auto Data Binding")]
        [Browsable(true)]
        public new bool DISABLE_DATABIND {
            get { return base.DISABLE_DATABIND; }
        }
    }
}
