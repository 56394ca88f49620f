using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    /// <summary>
    /// Класс-расширитель строк для таблицы Page_Objects. 
    /// </summary>    
    public class Page_Objects : Page_ObjectsExtender
    {
		/// <summary>
		/// Базовый конструктор в котором происходит вызов конструктора базового класса ElementWrapper с параметром row(DataRow)<br>
		/// </summary>
		public Page_Objects(DataRow dr) : base(dr)
		{
        }

		/// <summary>
		/// Свойство (поле OBJECT_ID) для доступа к данным строки<br>
		/// NOT NULL | | Номер объекта страницы<br>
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
		/// Свойство (поле PAGE_TEMPLATE_ID) для доступа к данным строки<br>
		/// NOT NULL | | Номер шаблона страницы<br>
		/// </summary>

		[Browsable(false)]
		public new decimal PAGE_TEMPLATE_ID
        {
            get
            {
                return base.PAGE_TEMPLATE_ID;
			} 
            set 
            {
                base.PAGE_TEMPLATE_ID = value;
			}
        }

		/// <summary>
		/// Свойство (поле PAGE_ID) для доступа к данным строки<br>
		/// NOT NULL | | Номер страницы<br>
		/// </summary>

		[Browsable(false)]
		public new decimal PAGE_ID
        {
            get
            {
                return base.PAGE_ID;
			} 
            set 
            {
                base.PAGE_ID = value;
			}
        }

		/// <summary>
		/// Свойство (поле OBJECT_NAME) для доступа к данным строки<br>
		/// NOT NULL | | Наименование объекта<br>
		/// </summary>

		[Browsable(true)]
        [MaxLength(255)]
        [DisplayName("Object Name")]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string OBJECT_NAME
        {
            get
            {
                return base.OBJECT_NAME;
			} 
            set 
            {
                // Validation runs first; a failing check leaves the row unchanged and raises no
                // event.
                CheckStringField(GetType(), "OBJECT_NAME", value);
                base.OBJECT_NAME = value;
                // Fired after the write so that listeners read the new name.
                FireChangeNameEvent();
            }
        }

		/// <summary>
		/// Свойство (поле NET_OBJECT_NAME) для доступа к данным строки<br>
		/// NULL | | .NET имя объекта<br>
		/// </summary>

		[Browsable(true)]
        [MaxLength(255)]
        [DisplayName(".NET Object Name")]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string NET_OBJECT_NAME
        {
            get
            {
                return base.NET_OBJECT_NAME;
			} 
            set 
            {
                CheckStringField(GetType(), "NET_OBJECT_NAME", value);
                base.NET_OBJECT_NAME = value;
                // Raises the .NET-name event rather than the name event.
                FireChangeNETNameEvent();
            }
        }

		/// <summary>
		/// Свойство (поле OBJECT_TYPE_ID) для доступа к данным строки<br>
		/// NOT NULL |  | Тип объекта страницы<br>
        /// Эта запись ссылается на OBJECT_TYPE.OBJECT_TYPE_ID<br>
		/// </summary>

		[Browsable(true)]
		[DisplayName("Object Type")]
        [ReferenceEditor("OBJECT_TYPE", "TYPE_NAME")]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string OBJECT_TYPE_ID
        {
            get
            {
                // The table name passed to Tables is OBJECT_TYPE and must match the
                // ReferenceEditor attribute; a null type reads as 0.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["OBJECT_TYPE"].Rows.Find(base.OBJECT_TYPE_ID), @"TYPE_NAME");
			} 
            set 
            {
                // This goes through the Page_ObjectsExtender override, so ProcessObjectParameters
                // can refuse the change; Convert.ToDecimal throws on text that is not a number.
                base.OBJECT_TYPE_ID = Convert.ToDecimal(value);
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
                CheckStringField(GetType(), "DESCRIPTION", value);
                base.DESCRIPTION = value;
			}
        }

		/// <summary>
		/// Свойство (поле OBJECT_FORMAT_ID) для доступа к данным строки<br>
		/// NOT NULL |  | Номер формата объекта<br>
        /// Эта запись ссылается на OBJECT_FORMAT.OBJECT_FORMAT_ID<br>
		/// </summary>

		[Browsable(true)]
		[DisplayName("Default Format")]
        [ReferenceEditor("OBJECT_FORMAT", "FORMAT_NAME")]
		[Editor(typeof(ReferenceEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string OBJECT_FORMAT_ID
        {
            get
            {
                // Looks up OBJECT_FORMAT by key and shows FORMAT_NAME, or the result of
                // GetValuePresentation when no row matches.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["OBJECT_FORMAT"].Rows.Find(base.OBJECT_FORMAT_ID), @"FORMAT_NAME");
			} 
            set 
            {
                // Unlike the object type, a format change is written without any check or event.
                base.OBJECT_FORMAT_ID = Convert.ToDecimal(value);
			}
        }

		/// <summary>
		/// Свойство (поле allow_stage_edit) для доступа к данным строки<br>
		/// NULL | Default: 0 | <br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Allow OnScreen")]
        [Category("Parameters")]
		public new bool allow_stage_edit
        {
            get
            {
                return base.allow_stage_edit;
			} 
            set 
            {
                base.allow_stage_edit = value;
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
                return base.LOCKED;
			} 
		}

        /// <summary>
        /// Свойство-псевдоним для доступа к параметру объекта страницы Collection<br>
        /// </summary>
		[Browsable(true)]
        [DisplayName("Object Parameters")]
        [Editor(typeof(ObjectParametersEditor), typeof(UITypeEditor))]
        [Category("Object Parameters")]
        public new string Object_Parameters
        {
            get
            {
                // Always "Collection"; the real parameters are edited through
                // ObjectParametersEditor.
                return base.Object_Parameters;
            }
            set
            {
                // The base setter discards the value, so assigning here has no effect on the row.
                base.Object_Parameters = value;
            }
        }

		/// <summary>
		/// Свойство (поле ENABLE_VIEWSTATE) для доступа к данным строки<br>
		/// NULL | Default: 1 | Определяет, будет ли запоминаться в ViewState состояние элемента управление<br>
		/// </summary>

		[Browsable(true)]
		[DisplayName("Enable ViewState")]
        [Category("ViewState")]
		public new bool ENABLE_VIEWSTATE
        {
            get
            {
                return base.ENABLE_VIEWSTATE;
			} 
            set 
            {
                // The old value is compared before the write, because afterwards the two would
                // always match and the event could never fire.
                bool fireEvent = (base.ENABLE_VIEWSTATE != value);
                base.ENABLE_VIEWSTATE = value;
                // The event is raised only for a real change, so setting the same value twice does
                // not notify listeners.
                if (fireEvent) FireChangeObjectParametersEvent();
			} 
        }

		/// <summary>
		/// Свойство (поле control_custom_class) для доступа к данным строки<br>
		/// NULL | | Имя класса-наследника<br>
		/// </summary>

		[Browsable(true)]
        [MaxLength(255)]
        [DisplayName("Custom Class")]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
	    [Category("Inheritance")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public new string control_custom_class
        {
            get
            {
                return base.control_custom_class;
			} 
            set 
            {
                // Trim throws when value is null, so callers must pass a string; for example "
                // MyCtl " is stored as "MyCtl".
                string newValue = value.Trim();
                // Comparing the trimmed value means that padding-only edits neither write to the
                // row nor raise an event.
                if (base.control_custom_class != newValue)
                {
                    // The length check applies to the trimmed text, so spaces do not count toward
                    // the 255 limit.
                    CheckStringField(GetType(), "control_custom_class", newValue);
                    base.control_custom_class = newValue;
                    FireChangeObjectParametersEvent();
                }
			} 
        }

		/// <summary>
		/// Свойство (поле DISABLE_DATABIND) для доступа к данным строки<br>
		/// NULL | Default: 0 | Отключает автоматическую привязку данных<br>
		/// </summary>

		[Browsable(true)]
        [Category("Data Binding")]
        [DisplayName("Disable Auto Data Binding")]
		public new bool DISABLE_DATABIND
        {
            get
            {
                return base.DISABLE_DATABIND;
			} 
            set 
            {
                // Same change detection as ENABLE_VIEWSTATE: the event fires only when the flag
                // actually flips.
                bool fireEvent = (base.DISABLE_DATABIND != value);
                base.DISABLE_DATABIND = value;
                if (fireEvent) FireChangeObjectParametersEvent();
			} 
		}
	}
}
