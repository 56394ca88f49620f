using System;
using System.Drawing.Design;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
    /// <summary>
    /// Класс-расширитель строк для таблицы Page_Objects. 
    /// </summary>    
    public class Page_ObjectsExtender : Page_ObjectsBase
    {
		/// <summary>
		/// Базовый конструктор в котором происходит вызов конструктора базового класса ElementWrapper с параметром row(DataRow)<br>
		/// </summary>
		public Page_ObjectsExtender(DataRow dr) : base(dr) 
		{
        }

		/// <summary>
		/// Свойство (поле OBJECT_TYPE_ID) для доступа к данным строки<br>
		/// NOT NULL | | Тип объекта страницы<br>
		/// </summary>
        protected override decimal OBJECT_TYPE_ID
        {
            // Only a setter is overridden; reads fall through to the base getter.
            set
            {
                // The type is written only when ProcessObjectParameters returns true, so a refused
                // change leaves the old type and raises no event.
                if (ProcessObjectParameters(base.OBJECT_TYPE_ID, value, OBJECT_ID, Row))
                {
                    base.OBJECT_TYPE_ID = value;
                    // The event is raised after the write, carrying the object key and the new
                    // type.
                    FireChangeObjectTypeEvent(OBJECT_ID, value);
                }
            }
        }

        /// <summary>
        /// Признак того, что у объекта задан родительский объект (PARENT_OBJECT_ID больше нуля)<br>
        /// </summary>
        public bool Overrides
        {
            get
            {
                // PARENT_OBJECT_ID has no base property, so it is read straight from the row here.
                object value = Row[@"PARENT_OBJECT_ID"];
                // Null and values of 0 or below both count as no parent, so this yields false for
                // them.
                return (value != DBNull.Value) && (Convert.ToDecimal(value) > 0);
            }
        }
    }
}
