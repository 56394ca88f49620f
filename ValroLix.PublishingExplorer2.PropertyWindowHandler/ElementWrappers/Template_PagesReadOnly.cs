/*
 * Presents the same page DataRow columns as the editable page wrapper, but every property has only
 * a getter, so the property grid lets the user look at a page without changing it. It uses the
 * same categories, labels and hidden key columns. Charset, locale and user columns are turned into
 * display names by looking up the stored key in sibling tables of the row's DataSet. No property
 * calls CheckStringField or fires a change event.
 */
using System.ComponentModel;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    public class Template_PagesReadOnly : Template_PagesExtender
    {
        public Template_PagesReadOnly(DataRow dr): base(dr) { }
		
		/// <summary>
		/// The key columns stay hidden, and here they also lose their setters, so not even code can
		/// change them through this wrapper.
		/// </summary>
		[ Browsable(false) ]
		public new decimal PAGE_ID { 
			get { return base.PAGE_ID; }
		}
		[ Browsable(false) ]
		public new decimal PAGE_TEMPLATE_ID { 
			get { return base.PAGE_TEMPLATE_ID; }
		}
        [ Browsable(true) ]
        [Category("Parameters")] [DisplayName("Page Name")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MaxLength(255)]
        public new string PAGE_NAME 
		{ 
			get { return base.PAGE_NAME; }
		}



		[ Browsable(true) ] 
		[Category("Parameters")] [DisplayName("Filename")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MaxLength(255)]
		public new string PAGE_FILENAME 
		{ 
			get { return base.PAGE_FILENAME; }
		}

		[ Browsable(true) ] 
		[Category("Parameters")] [DisplayName("Folder Name")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MaxLength(1024)]
		public new string page_folder 
		{ 
			get { return base.page_folder; }
		}

		[ Browsable(true) ] 
		[Category("Parameters")] [DisplayName("Description")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MaxLength(512)]
		public new string DESCRIPTION 
		{ 
			get { return base.DESCRIPTION; }
		}



		[ Browsable(true) ] 
		[Category("Caching")] [DisplayName("Set Last Modified Header")]
		public new bool SET_LAST_MODIFIED_HEADER 
		{ 
			get { return base.SET_LAST_MODIFIED_HEADER; }
		}

		[ Browsable(true) ]
		[Category("Caching")] [DisplayName("Caching")]
		public new decimal PROXY_CACHE 
		{ 
			get { return base.PROXY_CACHE; }
		}

 		[ Browsable(true) ] 
		[Category("Caching")] [DisplayName("Caching expires in")]
        public new decimal CACHE_HOURS
		{ 
			get { return base.CACHE_HOURS; }
		}



		/// <summary>
		/// There is no ReferenceEditor attribute here, unlike the editable wrapper, so the grid
		/// only shows the resolved name.
		/// </summary>
		[ Browsable(true) ]
		[Category("Regional and Language Settings")] [DisplayName("Charset")]
		public string CHARSET 
		{ 
			// Rows.Find needs a CHARSET table with a primary key in the row's DataSet. The result
			// shown is that row's CHARSET_NAME.
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["CHARSET"].Rows.Find(base.CHARSET),"CHARSET_NAME");}
		}

		[ Browsable(true) ]
		[Category("Regional and Language Settings")] [DisplayName("Locale")]
		public string LOCALE 
		{ 
			// The numeric locale key is resolved the same way, against the LOCALE table and its
			// LOCALE_NAME column.
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["LOCALE"].Rows.Find(base.LOCALE),"LOCALE_NAME");}
		}



		[ Browsable(true) ]
		[Category("Trace")] [DisplayName("Generate Page Trace")]
		public new bool GENERATE_TRACE 
		{ 
			get { return base.GENERATE_TRACE; }
		}



		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Created")]
        public new System.DateTime CREATED 
        { 
			get { return base.CREATED; }
		}

		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Modified")]
        public new System.DateTime MODIFIED 
        { 
			get { return base.MODIFIED; }
		}

		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Last Modified by")]
		public string LAST_MODIFIED_BY 
		{ 
			// The user id is resolved through the USERS table into first and last name joined by a
			// space. LAST_ASSEMBLED_BY and LOCKED_BY use the same lookup.
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY),"FIRST_NAME + ' ' + LAST_NAME");}
		}

		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Assembled")]
        public new System.DateTime ASSEMBLED 
        { 
			get { return base.ASSEMBLED; }
		}

		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Last Assembled by")]
		public string LAST_ASSEMBLED_BY 
		{ 
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_ASSEMBLED_BY),"FIRST_NAME + ' ' + LAST_NAME");}
		}

		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Need reassemble")]
		public new bool REASSEMBLE
		{ 
			get { return base.REASSEMBLE; }
		}



		[ Browsable(true) ] 
		[Category("Locking")] [DisplayName("Locked by")]
		public string LOCKED_BY 
		{ 
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY),"FIRST_NAME + ' ' + LAST_NAME");}
		}
			
		[ Browsable(true) ] 
		[Category("Locking")] [DisplayName("Locked")]
        public new System.DateTime LOCKED 
        { 
			get { return base.LOCKED; }
		}


		[ Browsable(true) ]
		[Category("ViewState")] [DisplayName("Enable ViewState")]
		public new bool ENABLE_VIEWSTATE 
		{ 
			get { return base.ENABLE_VIEWSTATE; }
		}

		/// <summary>
		/// The MaxLength and Editor attributes of the editable wrapper are left off, because no
		/// value can be entered here.
		/// </summary>
		[ Browsable(true) ]
        [Category("Inheritance")] [DisplayName("Custom Class")]
		public new string page_custom_class 
		{ 
			get { return base.page_custom_class; }
		}
    }
}
