/*
 * Binds a dialog to an object row and its matching parameters row, and enables the dialog's child
 * controls only when editing was requested and both rows name the same LOCKED_BY owner. Subclasses
 * name the parameters table, read both rows through the protected properties, and flag edits with
 * ObjectParametersDataChanged and SetObjectParametersDataUnchanged. Init must run before the rows
 * are used.
 */
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;

	/// <summary>
	/// Base dialog for editing object parameters.
	/// </summary>
	internal class ObjectParametersDialog : CommonDialog
	{
		private System.Data.DataRow objectRow = null;
		private System.Data.DataRow objectParametersRow = null;
		/// <summary>
		/// Dirty flag that only subclasses set or clear; Init does not reset it.
		/// </summary>
		private bool objectParametersRowDataChanged = false;
		protected System.Data.DataRow ObjectRow
		{
			get{return this.objectRow;}
		}
		protected System.Data.DataRow ObjectParametersRow
		{
			get{return this.objectParametersRow;}
		}
		protected bool ObjectParametersRowDataChanged
		{
			get{return this.objectParametersRowDataChanged;}
		}
		private bool formEnabled = false;
		protected bool FormEnabled
		{
			get{return this.formEnabled;}
		}
		protected void ObjectParametersDataChanged()
		{
			this.objectParametersRowDataChanged = true;
		}
		protected void SetObjectParametersDataUnchanged()
		{
			this.objectParametersRowDataChanged = false;
		}
		private System.Windows.Forms.ErrorProvider errorProvider;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// ObjectParametersDialog
			// 
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "ObjectParametersDialog";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Init looks this name up in the object row's DataSet, so subclasses override it to name
		/// their parameters table.
		/// </summary>
		protected virtual String ObjectParametersTableName
		{
			get{return String.Empty;}
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "row")]
		public virtual void Init(DataRow row, bool enable)
		{
			errorProvider.Clear();
			// Controls are passed false before any check and true only after every check passes.
			SetEnableControls(this.Controls, false);
			this.formEnabled = enable;
			if (row != null)
			{
				this.Text="Edit object parameters: " + row["OBJECT_NAME"];
				this.objectRow = row;
				// Finds the parameters row whose primary key equals the object's OBJECT_ID.
				this.objectParametersRow = row.Table.DataSet.Tables[this.ObjectParametersTableName].Rows.Find(row["OBJECT_ID"]);
				if (this.formEnabled)
				{
					// Editing stays allowed only when both LOCKED_BY values are present and
					// numerically equal: 7 and 7 pass, while 7 and 8, or a null on either side,
					// fall through to the error below.
					if (this.ObjectRow["LOCKED_BY"] == System.DBNull.Value
						|| this.ObjectParametersRow["LOCKED_BY"] == System.DBNull.Value
						|| Convert.ToDecimal(this.ObjectRow["LOCKED_BY"]) != (Convert.ToDecimal(this.ObjectParametersRow["LOCKED_BY"])))
					{
						this.formEnabled = false;
						// Searches direct children only; the lock message goes on the cancel
						// button, if there is one.
						Control[] cancelButtonSearchResult = this.Controls.Find("btnCancel", false);
						if (cancelButtonSearchResult.Length > 0)
						{
							Control btnCancel = cancelButtonSearchResult[0];
							String message = this.ObjectParametersRow["LOCKED_BY"] == System.DBNull.Value
								? "Non locked by you"
								: "Locked by another user";
							errorProvider.SetError(btnCancel, message);
						}
					}
				}
				if (this.formEnabled)
					SetEnableControls(this.Controls, true);
			}
		}

		public ObjectParametersDialog()
		{
			InitializeComponent();
		}
	}
}
