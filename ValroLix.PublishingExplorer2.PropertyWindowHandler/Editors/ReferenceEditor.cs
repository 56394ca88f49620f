/*
 * Drop-down editor for key properties. EditValue fills one reusable ReferenceEditorControl with a
 * fresh DataView over the table that the attribute names, and opens it under the grid cell. After
 * an accepted, non-empty choice it gives the control's ID in place of the old value. The control
 * is created with the editor and released by Dispose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors
{
	#region ReferenceEditor

	/// <summary>
	/// Picks a row of the table named by the property's <see cref="ReferenceEditorAttribute"/> and
	/// returns its key as a string.
	/// </summary>
	public class ReferenceEditor : UITypeEditor, IDisposable
	{
		private ReferenceEditorControl referenceEditorControl = new ReferenceEditorControl();

		#region GetEditStyle
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}
		#endregion

		#region EditValue
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			if (provider != null)
			{
				IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (wfes != null && context != null)
				{
					// The property must carry ReferenceEditorAttribute; without it attr is null
					// and reading DataTableName on the next line throws a NullReferenceException.
					ReferenceEditorAttribute attr = (ReferenceEditorAttribute)context.PropertyDescriptor.Attributes[typeof(ReferenceEditorAttribute)];
					ElementWrapperBase ew = (ElementWrapperBase)context.Instance;

					referenceEditorControl.Init(new DataView(ew.DataSet.Tables[attr.DataTableName]), attr.PresentationDescription);
					// DropDownControl returns only when the drop-down closes, so DialogResult and
					// ID below already hold the user's choice.
					wfes.DropDownControl(referenceEditorControl);

					// Enter with no row selected still reports OK, so an empty key keeps the old value.
					if (referenceEditorControl.DialogResult == DialogResult.OK && referenceEditorControl.ID.Length > 0)
					{
						return referenceEditorControl.ID;
					}
				}
			}

			// Any other result, a missing provider, service or context, or an empty ID leaves the
			// value as it was.
			return value;
		}
		#endregion

		#region Dispose
		private void Dispose(bool disposing)
		{
			if (disposing && referenceEditorControl != null)
			{
				referenceEditorControl.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion
	}
	#endregion
}
