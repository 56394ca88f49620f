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
    public class Template_Object_FormatsReadOnly : ElementWrappers.Template_Object_FormatsExtender
    {
		/// <summary>
		/// Базовый конструктор в котором происходит вызов конструктора базового класса ElementWrapper с параметром row(DataRow)<br>
		/// </summary>
		public Template_Object_FormatsReadOnly(DataRow dr) : base(dr)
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
                // The read-only wrapper declares getters only, so the property grid shows every
                // field without editing.
                return base.OBJECT_FORMAT_ID;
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
                // Hidden from the grid by Browsable(false), but still readable from code.
                return base.Presentation;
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
                // The StringEditor and MaxLength attributes are kept, but with no setter there is
                // nothing to edit.
                return base.FORMAT_NAME;
			} 
		}

		/// <summary>
		/// Свойство (поле NET_FORMAT_NAME) для доступа к данным строки<br>
		/// NULL | | Имя формата .NET<br>
		/// </summary>

		[Browsable(true)]
		[MaxLength(255)]
        [DisplayName(".NET Format Name")]
        [Editor(typeof(PropertyWindowHandler.Editors.StringEditor), typeof(UITypeEditor))]
        [Category("Parameters")]
		public new string NET_FORMAT_NAME
        {
            get
            {
                // May return an empty string when the column is null; the base getter maps DBNull
                // to string.Empty.
                return base.NET_FORMAT_NAME;
			} 
		}

		/// <summary>
		/// Свойство (поле NET_LANGUAGE_ID) для доступа к данным строки<br>
		/// NULL |  | Внешний ключ таблицы NET_LANGUAGES<br>
        /// Эта запись ссылается на NET_LANGUAGES.NET_LANGUAGE_ID<br>
		/// </summary>

		[Browsable(true)]
		[DisplayName(".NET Language")]
        [Category("Parameters")]
        public new string NET_LANGUAGE_ID
        {
            get
            {
                // Unlike the editable wrapper, no ReferenceEditor is attached, so the name is
                // shown as plain text.
                return GetValuePresentation(
					Row.Table.DataSet.Tables["NET_LANGUAGES"].Rows.Find(base.NET_LANGUAGE_ID), @"NET_LANGUAGE_NAME");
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
                // DateTime.MinValue here means the column was null.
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
                // Resolves the locking user's key to a display name in the same way as
                // LAST_MODIFIED_BY.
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
                // DateTime.MinValue means the row carries no lock time.
                return base.LOCKED;
			} 
		}
	}
}
