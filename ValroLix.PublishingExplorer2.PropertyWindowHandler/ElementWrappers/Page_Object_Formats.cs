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
	public class Page_Object_Formats : Page_Object_FormatsExtender
	{
		/// <summary>
		/// Gets or sets the value of field "OBJECT_FORMAT_ID"
		/// </summary>
		[Browsable(false)]
		public decimal OBJECT_FORMAT_ID
		{
			// Public members hide the protected base members of the same name. Calls to base here
			// reach the Extender's versions, including its language fallback.
			get
			{
				return base.OBJECT_FORMAT_ID;
			}
			set
			{
				base.OBJECT_FORMAT_ID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "OBJECT_ID"
		/// </summary>
		[Browsable(false)]
		public decimal OBJECT_ID
		{
			get
			{
				return base.OBJECT_ID;
			}
			set
			{
				base.OBJECT_ID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "Presentation"
		/// </summary>
		[Browsable(false)]
		public string Presentation
		{
			get
			{
				return base.Presentation;
			}
			set
			{
				base.Presentation = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "Code_Behind"
		/// </summary>
		[Browsable(false)]
		public string Code_Behind
		{
			get
			{
				return base.Code_Behind;
			}
			set
			{
				base.Code_Behind = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "FORMAT_NAME"
		/// </summary>
		[MaxLength(255)]
		[Browsable(true)]
		[Category("Parameters")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		[DisplayName("Format Name")]
		public string FORMAT_NAME
		{
			get
			{
				return base.FORMAT_NAME;
			}
			set
			{
				// The check runs before the write so an over-long name never reaches the row. The
				// event is raised after the write so handlers read the new name.
				CheckStringField(this.GetType(), "FORMAT_NAME", value);
				base.FORMAT_NAME = value;
				FireChangeNameEvent();
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "NET_FORMAT_NAME"
		/// </summary>
		[DisplayName(".NET Format Name")]
		[MaxLength(255)]
		[Browsable(true)]
		[Category("Parameters")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string NET_FORMAT_NAME
		{
			get
			{
				return base.NET_FORMAT_NAME;
			}
			set
			{
				CheckStringField(this.GetType(), "NET_FORMAT_NAME", value);
				// Same order as FORMAT_NAME, but the .NET name event is raised instead of the name
				// event.
				base.NET_FORMAT_NAME = value;
				FireChangeNETNameEvent();
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "NET_LANGUAGE_ID"
		/// </summary>
		[Browsable(true)]
		[Category("Parameters")]
		[DisplayName(".NET Language")]
		[ReferenceEditor("NET_LANGUAGES", "NET_LANGUAGE_NAME")]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
		public string NET_LANGUAGE_ID
		{
			get
			{
				// Shows the language name rather than the id. An id with no NET_LANGUAGES row
				// gives an empty string.
				return GetValuePresentation(Row.Table.DataSet.Tables["NET_LANGUAGES"].Rows.Find(base.NET_LANGUAGE_ID), "NET_LANGUAGE_NAME");
			}
			set
			{
				// The editor supplies an id as a string. Text that is not a number makes
				// Convert.ToDecimal throw, and the row keeps its old value.
				base.NET_LANGUAGE_ID = Convert.ToDecimal(value);
			}
		}
		
		/// <summary>
		/// Gets or sets the value of field "DESCRIPTION"
		/// </summary>
		[Category("Parameters")]
		[MaxLength(512)]
		[Browsable(true)]
		[DisplayName("Description")]
		[Editor(typeof(StringEditor), typeof(UITypeEditor))]
		public string DESCRIPTION
		{
			get
			{
				return base.DESCRIPTION;
			}
			set
			{
				// The limit is 512, taken from MaxLength above. No event is raised for description
				// changes.
				CheckStringField(this.GetType(), "DESCRIPTION", value);
				base.DESCRIPTION = value;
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
				// A user id of 0 or one not present in USERS shows as an empty string.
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
				return GetValuePresentation(Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY), "FIRST_NAME + ' ' + LAST_NAME");
			}
		}
		
		/// <summary>
		/// Gets the value of field "LOCKED"
		/// </summary>
		[Category("Locking")]
		[Browsable(true)]
		[DisplayName("Locked")]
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
		public Page_Object_Formats(System.Data.DataRow dr) : base(dr) 
		{
		}
	}
}
