/*
 * Fills in a new object row (Row) under ParentRow, working on the DataSet that both rows share.
 * Load binds the type, response page and parent-object combos, then either sets up a fresh object
 * or, when Row already has a positive OBJECT_ID, a copy whose CONTAINER and CONTENT_FORM rows are
 * duplicated under placeholder key -1. The override checkbox, type combo and parent-object combo
 * handlers call one another to keep control states and selections in step. When the dialog closes
 * with OK, FormClosing validates the input, writes it to Row and, for a fresh type 2 or 9 object,
 * adds a detail row keyed -1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ValroLix.PublishingExplorer2.AddinController.Loaders;
using ValroLix.PublishingExplorer2.AddinController.Controllers;
using ValroLix.PublishingExplorer2.PropertyWindowHandler;

namespace ValroLix.PublishingExplorer2.AddinController.Dialogs
{
	internal class AddNewObject : CommonAddNew
	{
		/// <summary>
		/// Set by Load in copy mode. FormClosing reads it to skip building new CONTAINER or
		/// CONTENT_FORM rows, because Load has already copied them.
		/// </summary>
		private bool createLike;

		private IContainer components = null;
		private Label lblObjectName;
		private Label lblNETObjectName;
		private Label lblObjectType;
		private Label lblDescription;
		private TextBox txtObjectName;
		private TextBox txtDescription;
		private TextBox txtNETObjectName;
		private ComboBox comboObjectType;
		private ComboBox comboContent;
		private Label lblContent;
		private CheckBox cbOverrideParent;
		private ComboBox comboParentObject;
		private Label lblParentObject;
		private CheckBox cbGenerateScript;
		private Label lblSubmission;
		private ComboBox comboSubmission;
		private CheckBox cbCopyFormats;
		private GroupBox gbOverridesParent;
		private CheckBox cbEnableViewState;

		public bool CopyDefaultFormat
		{
			// Formats are copied only when the object overrides a parent and the user also ticks
			// this box.
			get { return cbOverrideParent.Checked && cbCopyFormats.Checked; }
		}

		public AddNewObject()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
		}

		private void AddNewObject_Load(object sender, EventArgs e)
		{
			// This is reset on every load, so a reused dialog does not keep copy mode from an
			// earlier run.
			createLike = false;
			// Controls locked by an earlier copy run are re-enabled before the mode is decided
			// below.
			cbOverrideParent.Enabled = comboObjectType.Enabled = comboContent.Enabled = true;
			// Lookup tables come from ParentRow's DataSet, and the copy branch and FormClosing
			// read the same tables through Row.Table.DataSet.
			DataSet ds = ParentRow.Table.DataSet;
			comboObjectType.DataSource = ds.Tables["OBJECT_TYPE"];
			comboObjectType.DisplayMember = "TYPE_NAME";
			comboObjectType.ValueMember = "OBJECT_TYPE_ID";
			
			decimal siteId = CommonUtils.GetSiteId(ParentRow);
			CommonUtils.FillSubmission(ds, comboSubmission, siteId, null);

			DataView dv = new DataView(ds.Tables["Template_Objects"]);
			// The raw id is inlined, so only objects of the parent's template are listed. For
			// example, PAGE_TEMPLATE_ID 7 gives "[PAGE_TEMPLATE_ID] = 7".
			dv.RowFilter = string.Format("[PAGE_TEMPLATE_ID] = {0}", ParentRow["PAGE_TEMPLATE_ID"]);
			dv.Sort = "OBJECT_NAME ASC";
			comboParentObject.DataSource = dv;
			comboParentObject.ValueMember = "OBJECT_ID";
			comboParentObject.DisplayMember = "OBJECT_NAME";

			// An object added to Template_Objects cannot override a parent, so the box is cleared
			// and locked; rows of other tables may override one of the template's objects.
			if (Row.Table.TableName == "Template_Objects")
			{
				cbOverrideParent.Checked = cbOverrideParent.Enabled = false;
			}
			else
			{
				cbOverrideParent.Enabled = true;
			}
			// Setting Checked to a value it already has raises no CheckedChanged event, so the
			// handler is called directly to sync the controls' enabled state.
			cbOverrideParent_CheckedChanged(this, EventArgs.Empty);

			// A positive id means an existing object is being copied. The copy keeps the source's
			// type, content and response page, so those controls are locked.
			if ((decimal)Row["OBJECT_ID"] > 0)
			{
				createLike = true;
				cbOverrideParent.Checked = false;
				txtObjectName.Text = CopyOf + Row["OBJECT_NAME"];
				txtNETObjectName.Text = CopyOf + Row["NET_OBJECT_NAME"];
				// If the type differs from the current one, selecting it raises
				// comboObjectType_SelectedIndexChanged, which refills comboContent so the content
				// id chosen below can be matched.
				comboObjectType.SelectedValue = Row["OBJECT_TYPE_ID"];
				txtDescription.Text = Row["DESCRIPTION"].ToString();

				DataTable containerTable = Row.Table.DataSet.Tables["CONTAINER"];
				// Find relies on CONTAINER being keyed by OBJECT_ID, which gives at most one
				// detail row per object.
				DataRow containerRow = containerTable.Rows.Find(Row["OBJECT_ID"]);

				if (containerRow != null)
				{
					comboContent.SelectedValue = containerRow["CONTENT_ID"];
					// The table is looked up by OBJECT_ID, so earlier placeholder rows are cleared
					// before a new -1 row is added. A second -1 row would clash with the key.
					DataMerger.ClearObjectParametersFantomRows(containerTable);
					DataRow containerCopy = containerTable.NewRow();
					// ItemArray copies every column value, so the copy keeps the source's content
					// and settings and only its key changes next.
					containerCopy.ItemArray = containerRow.ItemArray;
					// The copy gets the placeholder key -1 so it belongs to the new object. Row's
					// own OBJECT_ID is switched to -1 only afterwards, at the end of this block.
					containerCopy["OBJECT_ID"] = -1;
					containerTable.Rows.Add(containerCopy);
				}

				DataTable contentFormTable = Row.Table.DataSet.Tables["CONTENT_FORM"];
				DataRow contentFormRow = contentFormTable.Rows.Find(Row["OBJECT_ID"]);

				if (contentFormRow != null)
				{
					// The CONTENT_FORM row is handled like the container row: the source's
					// response page is shown, and a copy keyed -1 replaces earlier placeholders.
					comboSubmission.SelectedValue = contentFormRow["thank_you_page_id"];
					DataMerger.ClearObjectParametersFantomRows(contentFormTable);
					DataRow contentFormCopy = contentFormTable.NewRow();
					contentFormCopy.ItemArray = contentFormRow.ItemArray;
					contentFormCopy["OBJECT_ID"] = -1;
					contentFormTable.Rows.Add(contentFormCopy);
				}

				// This must come after both Find calls, which still need the source object's id to
				// locate its CONTAINER and CONTENT_FORM rows.
				Row["OBJECT_ID"] = -1;
				cbOverrideParent.Enabled = comboObjectType.Enabled = comboContent.Enabled 
					= comboSubmission.Enabled = cbGenerateScript.Enabled = false;
			}
		}

		private void comboObjectType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 while the combo is empty or being rebound, and SelectedValue is
			// then not usable.
			if (comboObjectType.SelectedIndex > -1)
			{
				// Clearing first leaves the combo empty for types without content, which
				// FormClosing's content check does not require.
				comboContent.DataSource = null;

				decimal objectTypeId;
				if (decimal.TryParse(comboObjectType.SelectedValue.ToString(), out objectTypeId))
				{
					// Only types 2 and 9 take content: 2 reads from CONTAINER and 9 from
					// CONTENT_FORM. Type 9 alone also uses a response page and the script option.
					if (objectTypeId == 2 || objectTypeId == 9)
					{
						CommonUtils.FillContent(ParentRow.Table.DataSet, comboContent, objectTypeId == 2, CommonUtils.GetSiteId(ParentRow), null);
						// While overriding, content follows the parent object, so the user cannot
						// pick it.
						comboContent.Enabled = !cbOverrideParent.Checked;
					}
					else
					{
						comboContent.Enabled = false;
					}
					cbGenerateScript.Enabled = comboSubmission.Enabled = objectTypeId == 9;
				}
			}
		}

		private void cbOverrideParent_CheckedChanged(object sender, EventArgs e)
		{
			gbOverridesParent.Enabled = cbOverrideParent.Checked;
			// Overriding and own naming exclude each other: checked enables the parent group and
			// locks the names and content, and unchecked does the reverse.
			txtObjectName.Enabled = txtNETObjectName.Enabled = comboContent.Enabled = !cbOverrideParent.Checked;
			if (cbOverrideParent.Checked)
			{
				// Names are cleared because FormClosing takes them from the parent, and the parent
				// handler then copies the parent's type and content.
				txtObjectName.Text = txtNETObjectName.Text = string.Empty;
				comboParentObject_SelectedIndexChanged(this, EventArgs.Empty);
			}
			else
			{
				// Unchecking re-runs the type handler, so content is enabled again for types 2 and
				// 9 and disabled for others.
				comboObjectType_SelectedIndexChanged(this, EventArgs.Empty);
			}
		}

		private void comboParentObject_SelectedIndexChanged(object sender, EventArgs e)
		{
			// While the combo is binding, SelectedValue may not yet be a decimal id. Also, when
			// the group box is disabled, this combo reports Enabled as false, so nothing runs
			// unless overriding.
			if (comboParentObject.Enabled && comboParentObject.SelectedValue is decimal)
			{
				DataSet ds = Row.Table.DataSet;
				DataRow dr = ds.Tables["Template_Objects"].Rows.Find(comboParentObject.SelectedValue);
				int objectTypeId = Convert.ToInt32(dr["OBJECT_TYPE_ID"]); 
				// The type handler is also called directly because assigning an already-selected
				// value raises no event, and comboContent must be refilled before the parent's
				// content is selected.
				comboObjectType.SelectedValue = dr["OBJECT_TYPE_ID"];
				comboObjectType_SelectedIndexChanged(this, EventArgs.Empty);
				DataRow drCont = null;
				// Type 2 takes its content id from CONTAINER and type 9 from CONTENT_FORM, both
				// keyed by the parent's OBJECT_ID. Other types leave drCont null and the content
				// combo untouched.
				if (objectTypeId == 2)
				{
					drCont = ds.Tables["CONTAINER"].Rows.Find(comboParentObject.SelectedValue);
				}
				else if (objectTypeId == 9)
				{
					drCont = ds.Tables["CONTENT_FORM"].Rows.Find(comboParentObject.SelectedValue);
				}
				if (drCont != null)
				{
					comboContent.SelectedValue = drCont["CONTENT_ID"];
				}
			}
		}

		private void AddNewObject_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Cancel or closing the window skips validation, and this method then writes nothing.
			if (DialogResult == DialogResult.OK)
			{
				// A missing type becomes -1 and fails the check below. For example, type 9 with no
				// response page selected keeps the dialog open even when the name and content are
				// filled.
				decimal objectTypeId = comboObjectType.SelectedValue != null ? Convert.ToDecimal(comboObjectType.SelectedValue) : -1;
				// Setting Cancel keeps the dialog open with nothing written to Row. The name is
				// required only while it is editable, because an override takes the parent's name.
				e.Cancel = ((txtObjectName.Enabled && LoaderStrategy.NormalizeTreeNodeName(txtObjectName.Text).Length == 0)
					|| (cbOverrideParent.Checked && comboParentObject.SelectedValue == null)
					|| objectTypeId < 0 || ((objectTypeId == 2 || objectTypeId == 9) && comboContent.SelectedValue == null)
					|| (objectTypeId == 9 && comboSubmission.SelectedValue == null));

				if (!e.Cancel)
				{
					DataSet ds = ParentRow.Table.DataSet;

					if (cbOverrideParent.Checked)
					{
						// Validation above keeps the dialog open until a parent object is selected.
						DataRow parentObjectRow = ds.Tables["Template_Objects"].Rows.Find(comboParentObject.SelectedValue);
						Row["OBJECT_NAME"] = parentObjectRow["OBJECT_NAME"];
						Row["NET_OBJECT_NAME"] = parentObjectRow["NET_OBJECT_NAME"];
						Row["PARENT_OBJECT_ID"] = parentObjectRow["OBJECT_ID"];
					}
					else
					{
						Row["OBJECT_NAME"] = txtObjectName.Text;
						// An empty .NET name is derived from the object name, e.g. "Main Box"
						// becomes "Main_Box".
						Row["NET_OBJECT_NAME"] = (txtNETObjectName.Text.Length == 0) ? txtObjectName.Text.Replace(' ', '_') : txtNETObjectName.Text;
					}
					// Type, description, view state and template id are written whether the object
					// overrides, is copied or is fresh.
					Row["OBJECT_TYPE_ID"] = objectTypeId;
					Row["DESCRIPTION"] = txtDescription.Text;
					Row["ENABLE_VIEWSTATE"] = cbEnableViewState.Checked;
					Row["PAGE_TEMPLATE_ID"] = ParentRow["PAGE_TEMPLATE_ID"];
					// Only rows of Page_Objects also take the page id from ParentRow.
					if (TableName == "Page_Objects")
					{
						Row["PAGE_ID"] = ParentRow["PAGE_ID"];
					}

					// Copies already got their detail rows in Load, and overriding objects take
					// theirs from the parent. So a new CONTAINER or CONTENT_FORM row is built only
					// for a fresh object.
					if (createLike == false && !cbOverrideParent.Checked)
					{
						if (objectTypeId == 2 || objectTypeId == 9)
						{
							DataTable dt = null;
							DataRow dr = null;
							if (objectTypeId == 2)
							{
								dt = ds.Tables["CONTAINER"];
								dr = dt.NewRow();
								dr["SCHEDULE_DEPENDENCE"] = 1;
								dr["ROTATE_CONTENT"] = dr["APPLY_SECURITY"] = dr["SHOW_ARCHIVED"] = 0;
							}
							else if (objectTypeId == 9)
							{
								dt = ds.Tables["CONTENT_FORM"];
								dr = dt.NewRow();
								dr["generate_update_script"] = cbGenerateScript.Checked ? 1 : 0;
								dr["thank_you_page_id"] = comboSubmission.SelectedValue;
								// The language is read from the Templates row keyed by the
								// PAGE_TEMPLATE_ID just written to Row.
								dr["NET_LANGUAGE_ID"] = cbOverrideParent.Checked
									? ElementLoader.CSharpLanguageId : Convert.ToInt32(ds.Tables["Templates"].Rows.Find(Row["PAGE_TEMPLATE_ID"])["NET_LANGUAGE_ID"]);
							}
							if (dt != null)
							{
								// As in Load, earlier -1 rows are cleared before the new one is
								// added, so the key does not clash.
								DataMerger.ClearObjectParametersFantomRows(dt);
								dr["OBJECT_ID"] = -1;
								dr["CONTENT_ID"] = comboContent.SelectedValue;
								dt.Rows.Add(dr);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Releases any designer-held components, then the base form's resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays out the controls. btnOK and btnCancel come from the base dialog and are only placed
		/// and set as the accept and cancel buttons. Load, FormClosing and the three selection
		/// handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblObjectName = new System.Windows.Forms.Label();
			this.lblNETObjectName = new System.Windows.Forms.Label();
			this.lblObjectType = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtObjectName = new System.Windows.Forms.TextBox();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.txtNETObjectName = new System.Windows.Forms.TextBox();
			this.comboObjectType = new System.Windows.Forms.ComboBox();
			this.comboContent = new System.Windows.Forms.ComboBox();
			this.lblContent = new System.Windows.Forms.Label();
			this.cbOverrideParent = new System.Windows.Forms.CheckBox();
			this.comboParentObject = new System.Windows.Forms.ComboBox();
			this.lblParentObject = new System.Windows.Forms.Label();
			this.cbGenerateScript = new System.Windows.Forms.CheckBox();
			this.lblSubmission = new System.Windows.Forms.Label();
			this.comboSubmission = new System.Windows.Forms.ComboBox();
			this.cbCopyFormats = new System.Windows.Forms.CheckBox();
			this.gbOverridesParent = new System.Windows.Forms.GroupBox();
			this.cbEnableViewState = new System.Windows.Forms.CheckBox();
			this.gbOverridesParent.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(250, 420);
			this.btnOK.TabIndex = 8;
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(331, 420);
			this.btnCancel.TabIndex = 9;
			// 
			// lblObjectName
			// 
			this.lblObjectName.AutoSize = true;
			this.lblObjectName.Location = new System.Drawing.Point(15, 120);
			this.lblObjectName.Name = "lblObjectName";
			this.lblObjectName.Size = new System.Drawing.Size(72, 13);
			this.lblObjectName.TabIndex = 0;
			this.lblObjectName.Text = "Object Name:";
			// 
			// lblNETObjectName
			// 
			this.lblNETObjectName.AutoSize = true;
			this.lblNETObjectName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblNETObjectName.Location = new System.Drawing.Point(15, 152);
			this.lblNETObjectName.Name = "lblNETObjectName";
			this.lblNETObjectName.Size = new System.Drawing.Size(100, 13);
			this.lblNETObjectName.TabIndex = 2;
			this.lblNETObjectName.Text = ".NET Object Name:";
			// 
			// lblObjectType
			// 
			this.lblObjectType.AutoSize = true;
			this.lblObjectType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblObjectType.Location = new System.Drawing.Point(15, 185);
			this.lblObjectType.Name = "lblObjectType";
			this.lblObjectType.Size = new System.Drawing.Size(68, 13);
			this.lblObjectType.TabIndex = 4;
			this.lblObjectType.Text = "Object Type:";
			// 
			// lblDescription
			// 
			this.lblDescription.AutoSize = true;
			this.lblDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblDescription.Location = new System.Drawing.Point(15, 312);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(63, 13);
			this.lblDescription.TabIndex = 6;
			this.lblDescription.Text = "Description:";
			// 
			// txtObjectName
			// 
			this.txtObjectName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtObjectName.Location = new System.Drawing.Point(154, 118);
			this.txtObjectName.MaxLength = 255;
			this.txtObjectName.Name = "txtObjectName";
			this.txtObjectName.Size = new System.Drawing.Size(252, 20);
			this.txtObjectName.TabIndex = 1;
			// 
			// txtDescription
			// 
			this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDescription.Location = new System.Drawing.Point(154, 310);
			this.txtDescription.MaxLength = 512;
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Size = new System.Drawing.Size(252, 83);
			this.txtDescription.TabIndex = 7;
			// 
			// txtNETObjectName
			// 
			this.txtNETObjectName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNETObjectName.Location = new System.Drawing.Point(154, 150);
			this.txtNETObjectName.MaxLength = 255;
			this.txtNETObjectName.Name = "txtNETObjectName";
			this.txtNETObjectName.Size = new System.Drawing.Size(252, 20);
			this.txtNETObjectName.TabIndex = 3;
			// 
			// comboObjectType
			// 
			this.comboObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboObjectType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboObjectType.FormattingEnabled = true;
			this.comboObjectType.Location = new System.Drawing.Point(154, 182);
			this.comboObjectType.Name = "comboObjectType";
			this.comboObjectType.Size = new System.Drawing.Size(252, 21);
			this.comboObjectType.TabIndex = 5;
			this.comboObjectType.SelectedIndexChanged += new System.EventHandler(this.comboObjectType_SelectedIndexChanged);
			// 
			// comboContent
			// 
			this.comboContent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboContent.Enabled = false;
			this.comboContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboContent.FormattingEnabled = true;
			this.comboContent.Location = new System.Drawing.Point(154, 215);
			this.comboContent.Name = "comboContent";
			this.comboContent.Size = new System.Drawing.Size(252, 21);
			this.comboContent.TabIndex = 11;
			// 
			// lblContent
			// 
			this.lblContent.AutoSize = true;
			this.lblContent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblContent.Location = new System.Drawing.Point(15, 218);
			this.lblContent.Name = "lblContent";
			this.lblContent.Size = new System.Drawing.Size(47, 13);
			this.lblContent.TabIndex = 10;
			this.lblContent.Text = "Content:";
			// 
			// cbOverrideParent
			// 
			this.cbOverrideParent.AutoSize = true;
			this.cbOverrideParent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbOverrideParent.Location = new System.Drawing.Point(18, 10);
			this.cbOverrideParent.Name = "cbOverrideParent";
			this.cbOverrideParent.Size = new System.Drawing.Size(189, 17);
			this.cbOverrideParent.TabIndex = 12;
			this.cbOverrideParent.Text = "This object overrides parent object ";
			this.cbOverrideParent.UseVisualStyleBackColor = true;
			this.cbOverrideParent.CheckedChanged += new System.EventHandler(this.cbOverrideParent_CheckedChanged);
			// 
			// comboParentObject
			// 
			this.comboParentObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboParentObject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboParentObject.FormattingEnabled = true;
			this.comboParentObject.Location = new System.Drawing.Point(136, 17);
			this.comboParentObject.Name = "comboParentObject";
			this.comboParentObject.Size = new System.Drawing.Size(246, 21);
			this.comboParentObject.TabIndex = 13;
			this.comboParentObject.SelectedIndexChanged += new System.EventHandler(this.comboParentObject_SelectedIndexChanged);
			// 
			// lblParentObject
			// 
			this.lblParentObject.AutoSize = true;
			this.lblParentObject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblParentObject.Location = new System.Drawing.Point(9, 20);
			this.lblParentObject.Name = "lblParentObject";
			this.lblParentObject.Size = new System.Drawing.Size(75, 13);
			this.lblParentObject.TabIndex = 14;
			this.lblParentObject.Text = "Parent Object:";
			// 
			// cbGenerateScript
			// 
			this.cbGenerateScript.AutoSize = true;
			this.cbGenerateScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbGenerateScript.Location = new System.Drawing.Point(18, 248);
			this.cbGenerateScript.Name = "cbGenerateScript";
			this.cbGenerateScript.Size = new System.Drawing.Size(246, 17);
			this.cbGenerateScript.TabIndex = 15;
			this.cbGenerateScript.Text = "Generate script for updating/appending Articles";
			this.cbGenerateScript.UseVisualStyleBackColor = true;
			// 
			// lblSubmission
			// 
			this.lblSubmission.AutoSize = true;
			this.lblSubmission.Location = new System.Drawing.Point(15, 280);
			this.lblSubmission.Name = "lblSubmission";
			this.lblSubmission.Size = new System.Drawing.Size(133, 13);
			this.lblSubmission.TabIndex = 16;
			this.lblSubmission.Text = "Submission response page";
			// 
			// comboSubmission
			// 
			this.comboSubmission.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboSubmission.Enabled = false;
			this.comboSubmission.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.comboSubmission.FormattingEnabled = true;
			this.comboSubmission.Location = new System.Drawing.Point(154, 277);
			this.comboSubmission.Name = "comboSubmission";
			this.comboSubmission.Size = new System.Drawing.Size(252, 21);
			this.comboSubmission.TabIndex = 17;
			// 
			// cbCopyFormats
			// 
			this.cbCopyFormats.AutoSize = true;
			this.cbCopyFormats.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbCopyFormats.Location = new System.Drawing.Point(12, 42);
			this.cbCopyFormats.Name = "cbCopyFormats";
			this.cbCopyFormats.Size = new System.Drawing.Size(184, 17);
			this.cbCopyFormats.TabIndex = 18;
			this.cbCopyFormats.Text = "Copy formats checked in to server";
			this.cbCopyFormats.UseVisualStyleBackColor = true;
			// 
			// gbOverridesParent
			// 
			this.gbOverridesParent.Controls.Add(this.cbCopyFormats);
			this.gbOverridesParent.Controls.Add(this.lblParentObject);
			this.gbOverridesParent.Controls.Add(this.comboParentObject);
			this.gbOverridesParent.Location = new System.Drawing.Point(18, 33);
			this.gbOverridesParent.Name = "gbOverridesParent";
			this.gbOverridesParent.Size = new System.Drawing.Size(388, 72);
			this.gbOverridesParent.TabIndex = 19;
			this.gbOverridesParent.TabStop = false;
			this.gbOverridesParent.Text = "Overrides parent";
			// 
			// cbEnableViewState
			// 
			this.cbEnableViewState.AutoSize = true;
			this.cbEnableViewState.Checked = true;
			this.cbEnableViewState.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbEnableViewState.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cbEnableViewState.Location = new System.Drawing.Point(18, 397);
			this.cbEnableViewState.Name = "cbEnableViewState";
			this.cbEnableViewState.Size = new System.Drawing.Size(107, 17);
			this.cbEnableViewState.TabIndex = 20;
			this.cbEnableViewState.Text = "Enable ViewState";
			this.cbEnableViewState.UseVisualStyleBackColor = true;
			// 
			// AddNewObject
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(421, 453);
			this.Controls.Add(this.cbEnableViewState);
			this.Controls.Add(this.gbOverridesParent);
			this.Controls.Add(this.comboSubmission);
			this.Controls.Add(this.lblSubmission);
			this.Controls.Add(this.cbGenerateScript);
			this.Controls.Add(this.cbOverrideParent);
			this.Controls.Add(this.comboContent);
			this.Controls.Add(this.lblContent);
			this.Controls.Add(this.comboObjectType);
			this.Controls.Add(this.txtNETObjectName);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.txtObjectName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblObjectType);
			this.Controls.Add(this.lblNETObjectName);
			this.Controls.Add(this.lblObjectName);
			this.Name = "AddNewObject";
			this.ShowInTaskbar = false;
			this.Text = "Adding new object";
			this.Load += new System.EventHandler(this.AddNewObject_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddNewObject_FormClosing);
			this.Controls.SetChildIndex(this.lblObjectName, 0);
			this.Controls.SetChildIndex(this.lblNETObjectName, 0);
			this.Controls.SetChildIndex(this.lblObjectType, 0);
			this.Controls.SetChildIndex(this.lblDescription, 0);
			this.Controls.SetChildIndex(this.txtObjectName, 0);
			this.Controls.SetChildIndex(this.txtDescription, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.txtNETObjectName, 0);
			this.Controls.SetChildIndex(this.comboObjectType, 0);
			this.Controls.SetChildIndex(this.lblContent, 0);
			this.Controls.SetChildIndex(this.comboContent, 0);
			this.Controls.SetChildIndex(this.cbOverrideParent, 0);
			this.Controls.SetChildIndex(this.cbGenerateScript, 0);
			this.Controls.SetChildIndex(this.lblSubmission, 0);
			this.Controls.SetChildIndex(this.comboSubmission, 0);
			this.Controls.SetChildIndex(this.gbOverridesParent, 0);
			this.Controls.SetChildIndex(this.cbEnableViewState, 0);
			this.gbOverridesParent.ResumeLayout(false);
			this.gbOverridesParent.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
