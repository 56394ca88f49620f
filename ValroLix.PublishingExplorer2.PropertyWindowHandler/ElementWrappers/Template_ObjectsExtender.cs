/*
 * Adds two behaviours to the object row accessors. Changing the object type goes through
 * ProcessObjectParameters, and only on acceptance is the row written and the type-change event
 * raised. Overridden reports whether any Page_Objects row names this object as its parent.
 */
using System;
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
 
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	public class Template_ObjectsExtender : Template_ObjectsBase
	{
		public Template_ObjectsExtender(DataRow dr) : base(dr)
		{
		}
		
		#region bindable

		protected override decimal OBJECT_TYPE_ID
		{
			set
			{
				// The current type is read before the write, so ProcessObjectParameters sees both
				// the old and the new id. If it returns false, the row keeps the old type and no
				// event fires.
				if (ProcessObjectParameters(this.OBJECT_TYPE_ID, value, OBJECT_ID, this.Row))
				{
					base.OBJECT_TYPE_ID = value;
					FireChangeObjectTypeEvent(OBJECT_ID, value);
				}
			}
		}

		#endregion

		public bool Overridden
		{
			get
			{
				// For example, OBJECT_ID 42 gives the filter "PARENT_OBJECT_ID = 42", and any
				// match makes this template object count as overridden.
				DataRow[] rows = DataSet.Tables["Page_Objects"].Select(String.Format("PARENT_OBJECT_ID = {0}", OBJECT_ID));
				return rows.Length > 0;
			}
		}
	}
}
