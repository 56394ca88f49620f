using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    /// <summary>
    /// Класс-расширитель строк для таблицы Template_Object_Formats. 
    /// </summary>    
    public class Template_Object_Formats : Template_Object_FormatsExtender
    {    /// <summary>
		/// Базовый конструктор в котором происходит вызов конструктора базового класса ElementWrapper с параметром row(DataRow)<br>
		/// </summary>
		public Template_Object_Formats(DataRow dr) : base(dr)
		{
        }

		/// <summary>
		/// Свойство (поле OBJECT_FORMAT_ID) для доступа к данным строки<br>
		/// NOT NULL | Primary Key | Номер записи<br>
		/// </summary>

		[Browsable(false)]
		public new decimal OBJECT_FORMAT_ID
        {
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
		/// Свойство (поле OBJECT_ID) для доступа к данным строки<br>
		/// NOT NULL | | Номер шаблона-владельца<br>
		/// </summary>

		[Browsable(false)]
		public new decimal OBJECT_ID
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
		/// Свойство (поле Presentation) для доступа к данным строки<br>
		/// NULL | | Общий вид представления описания данных дизайнера<br>
		/// </summary>

		[Browsable(false)]
		public new string Presentation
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
		/// Свойство (поле Code_Behind) для доступа к данным строки<br>
		/// NULL | | Клиентский код на языке программирования<br>
		/// </summary>

		[Browsable(false)]
		public new string Code_Behind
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
		/// Свойство (поле FORMAT_NAME) для доступа к данным строки<br>
		/// NOT NULL | | Наименование формата<br>
		/// </summary>

		[Browsable(true)]
        [MaxLength(255)]
        [DisplayName("Format Name")]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string FORMAT_NAME
        {
            get
            {
                return base.FORMAT_NAME;
			} 
            set 
            {
                // The length check runs before the row is written, so a value that fails
                // CheckStringField leaves the column unchanged and raises no event.
                CheckStringField(GetType(), "FORMAT_NAME", value);
                base.FORMAT_NAME = value;
                // The name-change event fires only after the new value is in the row, so listeners
                // that read FORMAT_NAME back see the edited text.
                FireChangeNameEvent();
            }
        }

		/// <summary>
		/// Свойство (поле NET_FORMAT_NAME) для доступа к данным строки<br>
		/// NULL | | Имя формата .NET<br>
		/// </summary>

		[Browsable(true)]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
        [MaxLength(255)]
        [DisplayName(".NET Format Name")]
        [Category("Parameters")]
        public new string NET_FORMAT_NAME
        {
            get
            {
                return base.NET_FORMAT_NAME;
			} 
            set 
            {
                // Same order as FORMAT_NAME: validate against the 255 limit, write the row, then
                // notify.
                CheckStringField(GetType(), "NET_FORMAT_NAME", value);
                base.NET_FORMAT_NAME = value;
                // This raises the .NET-name event, not the name event, so listeners can tell the
                // two name edits apart.
                FireChangeNETNameEvent();
            }
        }

		/// <summary>
		/// Свойство (поле NET_LANGUAGE_ID) для доступа к данным строки<br>
		/// NULL |  | Внешний ключ таблицы NET_LANGUAGES<br>
        /// Эта запись ссылается на NET_LANGUAGES.NET_LANGUAGE_ID<br>
		/// </summary>

		[Browsable(true)]
        [ReferenceEditor("NET_LANGUAGES", "NET_LANGUAGE_NAME")]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
		[DisplayName(".NET Language")]
        [Category("Parameters")]
		public new string NET_LANGUAGE_ID
        {
            get
            {
                // Rows.Find needs a primary key on NET_LANGUAGES; a null column reads back as 0,
                // so the lookup is done with 0 rather than DBNull.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["NET_LANGUAGES"].Rows.Find(base.NET_LANGUAGE_ID), @"NET_LANGUAGE_NAME");
			} 
            set 
            {
                // The reference editor hands back the key as a string; Convert.ToDecimal throws on
                // text that is not a number, and the row keeps its old value.
                base.NET_LANGUAGE_ID = Convert.ToDecimal(value);
			}
        }

		/// <summary>
		/// Свойство (поле DESCRIPTION) для доступа к данным строки<br>
		/// NULL | | Описание<br>
		/// </summary>

		[Browsable(true)]
        [MaxLength(512)]
        [DisplayName("Description")]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string DESCRIPTION
        {
            get
            {
                return base.DESCRIPTION;
			} 
            set 
            {
                // Description is checked against its own 512 limit and raises no change event.
                CheckStringField(GetType(), "DESCRIPTION", value);
                base.DESCRIPTION = value;
			}
        }

		/// <summary>
		/// Свойство (поле CREATED) для доступа к данным строки<br>
		/// NULL | | Дата создания записи<br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Created")]
        [Category("Version")]
		public new DateTime CREATED
        {
            get
            {
                // A null CREATED column shows as DateTime.MinValue, because the base getter maps
                // DBNull to that value.
                return base.CREATED;
			} 
		}

		/// <summary>
		/// Свойство (поле MODIFIED) для доступа к данным строки<br>
		/// NULL | | Дата последнего редактирования записи<br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Modified")]
        [Category("Version")]
		public new DateTime MODIFIED
        {
            get
            {
                return base.MODIFIED;
			} 
		}

		/// <summary>
		/// Свойство (поле LAST_MODIFIED_BY) для доступа к данным строки<br>
		/// NULL | | Пользователь, осуществивший последнее редактирование записи<br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Last Modified by")]
        [Category("Version")]
		public new string LAST_MODIFIED_BY
        {
            get
            {
                // The display expression joins first and last name, so a user row shows as "first
                // last" instead of its key.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LAST_MODIFIED_BY), @"FIRST_NAME + ' ' + LAST_NAME");
			} 
		}

		/// <summary>
		/// Свойство (поле LOCKED_BY) для доступа к данным строки<br>
		/// NULL | | Пользователь, осуществивший блокировку записи<br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Locked by")]
        [Category("Locking")]
		public new string LOCKED_BY
        {
            get
            {
                return GetValuePresentation(
					Row.Table.DataSet.Tables["USERS"].Rows.Find(base.LOCKED_BY), @"FIRST_NAME + ' ' + LAST_NAME");
			} 
		}

		/// <summary>
		/// Свойство (поле LOCKED) для доступа к данным строки<br>
		/// NULL | | Время блокировки записи<br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Locked")]
        [Category("Locking")]
		public new DateTime LOCKED
        {
            get
            {
                // This property has no setter, so the grid shows it as read-only even in the
                // editable wrapper.
                return base.LOCKED;
			} 
		}
	}
}
