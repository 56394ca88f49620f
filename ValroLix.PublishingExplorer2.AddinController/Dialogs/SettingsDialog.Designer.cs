namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
	partial class SettingsDialog
	{
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblLocation = new System.Windows.Forms.Label();
			this.txtLocation = new System.Windows.Forms.TextBox();
			this.btnSelectLocation = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.btnOK = new System.Windows.Forms.Button();
			this.gbNeedRestart = new System.Windows.Forms.GroupBox();
			this.cbBlockCommands = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.gbNeedRestart.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblLocation
			// 
			this.lblLocation.AutoSize = true;
			this.lblLocation.Location = new System.Drawing.Point(9, 22);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(51, 13);
			this.lblLocation.TabIndex = 0;
			this.lblLocation.Text = "Location:";
			// 
			// txtLocation
			// 
			this.txtLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.txtLocation.Location = new System.Drawing.Point(12, 38);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(384, 20);
			this.txtLocation.TabIndex = 1;
			// 
			// btnSelectLocation
			// 
			this.btnSelectLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F);
			this.btnSelectLocation.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnSelectLocation.Location = new System.Drawing.Point(400, 38);
			this.btnSelectLocation.Margin = new System.Windows.Forms.Padding(0);
			this.btnSelectLocation.Name = "btnSelectLocation";
			this.btnSelectLocation.Size = new System.Drawing.Size(28, 20);
			this.btnSelectLocation.TabIndex = 2;
			this.btnSelectLocation.Text = ". . .";
			this.btnSelectLocation.UseVisualStyleBackColor = true;
			this.btnSelectLocation.Click += new System.EventHandler(this.btnSelectLocation_Click);
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(281, 139);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(83, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// gbNeedRestart
			// 
			this.gbNeedRestart.Controls.Add(this.cbBlockCommands);
			this.gbNeedRestart.Controls.Add(this.txtLocation);
			this.gbNeedRestart.Controls.Add(this.lblLocation);
			this.gbNeedRestart.Controls.Add(this.btnSelectLocation);
			this.gbNeedRestart.Location = new System.Drawing.Point(12, 10);
			this.gbNeedRestart.Name = "gbNeedRestart";
			this.gbNeedRestart.Size = new System.Drawing.Size(441, 114);
			this.gbNeedRestart.TabIndex = 0;
			this.gbNeedRestart.TabStop = false;
			this.gbNeedRestart.Text = "Need restart Backend Explorer settings";
			// 
			// cbBlockCommands
			// 
			this.cbBlockCommands.AutoSize = true;
			this.cbBlockCommands.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbBlockCommands.Location = new System.Drawing.Point(12, 75);
			this.cbBlockCommands.Name = "cbBlockCommands";
			this.cbBlockCommands.Size = new System.Drawing.Size(264, 17);
			this.cbBlockCommands.TabIndex = 3;
			this.cbBlockCommands.Text = "Block Solution Explorer, Class View and commands";
			this.cbBlockCommands.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnCancel.Location = new System.Drawing.Point(370, 139);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(83, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// SettingsDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(464, 174);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.gbNeedRestart);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SettingsDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Settings";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsDialog_FormClosing);
			this.gbNeedRestart.ResumeLayout(false);
			this.gbNeedRestart.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button btnSelectLocation;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.GroupBox gbNeedRestart;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtLocation;
		private System.Windows.Forms.CheckBox cbBlockCommands;
	}
}
