namespace ValroLix.PublishingExplorer2.AddinController.Dialogs {
	partial class FieldChecker {
		/// <summary>
		/// Требуется переменная конструктора.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Освободить все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent() {
			this.lblCheckingFields = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblCheckingFields
			// 
			this.lblCheckingFields.BackColor = System.Drawing.Color.LightSteelBlue;
			this.lblCheckingFields.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCheckingFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCheckingFields.Font = new System.Drawing.Font("Arial", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.lblCheckingFields.Location = new System.Drawing.Point(0, 0);
			this.lblCheckingFields.Name = "lblCheckingFields";
			this.lblCheckingFields.Size = new System.Drawing.Size(158, 29);
			this.lblCheckingFields.TabIndex = 0;
			this.lblCheckingFields.Text = "  Checking fields.........";
			this.lblCheckingFields.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FieldChecker
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(158, 29);
			this.Controls.Add(this.lblCheckingFields);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FieldChecker";
			this.Opacity = 0.5;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "FieldChecker";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FieldChecker_FormClosing);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Label lblCheckingFields;
	}
}
