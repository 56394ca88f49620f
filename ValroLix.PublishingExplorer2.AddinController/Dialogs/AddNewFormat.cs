/*
 * Shows a dialog for adding a format: a name, a .NET name, a .NET language and a description,
 * written into the data row that the base class supplies as Row. On load it fills the language
 * list from the parent row's DataSet. If Row was copied from an existing format, it also prefills
 * the fields from that row. When closed with OK, it checks the name and then copies the fields
 * into Row, linking the row to its parent through OBJECT_ID. Any other close leaves Row unchanged.
 */
using System;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    internal class AddNewFormat : CommonAddNew 
    {
        #region Variables
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblFormatName;
        private System.Windows.Forms.TextBox txtFormatName;
        private System.Windows.Forms.Label lblNETFormatName;
        private System.Windows.Forms.TextBox txtNETFormatName;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.ComboBox comboLanguage;
        private System.Windows.Forms.Label lblNETLanguage;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblFormatName = new System.Windows.Forms.Label();
            this.lblNETFormatName = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtFormatName = new System.Windows.Forms.TextBox();
            this.txtNETFormatName = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.comboLanguage = new System.Windows.Forms.ComboBox();
            this.lblNETLanguage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            //	btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(256, 234);
            this.btnOK.TabIndex = 6;
            //
            //	btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(341, 234);
            this.btnCancel.TabIndex = 7;
            //
            //	lblFormatName
            //
            this.lblFormatName.AutoSize = true;
            this.lblFormatName.Location = new System.Drawing.Point(9, 11);
            this.lblFormatName.Name = "lblFormatName";
            this.lblFormatName.Size = new System.Drawing.Size(73, 13);
            this.lblFormatName.TabIndex = 0;
            this.lblFormatName.Text = "Format Name:";
            //
            //	lblNETFormatName
            //
            this.lblNETFormatName.AutoSize = true;
            this.lblNETFormatName.Location = new System.Drawing.Point(9, 37);
            this.lblNETFormatName.Name = "lblNETFormatName";
            this.lblNETFormatName.Size = new System.Drawing.Size(101, 13);
            this.lblNETFormatName.TabIndex = 2;
            this.lblNETFormatName.Text = ".NET Format Name:";
            //
            //	lblDescription
            //
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new System.Drawing.Point(9, 90);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 4;
            this.lblDescription.Text = "Description:";
            //
            //	txtFormatName
            //
            this.txtFormatName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFormatName.Location = new System.Drawing.Point(120, 9);
            this.txtFormatName.MaxLength = 255;
            this.txtFormatName.Name = "txtFormatName";
            this.txtFormatName.Size = new System.Drawing.Size(297, 20);
            this.txtFormatName.TabIndex = 1;
            //
            //	txtNETFormatName
            //
            this.txtNETFormatName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNETFormatName.Location = new System.Drawing.Point(120, 35);
            this.txtNETFormatName.MaxLength = 255;
            this.txtNETFormatName.Name = "txtNETFormatName";
            this.txtNETFormatName.Size = new System.Drawing.Size(297, 20);
            this.txtNETFormatName.TabIndex = 3;
            //
            //	txtDescription
            //
            this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescription.Location = new System.Drawing.Point(119, 88);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(297, 131);
            this.txtDescription.TabIndex = 5;
            //
            //	comboLanguage
            //
            this.comboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboLanguage.FormattingEnabled = true;
            this.comboLanguage.Location = new System.Drawing.Point(120, 61);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(296, 21);
            this.comboLanguage.TabIndex = 9;
            //
            //  lblNETLanguage
            //
            this.lblNETLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNETLanguage.AutoSize = true;
            this.lblNETLanguage.Location = new System.Drawing.Point(9, 64);
            this.lblNETLanguage.Name = "lblNETLanguage";
            this.lblNETLanguage.Size = new System.Drawing.Size(86, 13);
            this.lblNETLanguage.TabIndex = 8;
            this.lblNETLanguage.Text = ".NET Language:";
            //
            //	AddNewFormat
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(426, 269);
            this.Controls.Add(this.comboLanguage);
            this.Controls.Add(this.lblNETLanguage);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.txtNETFormatName);
            this.Controls.Add(this.txtFormatName);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.lblNETFormatName);
            this.Controls.Add(this.lblFormatName);
            this.Name = "AddNewFormat";
            this.Text = "Adding new format";
            this.FormClosing += new FormClosingEventHandler(AddNewFormat_FormClosing);
            this.Load += new System.EventHandler(AddNewFormat_Load);
            this.Controls.SetChildIndex(this.lblFormatName, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.lblNETFormatName, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.txtFormatName, 0);
            this.Controls.SetChildIndex(this.txtNETFormatName, 0);
            this.Controls.SetChildIndex(this.txtDescription, 0);
            this.Controls.SetChildIndex(this.lblNETLanguage, 0);
            this.Controls.SetChildIndex(this.comboLanguage, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public AddNewFormat()
        {
            // Besides building the controls, this places the inherited OK and Cancel buttons and
            // hooks the Load and FormClosing handlers, so the base constructor must already have
            // created those buttons.
            InitializeComponent();
        }

        private void AddNewFormat_Load(object sender, EventArgs e)
        {
            // SetData must have been called with a non-null parent before the form loads.
            System.Data.DataSet ds = ParentRow.Table.DataSet;
            // For a copied row, whatever selection this call leaves is replaced below by the
            // copied row's own language id.
            CommonUtils.FillNetLanguage(ds, this.comboLanguage, (decimal)ElementLoader.CSharpLanguageId);

            // A positive id means Row was copied from an existing format. The fields are prefilled
            // as "Copy_of_…", and the id is reset to -1, the same placeholder SetData gives new
            // rows. The cast requires a decimal value.
            if ((decimal)Row["OBJECT_FORMAT_ID"] > 0)
            {
                this.txtFormatName.Text = CopyOf + Row["FORMAT_NAME"];
                this.txtNETFormatName.Text = CopyOf + Row["NET_FORMAT_NAME"];
                this.comboLanguage.SelectedValue = Row["NET_LANGUAGE_ID"];
                this.txtDescription.Text = Row["DESCRIPTION"].ToString();
                Row["OBJECT_FORMAT_ID"] = -1;
            }
        }

        /// <summary>
        /// Only an OK close is checked, so Cancel or the window's close box shuts the dialog
        /// without writing to Row.
        /// </summary>
        private void AddNewFormat_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(this.DialogResult == DialogResult.OK)
            {
                // Names that normalize to nothing are rejected. The base class then shows its
                // generic message, because this runs inside base.OnFormClosing.
                e.Cancel = txtFormatName.Text.Length == 0 ||
                           LoaderStrategy.NormalizeTreeNodeName(txtFormatName.Text).Length == 0;
                if(!e.Cancel)
                    {
                    Row["FORMAT_NAME"] = txtFormatName.Text;
                    // An empty .NET name is derived from the format name, so "My Format" becomes
                    // "My_Format".
                    Row["NET_FORMAT_NAME"] = (txtNETFormatName.Text.Length == 0) ? txtFormatName.Text.Replace(' ', '_') : txtNETFormatName.Text;
                    Row["NET_LANGUAGE_ID"] = this.comboLanguage.SelectedValue;
                    Row["DESCRIPTION"] = txtDescription.Text;
                    // The row is tied to its parent object here, which is why ParentRow must still
                    // be set when the dialog closes.
                    Row["OBJECT_ID"] = ParentRow["OBJECT_ID"];
                }
            }
        }
    }
}
