using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler
{
	/// <summary>
	/// Represents base class for a data element.
	/// </summary>
	public class ElementWrapperBase 
	{
		/// <summary>
		/// An integer identifier of the container object type.
		/// </summary>
		public const int PublishingContainerObjectTypeId = 2;
		
		/// <summary>
		/// An integer identifier of the form object type.
		/// </summary>
		public const int PublishingFormObjectTypeId = 9;

		/// <summary>
		/// The wrapped row. Every property reads and writes through it, so edits land directly in
		/// the row's DataSet.
		/// </summary>
		private DataRow dr;
		
		private string idColumn;
		
		private string nameColumn;
		
		/// <summary>
		/// A table name of a data element sql storage.
		/// </summary>
		private string sqlTableName;
		
		/// <summary>
		/// Never null: the constructor replaces a null array with an empty one.
		/// </summary>
		private string[] formatColumnNames;

		private bool allowPreview;
		
		/// <summary>
		/// Returns a string value which is generated from a data row and a template.
		/// The template is a list of column names and quoted literals separated by '+'.
		/// </summary>
		/// <param name="dr">a data row</param>
		/// <param name="presentationDescription">a template</param>
		/// <returns>a formatted string</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		internal static string GetValuePresentation(DataRow dr, string presentationDescription)
		{
			// A null row or an empty template gives an empty string, never null.
			StringBuilder result = new StringBuilder();
			if (!string.IsNullOrEmpty(presentationDescription) && dr != null)
			{
				// Parts are trimmed only for the column lookup, so spaces around a literal are
				// kept. For "FIRST_NAME + ' ' + LAST_NAME" with Ann and Lee, the middle part " ' '
				// " loses its quotes and becomes three spaces, giving "Ann   Lee".
				foreach (string part in presentationDescription.Split('+'))
				{
					if (dr.Table.Columns.IndexOf(part.Trim()) >= 0)
					{
						// A DBNull cell appends nothing, so a missing first or last name leaves
						// only the separator and the other name.
						result.Append(dr[part.Trim()]);
					}
					else
					{
						// A part that is not a column name is a literal. Every single quote in it
						// is removed, including quotes inside the text.
						result.Append(part.Replace("'", ""));
					}
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Called when a data element object type is changed.
		/// </summary>
		/// <param name="currentValue">a current element object type</param>
		/// <param name="newValue">a new element object type</param>
		/// <param name="objectId">an id of an element object</param>
		/// <param name="row">a data row</param>
		/// <returns><c>true</c> if the values were processed without errors</returns>
		protected static bool ProcessObjectParameters(decimal currentValue, decimal newValue, decimal objectId, DataRow row)
		{
			// A null row does nothing and counts as success.
			if (row!=null)
			{
				bool checkPresence = false;
				DataRow oldParametersRow = null;
				// Rows.Find below needs a primary key on CONTAINER and CONTENT_FORM; without one
				// it throws.
				DataTable containerTable = row.Table.DataSet.Tables["CONTAINER"];
				DataTable contentFormTable = row.Table.DataSet.Tables["CONTENT_FORM"];
				if (currentValue == PublishingContainerObjectTypeId)
				{
					// When the type stays a container, only a missing settings row needs the
					// dialog. When the type moves away from container, the old settings row is
					// dropped once the change is accepted (below).
					DataRow containerRow = containerTable.Rows.Find(objectId);
					if (newValue == PublishingContainerObjectTypeId)
					{
						checkPresence = containerRow == null;
					}
					else
					{
						oldParametersRow = containerRow;
					}
				}
				else if (currentValue == PublishingFormObjectTypeId)
				{
					DataRow formRow = contentFormTable.Rows.Find(objectId);
					if (newValue == PublishingFormObjectTypeId)
					{
						checkPresence = formRow == null;
					}
					else
					{
						oldParametersRow = formRow;
					}
				}

				// The dialog is shown when entering the container or form type from another type,
				// or when keeping that type but its settings row is missing.
				if (currentValue != PublishingContainerObjectTypeId && newValue == PublishingContainerObjectTypeId || 
					currentValue != PublishingFormObjectTypeId && newValue == PublishingFormObjectTypeId || 
					checkPresence) 
				{
					using (ChangeObjectParametersType dialog = new ChangeObjectParametersType())
					// Cancel returns false so the caller can reject the type change. A move to any
					// other type never reaches the dialog and returns true.
					if (System.Windows.Forms.DialogResult.OK == dialog.ShowDialog(row, newValue))
					{
						if (newValue == PublishingContainerObjectTypeId)
						{
							DataRow containerRow = containerTable.NewRow();
							containerRow["OBJECT_ID"] = objectId;
							containerRow["CONTENT_ID"] = dialog.comboContent.SelectedValue;
							// New container settings start with schedule dependence on and
							// rotation, security and archive display off.
							containerRow["SCHEDULE_DEPENDENCE"] = 1;
							containerRow["ROTATE_CONTENT"] = 0;
							containerRow["APPLY_SECURITY"] = 0;
							containerRow["SHOW_ARCHIVED"] = 0;
							containerTable.Rows.Add(containerRow);
						}
						else if (newValue == PublishingFormObjectTypeId)
						{
							DataRow formRow = contentFormTable.NewRow();
							formRow["OBJECT_ID"] = objectId;
							formRow["content_id"] = dialog.comboContent.SelectedValue;
							formRow["generate_update_script"] = (dialog.cbGenerateScript.Checked) ? 1 : 0;
							formRow["thank_you_page_id"] = dialog.comboSubmission.SelectedValue;
							// New forms default to language id 1, the same fallback the format
							// wrappers use for an empty NET_LANGUAGE_ID.
							formRow["NET_LANGUAGE_ID"] = 1;
							contentFormTable.Rows.Add(formRow);
						}
					}
					else
					{
						return false;
					}
				}
				// A cancelled dialog returned above and keeps the old settings row.
				if (oldParametersRow != null)
					oldParametersRow.Table.Rows.Remove(oldParametersRow);
			}
			return true;
		}

		/// <summary>
		/// Checks a string value by a data type.
		/// </summary>
		/// <param name="type">a wrapper type</param>
		/// <param name="propertyName">a property name</param>
		/// <param name="value">a value</param>
		protected static void CheckStringField(Type type, string propertyName, string value)
		{
			// Null and empty values are never length-checked.
			if (!string.IsNullOrEmpty(value))
			{
				// The property must exist on the given type, or the indexer returns null and this
				// line throws. Passing the runtime type makes the MaxLength of the visible derived
				// property apply.
				AttributeCollection attrs = TypeDescriptor.GetProperties(type)[propertyName].Attributes;
				MaxLengthAttribute att = (MaxLengthAttribute)attrs[typeof(MaxLengthAttribute)];
				// A property without MaxLength accepts any length. An over-long value throws
				// before the caller writes it.
				if (att != null && value.Length > att.MaxLength)
				{
					throw new ArgumentException(string.Format("Max length of the field: {0}\r\nCurrent length: {1}", att.MaxLength, value.Length));
				}
			}
		}
		
		/// <summary>
		/// Gets a data row.
		/// </summary>
		[Browsable(false)]
		public System.Data.DataRow Row
		{
			get
			{
				return dr;
			}
		}

		/// <summary>
		/// Gets a data set.
		/// </summary>
		[Browsable(false)]
		public System.Data.DataSet DataSet
		{
			get
			{
				// Requires a row that belongs to a table in a DataSet.
				return dr.Table.DataSet;
			}
		}
		
		/// <summary>
		/// Gets an id of a data element.
		/// </summary>
		[Browsable(false)]
		public decimal Id
		{
			get
			{
				// A DBNull id makes Convert.ToDecimal throw, unlike the subclasses, which map
				// DBNull to 0.
				return Convert.ToDecimal(dr[idColumn]);
			}
		}

		/// <summary>
		/// Gets or sets a name of a data element.
		/// </summary>
		[Browsable(false)]
		public string Name
		{
			get
			{
				return dr[nameColumn].ToString();
			}
			set
			{
				dr[nameColumn] = value;
			}
		}
		
		/// <summary>
		/// Gets a table name of a data element sql storage.
		/// </summary>
		[Browsable(false)]
		public string SqlTableName
		{
			get
			{
				return sqlTableName;
			}
		}

		/// <summary>
		/// Gets a table name of a data element data storage.
		/// </summary>
		[Browsable(false)]
		public string DataTableName
		{
			get
			{
				return dr.Table.TableName;
			}
		}
		
		/// <summary>
		/// Gets a collection of fields which should be formatted with a special format.
		/// </summary>
		[Browsable(false)]
		public StringCollection FormatColumnNames
		{
			get
			{
				// A new copy is built on each call, so callers cannot change the stored list.
				StringCollection result = new StringCollection();
				result.AddRange(formatColumnNames);
				return result;
			}
		}

		/// <summary>
		/// Gets <c>true</c> if data row can be previewed
		/// </summary>
		[Browsable(false)]
		public bool AllowPreview
		{
			get
			{
				return allowPreview;
			}
		}

		/// <summary>
		/// Represents data elements which can have a visual name.
		/// </summary>
		public event EventHandler OnChangeName;
		
		/// <summary>
		/// Represents data elements which can have a special type.
		/// </summary>
		public event EventHandler<ChangeObjectTypeEventArgs> OnChangeObjectType;

		/// <summary>
		/// Fired when a name of an element is changed.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangeNameEvent()
		{
			if (OnChangeName != null)
				OnChangeName(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Fired when an object type of a data element is changed.
		/// </summary>
		/// <param name="objectId">an element id</param>
		/// <param name="objectTypeId">an element object type id</param>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangeObjectTypeEvent(decimal objectId, decimal objectTypeId)
		{
			if (OnChangeObjectType != null)
				OnChangeObjectType(this, new ChangeObjectTypeEventArgs(objectId, objectTypeId));
		}

		/// <summary>
		/// Represents data elements which can have a visual NET name, such as a page or a template.
		/// </summary>
		public event EventHandler OnChangeNETName;
		/// <summary>
		/// Represents data elements which can have a real name and a file name, such as a template or a page.
		/// </summary>
		public event EventHandler OnChangePageFileName;
		/// <summary>
		/// Represents data elements which can have a folder name.
		/// </summary>
		public event EventHandler OnChangeFolderName;
		/// <summary>
		/// Represents data elements whose folder name can be changed to empty.
		/// </summary>
		public event EventHandler OnChangeFolderNameToEmpty;
		/// <summary>
		/// Represents data elements whose folder name can be changed from empty.
		/// </summary>
		public event EventHandler OnChangeFolderNameFromEmpty;
		/// <summary>
		/// Represents data elements which can have special properties.
		/// </summary>
		public event EventHandler OnChangePageProperty;

		/// <summary>
		/// Represents data elements which can have fields to store additional parameters.
		/// </summary>
		public event EventHandler OnChangeObjectParameters;

		/// <summary>
		/// Fired when the .NET name of an element is changed.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangeNETNameEvent()
		{
			if (OnChangeNETName != null)
				OnChangeNETName(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fired when the real name of an element is changed.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangePageFileNameEvent()
		{
			if (OnChangePageFileName != null)
				OnChangePageFileName(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Fired when a folder name of an element is changed.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangeFolderNameEvent()
		{
			if (OnChangeFolderName != null)
				OnChangeFolderName(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Fired when a folder name of an element has been changed to empty.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangeFolderNameToEmptyEvent()
		{
			if (OnChangeFolderNameToEmpty != null)
				OnChangeFolderNameToEmpty(this, EventArgs.Empty);
		}
		
		/// <summary>
		/// Fired when a folder name of an element has been changed from empty name.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangeFolderNameFromEmptyEvent()
		{
			if (OnChangeFolderNameFromEmpty != null)
				OnChangeFolderNameFromEmpty(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fired when any special element parameter is changed.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		protected void FireChangePagePropertyEvent()
		{
			if (OnChangePageProperty != null)
				OnChangePageProperty(this, EventArgs.Empty);
		}

		/// <summary>
		/// Fired when any additional element parameter is changed.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
		public void FireChangeObjectParametersEvent()
		{
			if (OnChangeObjectParameters != null)
				OnChangeObjectParameters(this, EventArgs.Empty);
		}

		/// <summary>
		/// Initializes a new instance of <see cref="ElementWrapperBase"/>.
		/// </summary>
		/// <param name="dr">a data row</param>
		/// <param name="idColumn">an id column name</param>
		/// <param name="nameColumn">a name of a data element</param>
		/// <param name="sqlTableName">a table name of a data element sql storage</param>
		/// <param name="formatColumnNames">a collection of fields which should use the special formatting</param>
		/// <param name="allowPreview">allow to previews</param>
		public ElementWrapperBase(DataRow dr, string idColumn, string nameColumn, string sqlTableName, string[] formatColumnNames, bool allowPreview)
		{
			this.dr = dr;
			this.idColumn = idColumn;
			this.nameColumn = nameColumn;
			this.sqlTableName = sqlTableName;
			// Null becomes an empty array, so FormatColumnNames never has to check for null.
			this.formatColumnNames = (formatColumnNames!=null) ? formatColumnNames : new string[0];
			this.allowPreview = allowPreview;
		}
	}
}
