/*
 * Property-grid editor that opens a connection parameters dialog modally for a
 * ConnectionPresentation. EditValue takes the instance's ProgressClient and shows the dialog only
 * when that client has a security header. The property value itself is returned unchanged. One
 * dialog is created with the editor, reused for every edit and disposed with the editor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.Services.Protocols;
using System.Windows.Forms.Design;
using ValroLix.PublishingExplorer2.AddinController.Dialogs;
using ValroLix.PublishingExplorer2.AddinController.ProgressWebService;

namespace ValroLix.PublishingExplorer2.AddinController.Helpers
{
    internal class ConnectionParametersEditor : UITypeEditor, IDisposable
    {
        private ConnectionParametersDlg dialog = new ConnectionParametersDlg();

        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if(provider != null)
            {
                IWindowsFormsEditorService editorSvc =
                    (IWindowsFormsEditorService) provider.GetService(typeof (IWindowsFormsEditorService));
                if(editorSvc != null && context != null && context.Instance != null)
                {
                    // The cast requires context.Instance to be a ConnectionPresentation; any other
                    // instance type throws InvalidCastException here.
                    ProgressClient c = ((ConnectionPresentation) context.Instance).WebService;
                    if(c.SecurityHeaderValue != null)
                    {
                        dialog.Init(c);
                        editorSvc.ShowDialog(dialog);
                    }
                }
            }
            // Returns the incoming value whatever happens in the dialog. The dialog works on the
            // client passed to Init, so the grid sees no change to the property.
            return value;
        }

        private void Dispose(bool disposing)
        {
            if(disposing && dialog != null)
            {
                dialog.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
