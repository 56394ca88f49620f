/*
 * Marks properties with a data table name and a presentation description, both fixed at
 * construction and exposed as read-only properties for code that reads the attribute.
 */
using System;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors
{
	[AttributeUsage(AttributeTargets.Property)]
	internal sealed class ReferenceEditorAttribute : Attribute
	{
		private string dataTableName;
		private string presentationDescription;

		public string DataTableName
		{
			get { return dataTableName; }
		}

		public string PresentationDescription
		{
			get { return presentationDescription; }
		}

		public ReferenceEditorAttribute(string dataTableName, string presentationDescription)
		{
			this.dataTableName = dataTableName;
			this.presentationDescription = presentationDescription;
		}
	}
}
