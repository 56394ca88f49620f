/*
 * A dialog for a new page template that reads its starting values from and writes its results to
 * the inherited Row, using lookup tables from the DataSet of ParentRow. On Load it binds the
 * language, charset and locale lists. If Row already has a positive PAGE_TEMPLATE_ID, Load
 * prefills the fields from it with CopyOf prefixed to the names, then resets the id to -1. When
 * the dialog closes with OK, FormClosing validates the input, keeping the dialog open if it fails,
 * and otherwise copies every field back into Row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
	/// <summary>Форма добавления шаблона страниц</summary>
	internal class AddNewTemplate : CommonAddNew
	{
	/// <summary>ctor</summary>
    public AddNewTemplate()
    {
        InitializeComponent();
    }
    
    /// <summary> Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing)
    {
            // Only the designer container is released here; base.Dispose handles the rest of the
            // form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    private System.ComponentModel.IContainer components;
       
    private TextBox txtTemplateName;
    private Label lblTemplateName;
    private Label lblCharset;
    private Label lblLocale;
    private ComboBox comboCharset;
    private ComboBox comboLocale;
    private GroupBox gbInternational;
    private GroupBox gbParameters;
    private TextBox txtFolderName;
    private TextBox txtDescription;
    private ComboBox comboLanguage;
    private TextBox txtNETTemplateName;
    private CheckBox cbUseSeparateFolder;
    private Label lblDescription;
    private Label lblNETLanguage;
    private Label lblNETTemplateName;
    private Label lblFolderName;
    private CheckBox cbEnableViewState;
    
    private void InitializeComponent() {
            this.txtTemplateName = new System.Windows.Forms.TextBox();
            this.lblTemplateName = new System.Windows.Forms.Label();
            this.lblCharset = new System.Windows.Forms.Label();
            this.lblLocale = new System.Windows.Forms.Label();
            this.comboCharset = new System.Windows.Forms.ComboBox();
            this.comboLocale = new System.Windows.Forms.ComboBox();
            this.gbInternational = new System.Windows.Forms.GroupBox();
            this.gbParameters = new System.Windows.Forms.GroupBox();
            this.lblFolderName = new System.Windows.Forms.Label();
            this.txtFolderName = new System.Windows.Forms.TextBox();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.comboLanguage = new System.Windows.Forms.ComboBox();
            this.txtNETTemplateName = new System.Windows.Forms.TextBox();
            this.cbUseSeparateFolder = new System.Windows.Forms.CheckBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblNETLanguage = new System.Windows.Forms.Label();
            this.lblNETTemplateName = new System.Windows.Forms.Label();
            this.cbEnableViewState = new System.Windows.Forms.CheckBox();
            this.gbInternational.SuspendLayout();
            this.gbParameters.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(383, 364);
            this.btnOK.TabIndex = 2;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(468, 364);
            this.btnCancel.TabIndex = 3;
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTemplateName.Location = new System.Drawing.Point(7, 32);
            this.txtTemplateName.MaxLength = 255;
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.Size = new System.Drawing.Size(275, 20);
            this.txtTemplateName.TabIndex = 1;
            // 
            // lblTemplateName
            // 
            this.lblTemplateName.AutoSize = true;
            this.lblTemplateName.Location = new System.Drawing.Point(4, 16);
            this.lblTemplateName.Name = "lblTemplateName";
            this.lblTemplateName.Size = new System.Drawing.Size(85, 13);
            this.lblTemplateName.TabIndex = 0;
            this.lblTemplateName.Text = "Template Name:";
            // 
            // lblCharset
            // 
            this.lblCharset.AutoSize = true;
            this.lblCharset.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblCharset.Location = new System.Drawing.Point(4, 18);
            this.lblCharset.Name = "lblCharset";
            this.lblCharset.Size = new System.Drawing.Size(46, 13);
            this.lblCharset.TabIndex = 0;
            this.lblCharset.Text = "Charset:";
            // 
            // lblLocale
            // 
            this.lblLocale.AutoSize = true;
            this.lblLocale.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLocale.Location = new System.Drawing.Point(4, 58);
            this.lblLocale.Name = "lblLocale";
            this.lblLocale.Size = new System.Drawing.Size(42, 13);
            this.lblLocale.TabIndex = 2;
            this.lblLocale.Text = "Locale:";
            // 
            // comboCharset
            // 
            this.comboCharset.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboCharset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboCharset.FormattingEnabled = true;
            this.comboCharset.Location = new System.Drawing.Point(7, 34);
            this.comboCharset.Name = "comboCharset";
            this.comboCharset.Size = new System.Drawing.Size(523, 21);
            this.comboCharset.TabIndex = 1;
            // 
            // comboLocale
            // 
            this.comboLocale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLocale.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboLocale.FormattingEnabled = true;
            this.comboLocale.Location = new System.Drawing.Point(7, 74);
            this.comboLocale.Name = "comboLocale";
            this.comboLocale.Size = new System.Drawing.Size(523, 21);
            this.comboLocale.TabIndex = 3;
            // 
            // gbInternational
            // 
            this.gbInternational.Controls.Add(this.comboCharset);
            this.gbInternational.Controls.Add(this.lblCharset);
            this.gbInternational.Controls.Add(this.lblLocale);
            this.gbInternational.Controls.Add(this.comboLocale);
            this.gbInternational.Location = new System.Drawing.Point(5, 237);
            this.gbInternational.Name = "gbInternational";
            this.gbInternational.Size = new System.Drawing.Size(538, 113);
            this.gbInternational.TabIndex = 1;
            this.gbInternational.TabStop = false;
            this.gbInternational.Text = "Inernational";
            // 
            // gbParameters
            // 
            this.gbParameters.Controls.Add(this.cbEnableViewState);
            this.gbParameters.Controls.Add(this.lblFolderName);
            this.gbParameters.Controls.Add(this.txtFolderName);
            this.gbParameters.Controls.Add(this.txtDescription);
            this.gbParameters.Controls.Add(this.comboLanguage);
            this.gbParameters.Controls.Add(this.txtNETTemplateName);
            this.gbParameters.Controls.Add(this.cbUseSeparateFolder);
            this.gbParameters.Controls.Add(this.lblDescription);
            this.gbParameters.Controls.Add(this.lblNETLanguage);
            this.gbParameters.Controls.Add(this.lblNETTemplateName);
            this.gbParameters.Controls.Add(this.txtTemplateName);
            this.gbParameters.Controls.Add(this.lblTemplateName);
            this.gbParameters.Location = new System.Drawing.Point(5, 12);
            this.gbParameters.Name = "gbParameters";
            this.gbParameters.Size = new System.Drawing.Size(538, 219);
            this.gbParameters.TabIndex = 0;
            this.gbParameters.TabStop = false;
            this.gbParameters.Text = "Parameters";
            // 
            // lblFolderName
            // 
            this.lblFolderName.AutoSize = true;
            this.lblFolderName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblFolderName.Location = new System.Drawing.Point(4, 174);
            this.lblFolderName.Name = "lblFolderName";
            this.lblFolderName.Size = new System.Drawing.Size(70, 13);
            this.lblFolderName.TabIndex = 7;
            this.lblFolderName.Text = "Folder Name:";
            // 
            // txtFolderName
            // 
            this.txtFolderName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtFolderName.Enabled = false;
            this.txtFolderName.Location = new System.Drawing.Point(7, 190);
            this.txtFolderName.MaxLength = 255;
            this.txtFolderName.Name = "txtFolderName";
            this.txtFolderName.Size = new System.Drawing.Size(275, 20);
            this.txtFolderName.TabIndex = 8;
            // 
            // txtDescription
            // 
            this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDescription.Location = new System.Drawing.Point(301, 32);
            this.txtDescription.MaxLength = 512;
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(229, 155);
            this.txtDescription.TabIndex = 10;
            // 
            // comboLanguage
            // 
            this.comboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboLanguage.FormattingEnabled = true;
            this.comboLanguage.Location = new System.Drawing.Point(7, 122);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(275, 21);
            this.comboLanguage.TabIndex = 5;
            // 
            // txtNETTemplateName
            // 
            this.txtNETTemplateName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtNETTemplateName.Location = new System.Drawing.Point(7, 79);
            this.txtNETTemplateName.MaxLength = 255;
            this.txtNETTemplateName.Name = "txtNETTemplateName";
            this.txtNETTemplateName.Size = new System.Drawing.Size(275, 20);
            this.txtNETTemplateName.TabIndex = 3;
            // 
            // cbUseSeparateFolder
            // 
            this.cbUseSeparateFolder.AutoSize = true;
            this.cbUseSeparateFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbUseSeparateFolder.Location = new System.Drawing.Point(7, 154);
            this.cbUseSeparateFolder.Name = "cbUseSeparateFolder";
            this.cbUseSeparateFolder.Size = new System.Drawing.Size(120, 17);
            this.cbUseSeparateFolder.TabIndex = 6;
            this.cbUseSeparateFolder.Text = "Use Separate Folder";
            this.cbUseSeparateFolder.UseVisualStyleBackColor = true;
            this.cbUseSeparateFolder.CheckedChanged += new System.EventHandler(this.cbUseSeparateFolder_CheckedChanged);
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDescription.Location = new System.Drawing.Point(298, 16);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(63, 13);
            this.lblDescription.TabIndex = 9;
            this.lblDescription.Text = "Description:";
            // 
            // lblNETLanguage
            // 
            this.lblNETLanguage.AutoSize = true;
            this.lblNETLanguage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNETLanguage.Location = new System.Drawing.Point(4, 107);
            this.lblNETLanguage.Name = "lblNETLanguage";
            this.lblNETLanguage.Size = new System.Drawing.Size(86, 13);
            this.lblNETLanguage.TabIndex = 4;
            this.lblNETLanguage.Text = ".NET Language:";
            // 
            // lblNETTemplateName
            // 
            this.lblNETTemplateName.AutoSize = true;
            this.lblNETTemplateName.Location = new System.Drawing.Point(4, 63);
            this.lblNETTemplateName.Name = "lblNETTemplateName";
            this.lblNETTemplateName.Size = new System.Drawing.Size(113, 13);
            this.lblNETTemplateName.TabIndex = 2;
            this.lblNETTemplateName.Text = ".NET Template Name:";
            // 
            // cbEnableViewState
            // 
            this.cbEnableViewState.AutoSize = true;
            this.cbEnableViewState.Checked = true;
            this.cbEnableViewState.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbEnableViewState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cbEnableViewState.Location = new System.Drawing.Point(301, 190);
            this.cbEnableViewState.Name = "cbEnableViewState";
            this.cbEnableViewState.Size = new System.Drawing.Size(107, 17);
            this.cbEnableViewState.TabIndex = 11;
            this.cbEnableViewState.Text = "Enable ViewState";
            this.cbEnableViewState.UseVisualStyleBackColor = true;
            // 
            // AddNewTemplate
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(549, 399);
            this.Controls.Add(this.gbParameters);
            this.Controls.Add(this.gbInternational);
            this.Name = "AddNewTemplate";
            this.ShowInTaskbar = false;
            this.Text = "Adding new template";
            this.Load += new System.EventHandler(this.AddNewTemplate_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddNewTemplate_FormClosing);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.gbInternational, 0);
            this.Controls.SetChildIndex(this.gbParameters, 0);
            this.gbInternational.ResumeLayout(false);
            this.gbInternational.PerformLayout();
            this.gbParameters.ResumeLayout(false);
            this.gbParameters.PerformLayout();
            this.ResumeLayout(false);

        }

		/// <summary>Заполняет список доступных кодировок</summary>
		/// <param name="ds">набор данных, содержащий таблицу CHARSET с полями CHARSET и CHARSET_NAME</param>
		/// <param name="comboCharset">комбобокс для заполнения</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static void FillCharset(DataSet ds, ComboBox comboCharset)
		{
			// A null DataSet or combo leaves the combo unbound and raises no error.
			if (ds != null && comboCharset != null)
			{
				comboCharset.DataSource = ds.Tables["CHARSET"];
				comboCharset.DisplayMember = "CHARSET_NAME";
				comboCharset.ValueMember = "CHARSET";
				// DataSource must be set before SelectedValue, otherwise there are no items for
				// the settings default to match.
				comboCharset.SelectedValue = ValroLix.PublishingExplorer2.AddinController.Properties.Settings.Default.DefaultCharset;
			}
		}

		/// <summary>Заполняет список доступных локалей</summary>
		/// <param name="ds">набор данных, содержащий таблицу LOCALE с полями LCID и LOCALE_NAME</param>
		/// <param name="comboLocale">комбобокс для заполнения</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static void FillLocale(DataSet ds, ComboBox comboLocale)
		{
			if (ds != null && comboLocale != null)
			{
				comboLocale.DataSource = ds.Tables["LOCALE"];
				comboLocale.DisplayMember = "LOCALE_NAME";
				comboLocale.ValueMember = "LCID";
				comboLocale.SelectedValue = ValroLix.PublishingExplorer2.AddinController.Properties.Settings.Default.DefaultLocale;
			}
		}


		private void AddNewTemplate_Load(object sender, EventArgs e)
		{
			// The lookup tables come from the DataSet that owns the parent row.
			DataSet ds = ParentRow.Table.DataSet;
			PropertyWindowHandler.CommonUtils.FillNetLanguage(ds, comboLanguage, (decimal)Loaders.ElementLoader.CSharpLanguageId);
			FillCharset(ds, comboCharset);
			FillLocale(ds, comboLocale);

            // A positive id means Row describes an existing template, so its values become the
            // starting point. For example, TEMPLATE_NAME "Main" shows as CopyOf followed by
            // "Main".
            if (( decimal)Row["PAGE_TEMPLATE_ID"] > 0)
            {
                txtTemplateName.Text = CopyOf + Row["TEMPLATE_NAME"];
                txtNETTemplateName.Text = CopyOf + Row["NET_TEMPLATE_NAME"];
                if (Row["TEMPLATE_FOLDER"] != null && Row["TEMPLATE_FOLDER"].ToString().Length > 0)
                {
                    txtFolderName.Text = Row["TEMPLATE_FOLDER"].ToString();
                    // Checking the box fires CheckedChanged, which enables the folder text box.
                    cbUseSeparateFolder.Checked = true;
                }
                else
                {
                    this.cbUseSeparateFolder.Checked = false;
                }
                txtDescription.Text = Row["DESCRIPTION"].ToString();
                this.comboLanguage.SelectedValue = Row["NET_LANGUAGE_ID"];
                // These assignments replace the settings defaults chosen by the Fill calls above,
                // so they must come after those calls.
                this.comboCharset.SelectedValue = Row["charset"];
                this.comboLocale.SelectedValue = Row["locale"];
                // A DBNull value leaves the box unchecked, overriding the designer default of
                // checked.
                this.cbEnableViewState.Checked = Row["ENABLE_VIEWSTATE"] != DBNull.Value && Convert.ToBoolean(Row["ENABLE_VIEWSTATE"]);
                Row["PAGE_TEMPLATE_ID"] = -1;
            }
		}


		private void cbUseSeparateFolder_CheckedChanged(object sender, EventArgs e)
		{
			// The folder box starts disabled in the designer and is editable only while the box is
			// checked.
			txtFolderName.Enabled = cbUseSeparateFolder.Checked;
		}

		private void AddNewTemplate_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any other result skips validation and leaves Row unchanged.
			if (DialogResult == DialogResult.OK)
			{
				// && binds tighter than ||, so the folder is required only when the box is
				// checked. A name whose normalized form is empty is also rejected.
				e.Cancel = txtTemplateName.Text.Length == 0 || cbUseSeparateFolder.Checked && txtFolderName.Text.Length == 0
					|| Loaders.LoaderStrategy.NormalizeTreeNodeName(txtTemplateName.Text).Length == 0;
				if (!e.Cancel)
				{
					Row["TEMPLATE_NAME"] = txtTemplateName.Text;
					// A blank .NET name is derived from the template name, so "My Page" becomes
					// "My_Page".
					Row["NET_TEMPLATE_NAME"] = txtNETTemplateName.Text.Length == 0 ? txtTemplateName.Text.Replace(' ', '_') : txtNETTemplateName.Text;
					// An unchecked box is stored as an empty string, which Load reads back as "no
					// separate folder".
					Row["TEMPLATE_FOLDER"] = cbUseSeparateFolder.Checked ? txtFolderName.Text : string.Empty;
					Row["DESCRIPTION"] = txtDescription.Text;
					Row["NET_LANGUAGE_ID"] = comboLanguage.SelectedValue;
					Row["charset"] = comboCharset.SelectedValue;
					Row["locale"] = comboLocale.SelectedValue;
					Row["ENABLE_VIEWSTATE"] = cbEnableViewState.Checked;
                    Row["DISABLE_DATABIND"] = false;
					Row["SITE_ID"] = ParentRow["SITE_ID"];
				}
			}
		}

	}
}
