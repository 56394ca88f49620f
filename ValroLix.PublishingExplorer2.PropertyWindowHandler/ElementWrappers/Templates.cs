/*
 * Exposes a page-template DataRow to a property grid. Public `new` properties hide the protected
 * column accessors inherited from TemplatesBase. The IDs and the Presentation and Code_Behind
 * columns are hidden from the grid. Name and folder setters run CheckStringField, write the row,
 * then fire a name or folder event. The .NET language, charset and locale keys are shown as names
 * taken from lookup tables in the row's DataSet. The custom-class and namespace fields are trimmed
 * before they are checked and stored. The version and locking fields are getter-only, so the grid
 * shows them read-only.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Diagnostics.CodeAnalysis;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	///Обертка над сущностью шаблона страницы
	/// </summary>
	public class Templates : TemplatesExtender {
		public Templates(DataRow dr) : base(dr){}

		/// <summary>
		/// Browsable(false) keeps the template and site keys out of the grid, while code can still
		/// read and write them.
		/// </summary>
		[Browsable(false)]
		public new decimal PAGE_TEMPLATE_ID {
			get { return base.PAGE_TEMPLATE_ID; }
			set { base.PAGE_TEMPLATE_ID = value; }
		}
		[Browsable(false)]
		public new decimal SITE_ID {
			get { return base.SITE_ID; }
			set { base.SITE_ID = value; }
		}
		/// <summary>
		/// Presentation and Code_Behind are hidden from the grid too, but stay readable and
		/// writable from code.
		/// </summary>
		[Browsable(false)]
		public new string Presentation {
			get { return base.Presentation; }
			set { base.Presentation = value; }
		}
		[Browsable(false)]
		public new string Code_Behind {
			get { return base.Code_Behind; }
			set { base.Code_Behind = value; }
		}
		[Category("Parameters"), DisplayName("Template Name") ]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Browsable(true)]
		public new string TEMPLATE_NAME {
			get { return base.TEMPLATE_NAME; }
			set {
				// The check runs before the write, and FireChangeNameEvent runs after it, so a
				// check that throws leaves the row and listeners untouched.
				ElementWrapperBase.CheckStringField(this.GetType(), "TEMPLATE_NAME", value);
				base.TEMPLATE_NAME = value;
				this.FireChangeNameEvent();
			}
		}
		[Category("Parameters"), DisplayName(".NET Template Name") ]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Browsable(true)]
		public new string NET_TEMPLATE_NAME {
			get { return base.NET_TEMPLATE_NAME; }
			set {
				ElementWrapperBase.CheckStringField(this.GetType(), "NET_TEMPLATE_NAME", value);
				base.NET_TEMPLATE_NAME = value;
				// A change to the .NET name fires its own event, separate from the event for the
				// display name.
				this.FireChangeNETNameEvent();
			}
		}
		
		[Category("Parameters"), DisplayName(".NET Language")]
		[Browsable(true)]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor)),
        ReferenceEditor("NET_LANGUAGES", "NET_LANGUAGE_NAME")]		
		public new string NET_LANGUAGE_ID {
			// The stored key is looked up in the NET_LANGUAGES table by primary key, and the grid
			// shows its NET_LANGUAGE_NAME.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["NET_LANGUAGES"].Rows.Find(base.NET_LANGUAGE_ID), "NET_LANGUAGE_NAME"); }
			// Convert.ToDecimal expects the numeric key from the reference editor. A non-numeric
			// language name would throw FormatException.
			set { base.NET_LANGUAGE_ID = Convert.ToDecimal(value); }
		}
		
		
		[Category("Parameters"), DisplayName("Folder Name")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Browsable(true)]
		public new string TEMPLATE_FOLDER {
			get { return base.TEMPLATE_FOLDER; }
			set {
				ElementWrapperBase.CheckStringField(this.GetType(), "TEMPLATE_FOLDER", value);
				// The old folder is read before the write so the event can be chosen from both
				// values.
				string oldValue = base.TEMPLATE_FOLDER;
				base.TEMPLATE_FOLDER = value;
				// The three ifs are independent, but their conditions exclude each other, so at
				// most one event fires. "a" to "" fires to-empty, "" to "a" fires from-empty, and
				// "a" to "b" fires a rename. Two empty values, or two equal ones, fire nothing.
				if (!String.IsNullOrEmpty(oldValue) && String.IsNullOrEmpty(value))
					FireChangeFolderNameToEmptyEvent();
				if (String.IsNullOrEmpty(oldValue) && !String.IsNullOrEmpty(value))
					FireChangeFolderNameFromEmptyEvent();
				if (!String.IsNullOrEmpty(oldValue) && !String.IsNullOrEmpty(value) && !oldValue.Equals(value))
					FireChangeFolderNameEvent();
			}
		}
		[Category("Parameters"), DisplayName("Description")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(512)]
		[Browsable(true)]
		public new string DESCRIPTION {
			get { return base.DESCRIPTION; }
			set {
				// The description is checked and written, but no event follows.
				ElementWrapperBase.CheckStringField(this.GetType(), "DESCRIPTION", value);
				base.DESCRIPTION = value;
			}
		}

		[Category("International"), DisplayName("Charset") ]
		[Browsable(true)]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor)),
        ReferenceEditor("CHARSET", "CHARSET_NAME")]		
		public new string charset {
			get { return GetValuePresentation(Row.Table.DataSet.Tables["CHARSET"].Rows.Find(base.charset), "CHARSET_NAME"); }
			// Unlike the page wrapper, the charset and locale setters fire no change event.
			set { base.charset = Convert.ToString(value); }
		}
		
		[Category("International"), DisplayName("Locale")]
		[Browsable(true)]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor)),
        ReferenceEditor("LOCALE", "LOCALE_NAME")]		
		public new string locale {
			// The locale key is resolved against the LOCALE table, and the grid shows its
			// LOCALE_NAME.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["LOCALE"].Rows.Find(base.locale), "LOCALE_NAME"); }
			set { base.locale = Convert.ToDecimal(value); }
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
			// LAST_MODIFIED_BY and LOCKED_BY resolve a user id through USERS into first and last
			// name joined by a space.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY), "FIRST_NAME + ' ' + LAST_NAME"); }
		}
		[Category("Locking"), DisplayName("Locked by")]
		[Browsable(true)]
		public new string LOCKED_BY {
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY), "FIRST_NAME + ' ' + LAST_NAME"); }
		}
		[Category("Locking"), DisplayName("Locked") ]
		[Browsable(true)]
		public new DateTime LOCKED {
			get { return base.LOCKED; }
		}
		[Category("Control Inheritance"), DisplayName("Template Custom Class")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string template_custom_class {
			get { return base.template_custom_class; }
			set {
				// The trimmed value is both checked and stored, so "  Base  " is stored as "Base".
				// There is no comparison with the stored value, so each set writes the row, even
				// with the same text.
				ElementWrapperBase.CheckStringField(this.GetType(), "template_custom_class", value.Trim());
				base.template_custom_class = value.Trim();
			}
		}
		[Category("Page Inheritance"), DisplayName("Custom Class For Pages")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string custom_class_for_pages {
			get { return base.custom_class_for_pages; }
			set {
				ElementWrapperBase.CheckStringField(this.GetType(), "custom_class_for_pages", value.Trim());
				base.custom_class_for_pages = value.Trim();
			}
		}
		[Category("Control Inheritance"), DisplayName("Custom Class For Generics")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string custom_class_for_generics {
			get { return base.custom_class_for_generics; }
			set {
				ElementWrapperBase.CheckStringField(this.GetType(), "custom_class_for_generics", value.Trim());
				base.custom_class_for_generics = value.Trim();
			}
		}
		[Category("Control Inheritance"), DisplayName("Custom Class For Containers")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string custom_class_for_containers {
			get { return base.custom_class_for_containers; }
			set {
				ElementWrapperBase.CheckStringField(this.GetType(), "custom_class_for_containers", value.Trim());
				base.custom_class_for_containers = value.Trim();
			}
		}
		[Category("Control Inheritance"), DisplayName("Custom Class For Forms")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string custom_class_for_forms {
			get { return base.custom_class_for_forms; }
			set {
				ElementWrapperBase.CheckStringField(this.GetType(), "custom_class_for_forms", value.Trim());
				base.custom_class_for_forms = value.Trim();
			}
		}
		[Category("Control Inheritance"), DisplayName("Additional Namespaces") ]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(512)]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string CustomNamespace {
			get { return base.CustomNamespace; }

			set {
				// CustomNamespace is stored in the row column named "using", through the mapping
				// in TemplatesBase.
				ElementWrapperBase.CheckStringField(this.GetType(), "CustomNamespace", value.Trim());
				base.CustomNamespace = value.Trim();
			}
		}
		[Category("Data Binding"), DisplayName("Disable Auto Data Binding")]
		[Browsable(true)]
		public new bool DISABLE_DATABIND {
			get { return base.DISABLE_DATABIND; }
            // Disabling data binding writes the row directly, with no check and no event.
            set { base.DISABLE_DATABIND = value; }
		}
	}	
}
