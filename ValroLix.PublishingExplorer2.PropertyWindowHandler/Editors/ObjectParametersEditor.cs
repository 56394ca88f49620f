/*
 * Provides a modal property-grid editor for element wrappers. EditValue takes the element's
 * OBJECT_ID and looks for it in the CONTAINER table, then in the CONTENT_FORM table, and shows the
 * matching reusable parameters dialog over the element's row. After the dialog closes it raises
 * the wrapper's change event. If neither table has the id, it rewrites OBJECT_TYPE_ID through the
 * wrapper for publishing container or form types. The value passed in is always returned
 * unchanged, so any edits reach the data through the dialog and the row rather than through the
 * return value.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs;
using ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers;
using System.Data;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Editors
{
	#region ObjectParametersEditor

	public class ObjectParametersEditor : UITypeEditor, IDisposable
	{
		/// <summary>
		/// Both dialogs are created once per editor, reused on every edit, and released in Dispose.
		/// </summary>
		private ContainerDialog containerDialog = new ContainerDialog();
		private ContentFormDialog contentFormDialog = new ContentFormDialog();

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
			if (provider != null)
			{
				IWindowsFormsEditorService wfes = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (wfes != null && context != null)
				{
					// The cast throws if the grid's selected instance is not an
					// ElementWrapperBase.
					ElementWrapperBase ew = (ElementWrapperBase)context.Instance;

					// A DBNull id means the element has no object yet, so no dialog opens and
					// nothing is rewritten.
					object objectId = ew.Row["OBJECT_ID"];

					if (objectId != DBNull.Value)
					{
						// Rows.Find needs a primary key on these tables, and it is matched against
						// the object id.
						DataRow containerRow = ew.DataSet.Tables["CONTAINER"].Rows.Find(objectId);
						DataRow contentFormRow = ew.DataSet.Tables["CONTENT_FORM"].Rows.Find(objectId);

						ObjectParametersDialog dlg = null;

						// If the id is in both tables, the container dialog wins.
						if (containerRow != null)
						{
							dlg = containerDialog;
						}
						else if (contentFormRow != null)
						{
							dlg = contentFormDialog;
						}

						if (dlg != null)
						{
							// The second argument is true, allowing edits, unless the wrapper's
							// runtime type name contains "ReadOnly".
							dlg.Init(ew.Row, !ew.GetType().ToString().Contains("ReadOnly"));
							wfes.ShowDialog(dlg);
							// The event fires however the dialog was closed, including on cancel.
							ew.FireChangeObjectParametersEvent();
						}
						else
						{
							//Если объект имел свойства типа BUILDER или ARTICLE, а потом его переопределили, то объект теряет свои свойства. 
							//Данный код возвращает объекту свойства типа BUILDER или ARTICLE.
							decimal objectTypeId = Convert.ToDecimal(ew.Row["OBJECT_TYPE_ID"]);
							// Other type ids, and wrappers that are neither Page_Objects nor
							// Template_Objects, are left untouched.
							if (objectTypeId == ElementWrapperBase.PublishingContainerObjectTypeId || objectTypeId == ElementWrapperBase.PublishingFormObjectTypeId)
							{
								Page_Objects pageObject = ew as Page_Objects;
								if (pageObject != null)
								{
									// The type id is written back as its own decimal text, so the
									// wrapper's setter runs again with the same value.
									pageObject.OBJECT_TYPE_ID = objectTypeId.ToString();
								}
								else
								{
									Template_Objects templateObject = ew as Template_Objects;
									if (templateObject != null)
									{
										templateObject.OBJECT_TYPE_ID = objectTypeId.ToString();
									}
								}
							}
						}
					}
				}
			}

			// The property grid gets back the same object, so the property value itself never
			// changes here.
			return value;
		}
		#endregion

        #region Dispose
        /// <summary>
        /// Only the disposing path does anything, and it releases both reused dialogs.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (containerDialog != null)
                {
                    containerDialog.Dispose();
                }

                if (contentFormDialog != null)
                {
                    contentFormDialog.Dispose();
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

		#region Constructors
		public ObjectParametersEditor()
		{
		}
		#endregion
	}
	#endregion
}
