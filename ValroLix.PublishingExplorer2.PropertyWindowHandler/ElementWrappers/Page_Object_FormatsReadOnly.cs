using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Represents a data element "Page_Object_Formats"
	/// </summary>
	public class Page_Object_FormatsReadOnly : Page_Object_FormatsExtender
	{
		/// <summary>
		/// Gets the value of field "OBJECT_FORMAT_ID"
		/// </summary>
		[Browsable(false)]
		public decimal OBJECT_FORMAT_ID
		{
			// Getter-only members make the grid show every field as read-only, whatever editors
			// are attached.
			get
			{
				return base.OBJECT_FORMAT_ID;
			}
		}
		
		/// <summary>
		/// Gets the value of field "OBJECT_ID"
		/// </summary>
		[Browsable(false)]
		public decimal OBJECT_ID
		{
			get
			{
				return base.OBJECT_ID;
			}
		}
		
		/// <summary>
		/// Gets the value of field "Presentation"
		/// </summary>
		[Browsable(false)]
		public string Presentation
		{
			get
			{
				return base.Presentation;
			}
		}
		
		/// <summary>
		/// Gets the value of field "Code_Behind"
		/// </summary>
		[Browsable(false)]
		public string Code_Behind
		{
			get
			{
				return base.Code_Behind;
			}
		}
		
		/// <summary>
		/// Gets the value of field "FORMAT_NAME"
		/// </summary>
		[MaxLength(255)]
		[Category("Parameters")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[DisplayName("Format Name")]
		public string FORMAT_NAME
		{
			get
			{
				return base.FORMAT_NAME;
			}
		}
		
		/// <summary>
		/// Gets the value of field "NET_FORMAT_NAME"
		/// </summary>
		[DisplayName(".NET Format Name")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(255)]
		[Category("Parameters")]
		[Browsable(true)]
		public string NET_FORMAT_NAME
		{
			get
			{
				return base.NET_FORMAT_NAME;
			}
		}
		
		/// <summary>
		/// Gets the value of field "NET_LANGUAGE_ID"
		/// </summary>
		[Browsable(true)]
		[Category("Parameters")]
		[DisplayName(".NET Language")]
		public string NET_LANGUAGE_ID
		{
			get
			{
				// Unlike the editable wrapper, no ReferenceEditor is attached, so the language
				// appears only as its name.
				return GetValuePresentation(Row.Table.DataSet.Tables["NET_LANGUAGES"].Rows.Find(base.NET_LANGUAGE_ID), "NET_LANGUAGE_NAME");
			}
		}
		
		/// <summary>
		/// Gets the value of field "DESCRIPTION"
		/// </summary>
		[Category("Parameters")]
		[Browsable(true)]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[MaxLength(512)]
		[DisplayName("Description")]
		public string DESCRIPTION
		{
			get
			{
				return base.DESCRIPTION;
			}
		}
		
		/// <summary>
		/// Gets the value of field "CREATED"
		/// </summary>
		[Category("Version")]
		[Browsable(true)]
		[DisplayName("Created")]
		public DateTime CREATED
		{
			get
			{
				return base.CREATED;
			}
		}
		
		/// <summary>
		/// Gets the value of field "MODIFIED"
		/// </summary>
		[Category("Version")]
		[Browsable(true)]
		[DisplayName("Modified")]
		public DateTime MODIFIED
		{
			get
			{
				return base.MODIFIED;
			}
		}
		
		/// <summary>
		/// Gets the value of field "LAST_MODIFIED_BY"
		/// </summary>
		[Category("Version")]
		[Browsable(true)]
		[DisplayName("Last Modified by")]
		public string LAST_MODIFIED_BY
		{
			get
			{
				return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY), "FIRST_NAME + ' ' + LAST_NAME");
			}
		}
		
		/// <summary>
		/// Gets the value of field "LOCKED_BY"
		/// </summary>
		[Category("Locking")]
		[Browsable(true)]
		[DisplayName("Locked by")]
		public string LOCKED_BY
		{
			get
			{
				// An unlocked row has LOCKED_BY 0, which normally finds no user and so shows an
				// empty string.
				return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY), "FIRST_NAME + ' ' + LAST_NAME");
			}
		}
		
		/// <summary>
		/// Gets the value of field "LOCKED"
		/// </summary>
		[DisplayName("Locked")]
		[Category("Locking")]
		[Browsable(true)]
		public DateTime LOCKED
		{
			get
			{
				return base.LOCKED;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of <see cref="Page_Object_Formats"></see>
		/// </summary>
		public Page_Object_FormatsReadOnly(System.Data.DataRow dr) : base(dr) 
		{
		}
	}
}
