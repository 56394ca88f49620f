/*
 * Provides a base dialog for adding a new row. SetData creates a row that is not yet in any table,
 * taken from a table in the parent row's DataSet. Callers fill that row directly or copy values
 * into it through Row. Closing with OK raises OnCheckFields, and any subscriber can block the
 * close by returning an error message. The OK and Cancel buttons close the form through their
 * DialogResult values, which OnFormClosing reads. SetData must run with a non-null parent row
 * before Row or the check event has a row to work with.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    internal class CommonAddNew : Form
    {
        #region Variables

        private IContainer components;
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")] protected const string CopyOf = "Copy_of_";
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")] protected Button btnOK;
        [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")] protected Button btnCancel;
        /// <summary>
        /// Backing delegate for OnCheckFields. While nobody subscribes it is null, and OK then
        /// closes without any field check.
        /// </summary>
        private EventHandler<CheckEventArgs> onCheckFields;
        private string tableName;
        private DataRow parentRow;
        private DataRow dr;

        #endregion

        public CommonAddNew()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            //
            //	btnOK
            //
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ImeMode = ImeMode.NoControl;
            this.btnOK.Location = new Point(120, 238);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            //
            //	btnCancel
            //
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ImeMode = ImeMode.NoControl;
            this.btnCancel.Location = new Point(205, 238);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            //	CommonAddNew
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 273);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "CommonAddNew";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion

        #region CheckEvent
        public event EventHandler<CheckEventArgs> OnCheckFields
        {
            add
            {
                onCheckFields += value;
            }
            remove
            {
                onCheckFields -= value;
            }
        }
        #endregion

        protected string TableName
        {
            get
            {
                return tableName;
            }
        }
        protected DataRow ParentRow
        {
            get
            {
                return parentRow;
            }
        }
        public DataRow Row
        {
          get { return dr; }
          // Copies the given row's values into the existing row instead of replacing it, so check
          // handlers still receive the object SetData created. A null value leaves the row
          // unchanged.
          set
          {
            if(value != null)
            {
              dr.ItemArray = value.ItemArray;
            }
          }
        }
        [SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="tableName"), SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId="parentRow")]
        public void SetData(DataRow parentRow, string tableName)
        {
            this.parentRow = parentRow;
            this.tableName = tableName;
            if(parentRow != null)
            {
                // Looks up the table named tableName in the parent's DataSet and creates a row
                // there without adding it to that table. The row's first column is then set to -1.
                dr = parentRow.Table.DataSet.Tables[tableName].NewRow();
                dr[0] = -1;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The form stays disabled while handlers and the message box run. The finally block
            // enables it again, even if a handler throws.
            this.Enabled = false;
            try
            {
                base.OnFormClosing(e);
                string s = string.Empty;

                // Handlers run only on an OK close that base FormClosing handlers have not already
                // cancelled. A non-empty ErrorMessage cancels the close.
                if(!e.Cancel && this.DialogResult == DialogResult.OK && onCheckFields != null)
                {
                    CheckEventArgs ce = new CheckEventArgs(dr);
                    onCheckFields(this, ce);
                    s = ce.ErrorMessage;
                    e.Cancel = !string.IsNullOrEmpty(s);
                }
                if (e.Cancel)
                {
                    // A cancel that carries no message, such as one set by another FormClosing
                    // handler, shows this generic text.
                    if (string.IsNullOrEmpty(s))
                    {
                        s = "Some fields are not filled out";
                    }
                    MessageBox.Show(s, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                Enabled = true;
            }
        }
    }
}
