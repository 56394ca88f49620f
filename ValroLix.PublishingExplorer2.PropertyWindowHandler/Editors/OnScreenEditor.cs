/*
 * Property-grid editor that makes the grid show an ellipsis button, because GetEditStyle returns
 * Modal, and on a click opens one reusable OnScreenDialog for the row behind the selected wrapper.
 * The property value always comes back unchanged. The dialog is created with the editor and
 * released by Dispose.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors
{
	#region OnScreenEditor

	/// <summary>
	/// Opens the on-screen assembling parameters of a site. The dialog writes the site row itself.
	/// </summary>
	public class OnScreenEditor : UITypeEditor, IDisposable
	{
		private OnScreenDialog onScreenDialog = new OnScreenDialog();

		#region GetEditStyle
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}
		#endregion

		#region EditValue
		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
		{
			// With no provider, no editor service or no context, no dialog is shown and the value
			// passes straight through.
			if (provider != null)
			{
				IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (wfes != null && context != null)
				{
					// context.Instance must be an ElementWrapperBase; any other object makes this
					// cast throw an InvalidCastException.
					ElementWrapperBase ew = (ElementWrapperBase)context.Instance;

					// The read-only wrapper opens the dialog disabled.
					onScreenDialog.Init(ew.Row, !ew.GetType().ToString().Contains("ReadOnly"));
					wfes.ShowDialog(onScreenDialog);
				}
			}

			// The grid sees the same value, so no property-changed step runs on its side after the
			// dialog closes.
			return value;
		}
		#endregion

		#region Dispose
		private void Dispose(bool disposing)
		{
			if (disposing && onScreenDialog != null)
			{
				onScreenDialog.Dispose();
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
