/*
 * Lists a DataView's rows as ID/value pairs so a user can pick one. The host reads the chosen key
 * through ID and learns whether the pick was confirmed through DialogResult. Init resets the
 * result to Cancel and refills the list. A double-click on a single item, or an Enter key reaching
 * ProcessDialogKey, sets the result to OK.
 */
namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs
{
	using System;
	using System.Data;
	using System.Windows.Forms;

	/// <summary>
	/// List of rows to pick a referenced item from.
	/// </summary>
	internal class ReferenceEditorControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Reset to Cancel by each Init and set to OK only by a confirming action.
		/// </summary>
		private System.Windows.Forms.DialogResult dialogResult;
		
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader colID;
		private System.Windows.Forms.ColumnHeader colValue;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ReferenceEditorControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		public string ID
		{
			get
			{
				// Returns an empty string when nothing is selected.
				if (listView.SelectedItems.Count != 1)
					return String.Empty;
				return listView.SelectedItems[0].SubItems[0].Text;
			}
		}

		public DialogResult DialogResult
		{
			get { return dialogResult; }
		}

		public void Init(DataView dv, string presentationDescription)
		{
			dialogResult = DialogResult.Cancel;
			listView.Items.Clear();
			if (dv != null)
			{
				foreach (DataRowView iter in dv)
				{
					string value = ElementWrapperBase.GetValuePresentation(iter.Row, presentationDescription);
					// The first primary-key column of each row's table supplies the ID column
					// text.
					string columnName = iter.Row.Table.PrimaryKey[0].ColumnName;
					string[]	subItems = new string[] {iter[columnName].ToString(), value};
					listView.Items.Add(new ListViewItem(subItems));
				}
			}
		}

		private void listView_DoubleClick(object sender, EventArgs e)
		{
			if (listView.SelectedItems.Count == 1)
			{
				dialogResult = DialogResult.OK;
				// Simulates Enter so the confirmation also passes through the key handling of this
				// control and its parent.
				System.Windows.Forms.SendKeys.Send("{ENTER}");
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Enter)
			{
				dialogResult = DialogResult.OK;
			}
			// Enter is still passed on after setting OK, so the containing window can act on it.
			return base.ProcessDialogKey (keyData);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listView = new System.Windows.Forms.ListView();
			this.colID = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					   this.colID,
																					   this.colValue});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(252, 194);
			this.listView.TabIndex = 1;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			// 
			// colID
			// 
			this.colID.Text = "ID";
			this.colID.Width = 40;
			// 
			// colValue
			// 
			this.colValue.Text = "Value";
			this.colValue.Width = 200;
			// 
			// ReferenceEditorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Controls.Add(this.listView);
			this.Name = "ReferenceEditorControl";
			this.Size = new System.Drawing.Size(252, 194);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
