/*
 * Wraps one page DataRow so that a property grid can show and edit it. Each public property hides
 * a member of the same name on the base with `new`, and its attributes decide whether the grid
 * shows it, under which category and label, and with which editor. Editable string setters call
 * CheckStringField first, then write through the base, then fire a change event. Reference columns
 * are shown by name: the stored key is looked up in a sibling table of the row's DataSet. Version
 * and locking fields have no setter, so the grid shows them read-only.
 */
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    public class Template_Pages : Template_PagesExtender
    {
        public Template_Pages(DataRow dr) : base(dr) { }
		
		/// <summary>
		/// Browsable(false) keeps the key columns out of the grid, but code can still read and set
		/// them through this wrapper.
		/// </summary>
		[ Browsable(false) ]
		public new decimal PAGE_ID { 
			get { return base.PAGE_ID; }
			set { base.PAGE_ID = value; }
		}
		[ Browsable(false) ]
		public new decimal PAGE_TEMPLATE_ID { 
			get { return base.PAGE_TEMPLATE_ID; }
			set { base.PAGE_TEMPLATE_ID = value; }
		}
        [ Browsable(true) ]
        [Category("Parameters")] [DisplayName("Page Name")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [MaxLength(255)]
        public new string PAGE_NAME 
		{ 
			get { return base.PAGE_NAME; }
            set 
			{
                // This check runs before the write, so a check that throws leaves the row as it
                // was and fires no event.
                CheckStringField(GetType(), "PAGE_NAME", value);
                base.PAGE_NAME = value; 
                // The event fires after the write, so a handler that reads PAGE_NAME sees the new
                // value.
                FireChangeNameEvent();
            }
		}

		[ Browsable(true) ] 
        [Category("Parameters")] [DisplayName("Filename")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MaxLength(255)]
		public new string PAGE_FILENAME 
		{ 
			get { return base.PAGE_FILENAME; }
            set 
			{
                CheckStringField(GetType(), "PAGE_FILENAME", value);
                base.PAGE_FILENAME = value; 
                FireChangePageFileNameEvent();
            }
		}

		[ Browsable(true) ] 
		[Category("Parameters")] [DisplayName("Folder Name")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MaxLength(1024)]
		public new string page_folder 
		{ 
			get { return base.page_folder; }
            set 
			{
                CheckStringField(GetType(), "page_folder", value);
                // The old value is captured before the write because the event chosen below
                // depends on both the old and the new value.
                string oldValue = base.page_folder;
                base.page_folder = value;

                // Null and "" both count as empty. For example, "img" to "" fires the to-empty
                // event, "" to "img" fires the from-empty event, and "img" to "css" fires the
                // rename event. "img" to "img", or null to "", fires nothing. The comparison is
                // ordinal and case-sensitive, so "Img" to "img" counts as a rename.
                if (!string.IsNullOrEmpty(oldValue) && string.IsNullOrEmpty(value))
                    FireChangeFolderNameToEmptyEvent();
				else if (string.IsNullOrEmpty(oldValue) && !string.IsNullOrEmpty(value))
					FireChangeFolderNameFromEmptyEvent();
				else if (!string.IsNullOrEmpty(oldValue) && !string.IsNullOrEmpty(value) && !oldValue.Equals(value))
					FireChangeFolderNameEvent();
            }
		}

		[ Browsable(true) ] 
		[Category("Parameters")] [DisplayName("Description")] [Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[MaxLength(512)]
		public new string DESCRIPTION 
		{ 
			get { return base.DESCRIPTION; }
            set 
			{
                // Description is checked and written like the other Parameters strings, but no
                // change event follows.
                CheckStringField(GetType(), "DESCRIPTION", value);
                base.DESCRIPTION = value; 
            }
		}



		[ Browsable(true) ] 
		[Category("Caching")] [DisplayName("Set Last Modified Header")]
		public new bool SET_LAST_MODIFIED_HEADER 
		{ 
			get { return base.SET_LAST_MODIFIED_HEADER; }
            // This event fires on every set, even when the value is unchanged. The same holds for
            // the other caching, trace and ViewState setters.
            set { base.SET_LAST_MODIFIED_HEADER = value; FireChangePagePropertyEvent(); }
		}

		[ Browsable(true) ]
		[Category("Caching")] [DisplayName("Caching")]
		public new decimal PROXY_CACHE 
		{ 
			get { return base.PROXY_CACHE; }
            set { base.PROXY_CACHE = value; FireChangePagePropertyEvent(); }
		}

 		[ Browsable(true) ] 
		[Category("Caching")] [DisplayName("Caching expires in")]
        public new decimal CACHE_HOURS
		{ 
			get { return base.CACHE_HOURS; }
            set { base.CACHE_HOURS = value; FireChangePagePropertyEvent(); }
		}



		[ Browsable(true) ]
		[Category("Regional and Language Settings")] [DisplayName("Charset")]
		[ReferenceEditor ("CHARSET", "CHARSET_NAME") , Editor(typeof(ReferenceEditor) , typeof(System.Drawing.Design.UITypeEditor) )]
		public string CHARSET 
		{ 
			// Rows.Find searches by primary key, so the row's table must sit in a DataSet that
			// holds a CHARSET table with a primary key. The grid shows the CHARSET_NAME of the
			// matching row, not the stored code.
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["CHARSET"].Rows.Find(base.CHARSET),"CHARSET_NAME");}
            // The getter returns a name, but the setter stores whatever value it is given as the
            // charset key.
            set { base.CHARSET = System.Convert.ToString(value); FireChangePagePropertyEvent(); }
		}

		[ Browsable(true) ]
		[Category("Regional and Language Settings")] [DisplayName("Locale")]
		[ReferenceEditor ("LOCALE", "LOCALE_NAME"), Editor(typeof(ReferenceEditor) , typeof(System.Drawing.Design.UITypeEditor) )]
		public string LOCALE 
		{ 
			get { return GetValuePresentation( base.Row.Table.DataSet.Tables["LOCALE"].Rows.Find(base.LOCALE),"LOCALE_NAME");}
            // The value is converted with Convert.ToDecimal, so it must be the numeric LOCALE key.
            // A locale name such as the getter returns would throw FormatException.
            set { base.LOCALE = System.Convert.ToDecimal(value); FireChangePagePropertyEvent(); }
		}



		[ Browsable(true) ]
		[Category("Trace")] [DisplayName("Generate Page Trace")]
		public new bool GENERATE_TRACE 
		{ 
			get { return base.GENERATE_TRACE; }
            set { base.GENERATE_TRACE = value; FireChangePagePropertyEvent(); }
		}



		[ Browsable(true) ] 
		[Category("Version")] [DisplayName("Created")]
        public new System.DateTime CREATED 
        { 
			// This property is getter-only, so the grid shows it read-only. The same holds for
			// every property in the Version and Locking categories.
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
			// The stored user id is looked up in the USERS table. The string passed names
			// FIRST_NAME and LAST_NAME joined by a space.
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
            set { base.ENABLE_VIEWSTATE = value; FireChangePagePropertyEvent(); }
		}

		[ Browsable(true) ]
		[MaxLength(255)]
        [Category("Inheritance")] [DisplayName("Custom Class")]
		[Editor(typeof(StringEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string page_custom_class 
		{ 
			get { return base.page_custom_class; }
			set 
			{
				// The value is trimmed before the comparison. With "MyPage" stored, a set of "
				// MyPage " equals it after trimming, so there is no check, no write and no event.
				// Only a real change is checked, stored in trimmed form and announced.
				string trimmedValue = value.Trim();
				if (base.page_custom_class != trimmedValue)
				{
					CheckStringField(GetType(), "page_custom_class", trimmedValue);
					base.page_custom_class = trimmedValue;
					FireChangePagePropertyEvent();
				}
			}
		}
    }
}
