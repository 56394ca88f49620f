/*
 * Shows the given documents as a list in which every entry starts ticked. Each list index matches
 * the same index in documents, and btnYes_Click relies on that to find the document behind each
 * checked entry. The three buttons set Yes, No or Cancel as the dialog result, so the caller reads
 * the choice from ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Lists the unsaved generated documents. Yes saves the checked ones and hands each saved
    /// path to the handler, No goes on without saving, Cancel stops the operation.
    /// </summary>
    internal class SaveChangedFiles : Form
    {
        private Label lblQuestion;
        private CheckedListBox lstDocuments;
        private Button btnYes;
        private Button btnNo;
        private Button btnCancel;
        private ProcessFileSaveSelectedItemsHandler saveHandler;
        private List<Document> documents;

        public SaveChangedFiles(ProcessFileSaveSelectedItemsHandler saveHandler, List<Document> documents)
        {
            this.saveHandler = saveHandler;
            this.documents = documents;
            InitializeComponent();
            foreach (Document document in documents)
            {
                // Entries are added in list order, so list entry i is always documents[i].
                lstDocuments.Items.Add(document.FullName, true);
            }
        }

        private void InitializeComponent()
        {
            this.lblQuestion = new Label();
            this.lstDocuments = new CheckedListBox();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblQuestion.Location = new System.Drawing.Point(12, 9);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new System.Drawing.Size(460, 30);
            this.lblQuestion.Text = Resources.ExistsNotSavedDocuments;

            this.lstDocuments.CheckOnClick = true;
            this.lstDocuments.HorizontalScrollbar = true;
            this.lstDocuments.Location = new System.Drawing.Point(12, 42);
            this.lstDocuments.Name = "lstDocuments";
            this.lstDocuments.Size = new System.Drawing.Size(460, 154);
            this.lstDocuments.TabIndex = 0;

            this.btnYes.DialogResult = DialogResult.Yes;
            this.btnYes.FlatStyle = FlatStyle.Flat;
            this.btnYes.Location = new System.Drawing.Point(207, 206);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(83, 23);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "Yes";
            this.btnYes.Click += new EventHandler(this.btnYes_Click);

            this.btnNo.DialogResult = DialogResult.No;
            this.btnNo.FlatStyle = FlatStyle.Flat;
            this.btnNo.Location = new System.Drawing.Point(298, 206);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(83, 23);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "No";

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(389, 206);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(484, 241);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.lstDocuments);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "SaveChangedFiles";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Save changed files";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// This runs before the form closes with Yes. Each checked document is saved to its own
        /// path and then passed to the handler, one at a time in list order.
        /// </summary>
        private void btnYes_Click(object sender, EventArgs e)
        {
            foreach (int index in lstDocuments.CheckedIndices)
            {
                Document document = documents[index];
                document.Save(document.FullName);
                saveHandler(document.FullName);
            }
        }
    }
}
