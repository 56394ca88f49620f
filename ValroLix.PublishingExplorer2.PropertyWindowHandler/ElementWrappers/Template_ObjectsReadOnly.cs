/*
 * Shows an object-template row in the property grid with every field read-only. It uses the same
 * labels and categories as Template_Objects, but each public member only has a getter. The getters
 * read through the same protected row accessors, so values and DBNull defaults match the editable
 * wrapper. Because it derives from Template_ObjectsExtender, Overridden is still available. None
 * of its public members reaches a setter, check or change event.
 */
using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Drawing.Design;
using System.ComponentModel;
 
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Each member hides an accessor from Template_ObjectsBase. A caller holding this object as a
	/// base type sees the protected virtual members instead.
	/// </summary>
	public class Template_ObjectsReadOnly : Template_ObjectsExtender
	{
		public Template_ObjectsReadOnly(DataRow dr) : base(dr)
		{
		}
		
		
		#region not-bindable
		
		[Browsable(false)]
		public decimal OBJECT_ID { 
			get { return base.OBJECT_ID; } 
		}
		
		[Browsable(false)]
		public decimal PAGE_TEMPLATE_ID { 
			get { return base.PAGE_TEMPLATE_ID; } 
		}
		
		[Browsable(false)]
		public decimal PAGE_ID { 
			get { return base.PAGE_ID; } 
		}
		
		#endregion

		#region bindable
		
		[DisplayName("Object Name")]
		[Category("Parameters")]
		[Browsable(true)]
		[MaxLength(255)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string OBJECT_NAME { 
			// The editor attribute stays, but with no setter the grid cannot commit a new value.
			get { return base.OBJECT_NAME; } 
		}
		
		[DisplayName(".NET Object Name")]
		[Category("Parameters")]
		[Browsable(true)]
		[MaxLength(255)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string NET_OBJECT_NAME { 
			get { return base.NET_OBJECT_NAME; } 
		}
		
		[DisplayName("Object Type")]
		[Category("Parameters")]
		[Browsable(true)]
		public string OBJECT_TYPE_ID { 
			// Same lookup as the editable wrapper: the id is found in OBJECT_TYPE and rendered via
			// TYPE_NAME. The reference editor is left off because there is nothing to write back.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["OBJECT_TYPE"].Rows.Find(base.OBJECT_TYPE_ID), "TYPE_NAME"); } 
		}
		
		[DisplayName("Description")]
		[Category("Parameters")]
		[Browsable(true)]
		[MaxLength(512)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string DESCRIPTION { 
			get { return base.DESCRIPTION; } 
		}
		
		[DisplayName("Default Format")]
		[Category("Parameters")]
		[Browsable(true)]
		public string OBJECT_FORMAT_ID { 
			// Rendered the same way from OBJECT_FORMAT and FORMAT_NAME, again without a reference
			// editor.
			get { return GetValuePresentation(Row.Table.DataSet.Tables["OBJECT_FORMAT"].Rows.Find(base.OBJECT_FORMAT_ID), "FORMAT_NAME"); } 
		}
		
		[DisplayName("Allow OnScreen")]
		[Category("Parameters")]
		[Browsable(true)]
		public bool allow_stage_edit { 
			get { return base.allow_stage_edit; } 
		}
		
		[DisplayName("Created")]
		[Category("Version")]
		[Browsable(true)]
		public DateTime CREATED { 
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
			get { return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY), "FIRST_NAME + ' ' + LAST_NAME"); } 
		}
		
		[DisplayName("Locked by")]
		[Category("Locking")]
		[Browsable(true)]
		public string LOCKED_BY { 
			// Joins the lock holder's first and last name from USERS. A row with no lock reads id
			// 0 for the lookup.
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
			// Always shows the constant "Collection" from the base getter. The editor can open it,
			// but no setter exists to receive a result.
			get { return base.Object_Parameters; } 
		}
		
		[DisplayName("Enable ViewState")]
		[Category("ViewState")]
		[Browsable(true)]
		public bool ENABLE_VIEWSTATE { 
			get { return base.ENABLE_VIEWSTATE; } 
		}
		
		[DisplayName("Custom Class")]
		[Category("Inheritance")]
		[Browsable(true)]
		public string control_custom_class { 
			// Shows the stored class as it is; trimming only happens in the editable wrapper's
			// setter.
			get { return base.control_custom_class; } 
		}
		
		[DisplayName("Disable Auto Data Binding")]
		[Category("Data Binding")]
		[Browsable(true)]
		public bool DISABLE_DATABIND { 
			get { return base.DISABLE_DATABIND; } 
		}
		#endregion
	}
}
