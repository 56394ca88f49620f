/*
 * Wraps one DataRow of an object-template table so a property grid can show and edit it. Each
 * public member hides the protected accessor of the same name and calls it through base, which
 * reads or writes the row. The attributes set the grid's label, category, visibility and editor.
 * Several setters call CheckStringField before writing and raise change events after.
 * CODE_ANALYSIS is defined because SuppressMessageAttribute is conditional on that symbol; without
 * it, the attribute on control_custom_class would not reach the compiled metadata.
 */
#define CODE_ANALYSIS
using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Drawing.Design;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
 
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	public class Template_Objects : Template_ObjectsExtender
	{
		public Template_Objects(DataRow dr) : base(dr)
		{
		}
		
		
		#region not-bindable
		
		/// <summary>
		/// Ids are hidden from the grid but remain readable and writable from code through these
		/// members.
		/// </summary>
		[Browsable(false)]
		public decimal OBJECT_ID { 
			get { return base.OBJECT_ID; } 
			set { base.OBJECT_ID = value; }
		}
		
		[Browsable(false)]
		public decimal PAGE_TEMPLATE_ID { 
			get { return base.PAGE_TEMPLATE_ID; } 
			set { base.PAGE_TEMPLATE_ID = value; }
		}
		
		[Browsable(false)]
		public decimal PAGE_ID { 
			get { return base.PAGE_ID; } 
			set { base.PAGE_ID = value; }
		}
		
		#endregion

		#region bindable


		[DisplayName("Object Name")]
		[Category("Parameters")]
		[Browsable(true)]
		[MaxLength(255)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string OBJECT_NAME { 
			get { return base.OBJECT_NAME; } 
			// CheckStringField runs before the write, so if it throws, the row keeps its old name
			// and no event fires. A successful set raises FireChangeNameEvent even when the new
			// name equals the old one.
			set { CheckStringField(GetType(), "OBJECT_NAME", value); base.OBJECT_NAME = value; FireChangeNameEvent();}
		}

		[DisplayName(".NET Object Name")]
		[Category("Parameters")]
		[Browsable(true)]
		[MaxLength(255)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string NET_OBJECT_NAME { 
			get { return base.NET_OBJECT_NAME; } 
 			// Same order as OBJECT_NAME: the check comes first, then the write, then the .NET-name
 			// event, which fires on every successful set.
 			set { CheckStringField(GetType(), "NET_OBJECT_NAME", value); base.NET_OBJECT_NAME = value; FireChangeNETNameEvent();}
		}

		[DisplayName("Object Type")]
		[Category("Parameters")]
		[Browsable(true)]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
		[ReferenceEditorAttribute("OBJECT_TYPE", "TYPE_NAME")]
		public string OBJECT_TYPE_ID { 
			// Converts the stored decimal id into display text: Rows.Find looks up that id by
			// primary key in the OBJECT_TYPE table of the same DataSet, and GetValuePresentation
			// turns the found row and the TYPE_NAME column into text. A DBNull id reads as 0 and
			// is looked up as 0.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["OBJECT_TYPE"].Rows.Find(base.OBJECT_TYPE_ID), "TYPE_NAME"); } 
 			// The grid's string is parsed with Convert.ToDecimal ("12" gives 12, null gives 0, and
 			// non-numeric text throws FormatException). The result goes to the override in
 			// Template_ObjectsExtender, which writes it only if ProcessObjectParameters accepts
 			// the change.
 			set { base.OBJECT_TYPE_ID = Convert.ToDecimal(value); }
		}

		[DisplayName("Description")]
		[Category("Parameters")]
		[Browsable(true)]
		[MaxLength(512)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string DESCRIPTION { 
			get { return base.DESCRIPTION; } 
			set { CheckStringField(GetType(), "DESCRIPTION", value); base.DESCRIPTION = value; }
		}

		[DisplayName("Default Format")]
		[Category("Parameters")]
		[Browsable(true)]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
		[ReferenceEditorAttribute("OBJECT_FORMAT", "FORMAT_NAME")]
		public string OBJECT_FORMAT_ID { 
			get { return GetValuePresentation(Row.Table.DataSet.Tables["OBJECT_FORMAT"].Rows.Find(base.OBJECT_FORMAT_ID), "FORMAT_NAME"); } 
 			// Unlike the object type, Template_ObjectsExtender does not override this accessor, so
 			// the parsed id is written straight to the row with no extra check and no event.
 			set { base.OBJECT_FORMAT_ID = Convert.ToDecimal(value); }
		}

		[DisplayName("Allow OnScreen")]
		[Category("Parameters")]
		[Browsable(true)]
		public bool allow_stage_edit { 
			get { return base.allow_stage_edit; } 
			set { base.allow_stage_edit = value; }
		}

		[DisplayName("Created")]
		[Category("Version")]
		[Browsable(true)]
		public DateTime CREATED { 
			// Without a setter, the grid shows this value as read-only.
			get { return base.CREATED; } 
		}

		[DisplayName("Modified")]
		[Category("Version")]
		[Browsable(true)]
		public DateTime MODIFIED { 
			get { return base.MODIFIED; } 
		}

		[DisplayName("Last Modified by")]
		[Category("Version")]
		[Browsable(true)]
		public string LAST_MODIFIED_BY { 
			// Looks up the user id in USERS and passes a name-joining expression, rather than a
			// single column, for GetValuePresentation to render.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY), "FIRST_NAME + ' ' + LAST_NAME"); } 
		}

		[DisplayName("Locked by")]
		[Category("Locking")]
		[Browsable(true)]
		public string LOCKED_BY { 
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY), "FIRST_NAME + ' ' + LAST_NAME"); } 
		}

		[DisplayName("Locked")]
		[Category("Locking")]
		[Browsable(true)]
		public DateTime LOCKED { 
			get { return base.LOCKED; } 
		}
		
		[DisplayName("Object Parameters")]
		[Category("Object Parameters")]
		[Browsable(true)]
		[Editor(typeof(ObjectParametersEditor), typeof(UITypeEditor))]
		public string Object_Parameters { 
			// The base getter returns the fixed text "Collection", and the base setter discards
			// whatever it is given, so edits made with ObjectParametersEditor are not stored
			// through this property.
			get { return base.Object_Parameters; } 
			set { base.Object_Parameters = value; }
		}
		
		[DisplayName("Enable ViewState")]
		[Category("ViewState")]
		[Browsable(true)]
		public bool ENABLE_VIEWSTATE { 
			get { return base.ENABLE_VIEWSTATE; } 
			// The comparison is taken before the write, so the object-parameters event fires only
			// on a real change. Setting the same value still writes the row, but nothing is
			// raised.
			set { bool changed = (base.ENABLE_VIEWSTATE != value); base.ENABLE_VIEWSTATE = value; if (changed) {FireChangeObjectParametersEvent();} }
		}
		
		[DisplayName("Custom Class")]
		[Category("Inheritance")]
		[Browsable(true)]
		[MaxLength(255)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public string control_custom_class { 
			get { return base.control_custom_class; } 
			// Trim is called before any check, so value must not be null. For example, "  MyCtl "
			// becomes "MyCtl"; if that equals the stored class, nothing is checked, written or
			// raised.
			set { string trimmedValue = value.Trim(); if (base.control_custom_class != trimmedValue) { 
			CheckStringField(GetType(), "control_custom_class", trimmedValue);
			base.control_custom_class = trimmedValue; FireChangeObjectParametersEvent();} }
		}
		
		[DisplayName("Disable Auto Data Binding")]
		[Category("Data Binding")]
		[Browsable(true)]
		public bool DISABLE_DATABIND { 
			get { return base.DISABLE_DATABIND; } 
			// Same change test as ENABLE_VIEWSTATE, and it raises the same object-parameters
			// event.
			set { bool changed = (base.DISABLE_DATABIND != value); base.DISABLE_DATABIND = value; if (changed) {FireChangeObjectParametersEvent();} }
		}
		#endregion
	}
}
