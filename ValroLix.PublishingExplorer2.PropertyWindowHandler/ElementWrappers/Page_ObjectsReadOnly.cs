using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    /// <summary>
    /// Класс-расширитель строк для таблицы Page_Objects. 
    /// </summary>    
    public class Page_ObjectsReadOnly : Page_ObjectsExtender
    {
		/// <summary>
		/// Базовый конструктор в котором происходит вызов конструктора базового класса ElementWrapper с параметром row(DataRow)<br>
		/// </summary>
		public Page_ObjectsReadOnly(DataRow dr) : base(dr)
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
                // Getters only, so every field is read-only in the grid.
                return base.OBJECT_ID;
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
		}

		/// <summary>
		/// Свойство (поле OBJECT_TYPE_ID) для доступа к данным строки<br>
		/// NOT NULL |  | Тип объекта страницы<br>
        /// Эта запись ссылается на OBJECT_TYPE.OBJECT_TYPE_ID<br>
		/// </summary>

		[Browsable(true)]
		[DisplayName("Object Type")]
        [Category("Parameters")]
        public new string OBJECT_TYPE_ID
        {
            get
            {
                // No ReferenceEditor is attached here, so the type name is shown as plain text.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["OBJECT_TYPE"].Rows.Find(base.OBJECT_TYPE_ID), @"TYPE_NAME");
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
		}

		/// <summary>
		/// Свойство (поле OBJECT_FORMAT_ID) для доступа к данным строки<br>
		/// NOT NULL |  | Номер формата объекта<br>
        /// Эта запись ссылается на OBJECT_FORMAT.OBJECT_FORMAT_ID<br>
		/// </summary>

		[Browsable(true)]
		[DisplayName("Default Format")]
        [Category("Parameters")]
        public new string OBJECT_FORMAT_ID
        {
            get
            {
                // The format key is resolved to FORMAT_NAME for display only.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["OBJECT_FORMAT"].Rows.Find(base.OBJECT_FORMAT_ID), @"FORMAT_NAME");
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
            // Shows "Collection"; the editor attribute is kept, but there is no setter to take a
            // value back.
            get { return base.Object_Parameters;}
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
		}

		/// <summary>
		/// Свойство (поле control_custom_class) для доступа к данным строки<br>
		/// NULL | | Имя класса-наследника<br>
		/// </summary>

		[Browsable(true)]
        [DisplayName("Custom Class")]
        [Category("Inheritance")]
        public new string control_custom_class
        {
            get
            {
                // This read-only wrapper omits MaxLength and StringEditor, unlike the editable
                // one.
                return base.control_custom_class;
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
                // A null column shows as false.
                return base.DISABLE_DATABIND;
			} 
		}
	}
}
