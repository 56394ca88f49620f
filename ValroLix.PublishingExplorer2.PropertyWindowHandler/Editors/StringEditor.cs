/*
 * Drop-down editor for string properties. EditValue loads the current value into one reusable
 * StringEditorControl, shows it under the grid cell until it closes, and then decides from the
 * control's result which string to give back. Unlike the reference and on-screen editors it needs
 * no context. The control is created with the editor and released by Dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors
{
	#region StringEditor

	/// <summary>
	/// Edits a string property in a drop-down multi-line text box. The length check stays with the
	/// wrapper's setter.
	/// </summary>
	public class StringEditor : UITypeEditor, IDisposable
	{
		private StringEditorControl stringEditorControl = new StringEditorControl();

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

				if (wfes != null)
				{
					// The cast accepts only a string or null; a value of any other type throws an
					// InvalidCastException.
					stringEditorControl.Init((string)value);
					wfes.DropDownControl(stringEditorControl);

					// The text comes back only when the edit was closed with Enter.
					if (stringEditorControl.DialogResult == DialogResult.OK)
					{
						return stringEditorControl.Value;
					}
				}
			}

			// With no provider or no editor service, the grid gets the old value back and nothing
			// changes.
			return value;
		}
		#endregion

		#region Dispose
		private void Dispose(bool disposing)
		{
			if (disposing && stringEditorControl != null)
			{
				stringEditorControl.Dispose();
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
