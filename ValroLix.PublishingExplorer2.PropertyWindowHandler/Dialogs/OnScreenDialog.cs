/*
 * Shows three on-screen editing settings of a DataRow in a dialog and writes them back when OK is
 * handled. Init reads the columns stage_edit_object_border, stage_edit_field_border and
 * stage_edit_object_type_mask as decimals. It pushes them through three private properties into
 * two radio groups and one check box group. The properties turn control state into numbers and
 * back through the controls' Tag values, with nothing cached. EndSuccessEdit stores those values
 * in the kept row between BeginEdit and EndEdit, while CancelEdit rolls the row back. Init must be
 * called with a non-null row before OK is handled.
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
	/// Edits the on-screen editing parameters of a row.
	/// </summary>
	internal class OnScreenDialog : CommonDialog
	{
		/// <summary>
		/// The Tag of each radio button, set in InitializeComponent, is the number stored in the
		/// row, so editing a Tag changes what that choice means in the stored data.
		/// </summary>
		private System.Windows.Forms.GroupBox gbFieldBorder;
		private System.Windows.Forms.RadioButton rbFieldBorderNever;
		private System.Windows.Forms.RadioButton rbFieldBorderOnMouseOver;
		private System.Windows.Forms.RadioButton rbFieldBorderAlways;
		private System.Windows.Forms.CheckBox cbASPObject;
		private System.Windows.Forms.CheckBox cbPublishingContainer;
		private System.Windows.Forms.GroupBox gbAllowForObjects;
		private System.Windows.Forms.RadioButton rbObjectBorderNever;
		private System.Windows.Forms.GroupBox gbObjectBorder;
		private System.Windows.Forms.RadioButton rbObjectBorderOnMouseOver;
		private System.Windows.Forms.RadioButton rbObjectBorderAlways;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// Holds the row given to Init; EndSuccessEdit writes to it and CancelEdit rolls it back.
		/// </summary>
		private System.Data.DataRow	dr = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			this.gbFieldBorder = new System.Windows.Forms.GroupBox();
			this.rbFieldBorderNever = new System.Windows.Forms.RadioButton();
			this.rbFieldBorderOnMouseOver = new System.Windows.Forms.RadioButton();
			this.rbFieldBorderAlways = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.cbASPObject = new System.Windows.Forms.CheckBox();
			this.cbPublishingContainer = new System.Windows.Forms.CheckBox();
			this.gbAllowForObjects = new System.Windows.Forms.GroupBox();
			this.rbObjectBorderNever = new System.Windows.Forms.RadioButton();
			this.gbObjectBorder = new System.Windows.Forms.GroupBox();
			this.rbObjectBorderOnMouseOver = new System.Windows.Forms.RadioButton();
			this.rbObjectBorderAlways = new System.Windows.Forms.RadioButton();
			this.gbFieldBorder.SuspendLayout();
			this.gbAllowForObjects.SuspendLayout();
			this.gbObjectBorder.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbFieldBorder
			// 
			this.gbFieldBorder.Controls.Add(this.rbFieldBorderNever);
			this.gbFieldBorder.Controls.Add(this.rbFieldBorderOnMouseOver);
			this.gbFieldBorder.Controls.Add(this.rbFieldBorderAlways);
			this.gbFieldBorder.Location = new System.Drawing.Point(12, 75);
			this.gbFieldBorder.Name = "gbFieldBorder";
			this.gbFieldBorder.Size = new System.Drawing.Size(257, 57);
			this.gbFieldBorder.TabIndex = 1;
			this.gbFieldBorder.TabStop = false;
			this.gbFieldBorder.Text = "Field Border";
			// 
			// rbFieldBorderNever
			// 
			this.rbFieldBorderNever.AutoSize = true;
			this.rbFieldBorderNever.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbFieldBorderNever.Location = new System.Drawing.Point(189, 20);
			this.rbFieldBorderNever.Name = "rbFieldBorderNever";
			this.rbFieldBorderNever.Size = new System.Drawing.Size(56, 17);
			this.rbFieldBorderNever.TabIndex = 2;
			this.rbFieldBorderNever.TabStop = true;
			this.rbFieldBorderNever.Tag = "0";
			this.rbFieldBorderNever.Text = " Never";
			this.rbFieldBorderNever.UseVisualStyleBackColor = true;
			// 
			// rbFieldBorderOnMouseOver
			// 
			this.rbFieldBorderOnMouseOver.AutoSize = true;
			this.rbFieldBorderOnMouseOver.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbFieldBorderOnMouseOver.Location = new System.Drawing.Point(79, 20);
			this.rbFieldBorderOnMouseOver.Name = "rbFieldBorderOnMouseOver";
			this.rbFieldBorderOnMouseOver.Size = new System.Drawing.Size(99, 17);
			this.rbFieldBorderOnMouseOver.TabIndex = 1;
			this.rbFieldBorderOnMouseOver.TabStop = true;
			this.rbFieldBorderOnMouseOver.Tag = "1";
			this.rbFieldBorderOnMouseOver.Text = "On Mouse Over";
			this.rbFieldBorderOnMouseOver.UseVisualStyleBackColor = true;
			// 
			// rbFieldBorderAlways
			// 
			this.rbFieldBorderAlways.AutoSize = true;
			this.rbFieldBorderAlways.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbFieldBorderAlways.Location = new System.Drawing.Point(15, 20);
			this.rbFieldBorderAlways.Name = "rbFieldBorderAlways";
			this.rbFieldBorderAlways.Size = new System.Drawing.Size(57, 17);
			this.rbFieldBorderAlways.TabIndex = 0;
			this.rbFieldBorderAlways.TabStop = true;
			this.rbFieldBorderAlways.Tag = "2";
			this.rbFieldBorderAlways.Text = "Always";
			this.rbFieldBorderAlways.UseVisualStyleBackColor = true;
			// 
			// cbASPObject
			// 
			this.cbASPObject.AutoSize = true;
			this.cbASPObject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbASPObject.Location = new System.Drawing.Point(165, 20);
			this.cbASPObject.Name = "cbASPObject";
			this.cbASPObject.Size = new System.Drawing.Size(60, 17);
			this.cbASPObject.TabIndex = 1;
			this.cbASPObject.Tag = "1";
			this.cbASPObject.Text = "Generic";
			this.cbASPObject.UseVisualStyleBackColor = true;
			// 
			// cbPublishingContainer
			// 
			this.cbPublishingContainer.AutoSize = true;
			this.cbPublishingContainer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbPublishingContainer.Location = new System.Drawing.Point(15, 20);
			this.cbPublishingContainer.Name = "cbPublishingContainer";
			this.cbPublishingContainer.Size = new System.Drawing.Size(119, 17);
			this.cbPublishingContainer.TabIndex = 0;
			this.cbPublishingContainer.Tag = "2";
			this.cbPublishingContainer.Text = "Publishing Container";
			this.cbPublishingContainer.UseVisualStyleBackColor = true;
			// 
			// gbAllowForObjects
			// 
			this.gbAllowForObjects.Controls.Add(this.cbASPObject);
			this.gbAllowForObjects.Controls.Add(this.cbPublishingContainer);
			this.gbAllowForObjects.Location = new System.Drawing.Point(12, 138);
			this.gbAllowForObjects.Name = "gbAllowForObjects";
			this.gbAllowForObjects.Size = new System.Drawing.Size(257, 57);
			this.gbAllowForObjects.TabIndex = 2;
			this.gbAllowForObjects.TabStop = false;
			this.gbAllowForObjects.Text = "Allow for Objects";
			// 
			// rbObjectBorderNever
			// 
			this.rbObjectBorderNever.AutoSize = true;
			this.rbObjectBorderNever.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbObjectBorderNever.Location = new System.Drawing.Point(189, 19);
			this.rbObjectBorderNever.Name = "rbObjectBorderNever";
			this.rbObjectBorderNever.Size = new System.Drawing.Size(56, 17);
			this.rbObjectBorderNever.TabIndex = 2;
			this.rbObjectBorderNever.TabStop = true;
			this.rbObjectBorderNever.Tag = "0";
			this.rbObjectBorderNever.Text = " Never";
			this.rbObjectBorderNever.UseVisualStyleBackColor = true;
			// 
			// gbObjectBorder
			// 
			this.gbObjectBorder.Controls.Add(this.rbObjectBorderNever);
			this.gbObjectBorder.Controls.Add(this.rbObjectBorderOnMouseOver);
			this.gbObjectBorder.Controls.Add(this.rbObjectBorderAlways);
			this.gbObjectBorder.Location = new System.Drawing.Point(12, 12);
			this.gbObjectBorder.Name = "gbObjectBorder";
			this.gbObjectBorder.Size = new System.Drawing.Size(257, 57);
			this.gbObjectBorder.TabIndex = 0;
			this.gbObjectBorder.TabStop = false;
			this.gbObjectBorder.Text = "Object Border";
			// 
			// rbObjectBorderOnMouseOver
			// 
			this.rbObjectBorderOnMouseOver.AutoSize = true;
			this.rbObjectBorderOnMouseOver.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbObjectBorderOnMouseOver.Location = new System.Drawing.Point(79, 19);
			this.rbObjectBorderOnMouseOver.Name = "rbObjectBorderOnMouseOver";
			this.rbObjectBorderOnMouseOver.Size = new System.Drawing.Size(99, 17);
			this.rbObjectBorderOnMouseOver.TabIndex = 1;
			this.rbObjectBorderOnMouseOver.TabStop = true;
			this.rbObjectBorderOnMouseOver.Tag = "1";
			this.rbObjectBorderOnMouseOver.Text = "On Mouse Over";
			this.rbObjectBorderOnMouseOver.UseVisualStyleBackColor = true;
			// 
			// rbObjectBorderAlways
			// 
			this.rbObjectBorderAlways.AutoSize = true;
			this.rbObjectBorderAlways.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.rbObjectBorderAlways.Location = new System.Drawing.Point(15, 19);
			this.rbObjectBorderAlways.Name = "rbObjectBorderAlways";
			this.rbObjectBorderAlways.Size = new System.Drawing.Size(57, 17);
			this.rbObjectBorderAlways.TabIndex = 0;
			this.rbObjectBorderAlways.TabStop = true;
			this.rbObjectBorderAlways.Tag = "2";
			this.rbObjectBorderAlways.Text = "Always";
			this.rbObjectBorderAlways.UseVisualStyleBackColor = true;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(194, 211);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(113, 211);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// OnScreenDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(279, 247);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.gbFieldBorder);
			this.Controls.Add(this.gbAllowForObjects);
			this.Controls.Add(this.gbObjectBorder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "OnScreenDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Edit OnScreen parameters";
			this.gbFieldBorder.ResumeLayout(false);
			this.gbFieldBorder.PerformLayout();
			this.gbAllowForObjects.ResumeLayout(false);
			this.gbAllowForObjects.PerformLayout();
			this.gbObjectBorder.ResumeLayout(false);
			this.gbObjectBorder.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public OnScreenDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns the Tag of the first checked radio button as a number: Never 0, On Mouse Over 1,
		/// Always 2. If none is checked it returns 0, which cannot be told apart from Never.
		/// </summary>
		static private decimal GetRadioValues(GroupBox gb)
		{
			decimal result = 0;
			foreach(Control ctrl in gb.Controls)
			{
				// The as cast yields null for any control that is not a radio button, so other
				// controls in the group are skipped.
				RadioButton radioButton = ctrl as RadioButton;
				if ((radioButton != null) && radioButton.Checked)
				{
					result = Convert.ToDecimal(radioButton.Tag);
					// Radio buttons in one container are mutually exclusive, so at most one is
					// checked and the loop can stop at the first.
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Checks the button whose Tag equals the value. A value that matches no Tag leaves every
		/// button in the group unchecked.
		/// </summary>
		static private void SetRadioValues(GroupBox gb, decimal value)
		{
			foreach(Control ctrl in gb.Controls)
			{
				RadioButton radioButton = ctrl as RadioButton;
				if (radioButton != null)
				{
					// Every button is assigned, so a button that was checked before is cleared;
					// with value 1, only the On Mouse Over button (Tag "1") ends up checked.
					radioButton.Checked = ((Convert.ToDecimal(radioButton.Tag) == value));
				}
			}

		}

		/// <summary>
		/// The check box Tags are separate bits (Generic 1, Publishing Container 2), so their sum
		/// is a bit mask. For example, both checked gives 3.
		/// </summary>
		static private decimal GetCheckValues(GroupBox gb)
		{
			decimal result = 0;
			foreach(Control ctrl in gb.Controls)
			{
				CheckBox checkBox = ctrl as CheckBox;
				if ((checkBox != null) && checkBox.Checked)
				{
					result += Convert.ToDecimal(checkBox.Tag);
				}
			}
			return result;
		}

		/// <summary>
		/// A box is checked when all of its Tag bits are set in the value: 3 checks both boxes and
		/// 2 checks only Publishing Container. The value is converted to Int32 before masking, so a
		/// fractional value is rounded.
		/// </summary>
		static private void SetCheckValues(GroupBox gb, decimal value)
		{
			foreach(Control ctrl in gb.Controls)
			{
				CheckBox checkBox = ctrl as CheckBox;
				if (checkBox != null)
				{
					// For value 1, Generic gives 1 & 1 = 1 and is checked, while Publishing
					// Container gives 2 & 1 = 0 and is cleared.
					checkBox.Checked = ((Convert.ToInt32(checkBox.Tag) & Convert.ToInt32(value)) == Convert.ToInt32(checkBox.Tag));
				}
			}
		}

		/// <summary>
		/// Reads and writes the controls directly, so the getter returns whatever the user has
		/// checked at the moment it is called.
		/// </summary>
		private decimal StageEditObjectBorder
		{
			get { return  GetRadioValues(gbObjectBorder); }
			set { SetRadioValues(gbObjectBorder, value); }
		}

		private decimal StageEditFieldBorder
		{
			get { return  GetRadioValues(gbFieldBorder); }
			set { SetRadioValues(gbFieldBorder, value); }
		}

		private decimal StageEditObjectTypeMask
		{
			get {return  GetCheckValues(gbAllowForObjects); }
			set { SetCheckValues(gbAllowForObjects, value); }
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1500:VariableNamesShouldNotMatchFieldNames", MessageId = "dr")]
		public void Init(DataRow dr, bool enable)
		{
			// Enabling runs before the null check, so the controls follow the enable flag even
			// when no row is given.
			SetEnableControls(this.Controls, enable);
			if (dr != null)
			{
				// Each column must hold a value convertible to decimal; a DBNull here throws.
				this.StageEditObjectBorder = Convert.ToDecimal(dr["stage_edit_object_border"]);
				this.StageEditFieldBorder = Convert.ToDecimal(dr["stage_edit_field_border"]);
				this.StageEditObjectTypeMask = Convert.ToDecimal(dr["stage_edit_object_type_mask"]);
				// The row is kept only when it is non-null, so a call with null leaves any earlier
				// row in place.
				this.dr = dr;
			}
		}

		protected override void CancelEdit()
		{
			// With no stored row there is nothing to roll back, so the call is skipped.
			if (dr != null)
			{
				this.dr.CancelEdit();
			}
		}

		protected override void EndSuccessEdit()
		{
			// The row is used without a null check, so Init must have been called with a non-null
			// row before OK is handled.
			this.dr.BeginEdit();
			this.dr["stage_edit_object_border"] = this.StageEditObjectBorder;
			this.dr["stage_edit_field_border"] = this.StageEditFieldBorder;
			this.dr["stage_edit_object_type_mask"] = this.StageEditObjectTypeMask;
			// EndEdit commits the three assignments together; DataRow holds back its validation
			// and change events between BeginEdit and EndEdit.
			this.dr.EndEdit();
		}
	}
}
