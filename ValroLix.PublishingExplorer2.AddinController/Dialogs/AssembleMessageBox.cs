/*
 * Shows a running assembly's log and lets the user stop it. The owner calls BeginProcess, then
 * AppendMessage for each step, then EndProcess. Between the first and the last call, the form
 * refuses to close. Cancel only raises a flag that the worker reads, while Terminate raises
 * OnTerminate and then ends the process itself.
 */
using System;
using System.Windows.Forms;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
    /// <summary>
    /// Log window of an assembly that runs on a worker thread. Cancel asks the worker to stop
    /// after the current element; Terminate tells the owner to abort it at once.
    /// </summary>
    internal class AssembleMessageBox : Form
    {
        private TextBox txtLog;
        private Button btnCancel;
        private Button btnTerminate;
        /// <summary>
        /// The field is volatile so that the worker thread, which reads it through CancelOperation,
        /// sees the UI thread's write without a lock.
        /// </summary>
        private volatile bool cancelOperation;
        /// <summary>
        /// This is true from BeginProcess to EndProcess. It decides both what the Cancel button
        /// does and whether the form may close.
        /// </summary>
        private bool inProcess;

        public event EventHandler OnTerminate;

        public AssembleMessageBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.txtLog = new TextBox();
            this.btnCancel = new Button();
            this.btnTerminate = new Button();
            this.SuspendLayout();

            this.txtLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtLog.Location = new System.Drawing.Point(12, 12);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(460, 200);
            this.txtLog.TabIndex = 0;

            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(298, 222);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(83, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = Resources.Cancel;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.btnTerminate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnTerminate.FlatStyle = FlatStyle.Flat;
            this.btnTerminate.Location = new System.Drawing.Point(389, 222);
            this.btnTerminate.Name = "btnTerminate";
            this.btnTerminate.Size = new System.Drawing.Size(83, 23);
            this.btnTerminate.TabIndex = 2;
            this.btnTerminate.Text = Resources.Terminate;
            this.btnTerminate.Click += new EventHandler(this.btnTerminate_Click);

            this.ClientSize = new System.Drawing.Size(484, 257);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnTerminate);
            this.Name = "AssembleMessageBox";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Assemble";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Read by the worker thread after each element.
        /// </summary>
        public bool CancelOperation
        {
            get { return cancelOperation; }
        }

        public void BeginProcess()
        {
            inProcess = true;
            // The flag is reset so that one left over from an earlier run does not stop the new
            // run at once.
            cancelOperation = false;
            txtLog.Text = Resources.BeginAssemble;
            // Show is modeless, so the caller keeps running and feeds the log while the window is
            // open.
            Show();
        }

        public void AppendMessage(string message)
        {
            txtLog.AppendText(Environment.NewLine + message);
        }

        public void EndProcess()
        {
            inProcess = false;
            btnTerminate.Enabled = false;
            btnCancel.Text = "Close";
            btnCancel.Enabled = true;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (inProcess)
            {
                cancelOperation = true;
                // The button is disabled so that a second click adds no second notice. EndProcess
                // enables it again as Close.
                btnCancel.Enabled = false;
                AppendMessage(Resources.CancelingOperation);
            }
            else
            {
                Close();
            }
        }

        private void btnTerminate_Click(object sender, EventArgs e)
        {
            if (OnTerminate != null)
            {
                OnTerminate(this, EventArgs.Empty);
            }
            // EndProcess clears inProcess, so the window may close after a termination.
            EndProcess();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The window stays while the worker may still write to it.
            e.Cancel = inProcess;
            base.OnFormClosing(e);
        }
    }
}
