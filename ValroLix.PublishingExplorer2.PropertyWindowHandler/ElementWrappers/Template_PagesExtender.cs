/*
 * Adds nothing to the page row accessors yet and only forwards the row to Template_PagesBase.
 */
using System.Data;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
 
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	public class Template_PagesExtender : Template_PagesBase
	{
		public Template_PagesExtender(DataRow dr) : base(dr)
		{
		}
	}
}
