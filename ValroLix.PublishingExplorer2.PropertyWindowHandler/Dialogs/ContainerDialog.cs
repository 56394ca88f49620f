/*
 * Edits one container object's settings in a WinForms dialog backed by rows of a shared DataSet.
 * Init copies the object row, its parameter row and related tables into the controls and then
 * clears the change flags. The CheckedChanged and SelectedIndexChanged handlers enable or disable
 * dependent group boxes and record that something changed. ValidateForm checks the inputs and
 * shows a single message. EndSuccessEdit writes the controls back between BeginEdit and EndEdit.
 * Default values are edited in a private, filtered copy of OBJECT_VALUES that is merged back only
 * when changed, and the default-order grid is round-tripped through ORDER_STATIC text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.Dialogs
{
  /// <summary>
  /// Gives the base dialog the CONTAINER table name and relies on its ObjectRow,
  /// ObjectParametersRow, FormEnabled and change-tracking members.
  /// </summary>
  internal class ContainerDialog : ObjectParametersDialog
  {
    private System.ComponentModel.IContainer components;
    private TextBox txtDynamicOrderExpression;
    private Label lblCount;
    private Label lblExampleDynamicOrderExpression;
    private TextBox txtCount;
    private Label lblFilter;
    private TextBox txtFilter;
    private RadioButton rbRandomPosition;
    private GroupBox gbOrder;
    private Label lblDynamicOrderExpression;
    private RadioButton rbFirstArticleNumber;
    private TextBox txtFirstArticleNumber;
    private CheckBox cbShowArchived;
    private CheckBox cbAllowDynamicOrder;
    private GroupBox gbDefaultValues;
    private GroupBox gbStartFrom;
    private CheckBox cbShowAll;
    private Label lblContent;
    private GroupBox gbDependence;
    private CheckBox cbUseArticlesSchedule;
    private CheckBox cbShowFromFirstArticle;
    private GroupBox gbShowArticles;
    private ComboBox comboContent;
    private GroupBox gbPublishingContainerParameters;
    private CheckBox cbUseDefaultValues;
    private Button btnOK;
    private Button btnCancel;
    private GroupBox gbFields;
    private ComboBox comboFields;
    private Button btnCopy;
    private CheckBox cbAllowDynamicContentChange;
    private Label lblDynamicContentVariable;
    private TextBox txtDynamicContentVariable;
    private Label lblExampleDynamicContentVariable;
    private DataGridView dgvDefaultValues;
    private DataGridViewTextBoxColumn columnName;
    private DataGridViewTextBoxColumn columnValue;
    private GroupBox gbSelection;
    private ListView listStatus;
    private Label lblStatus;
    private DataGridView dgvDefaultOrder;
    private Label lblDefaultOrder;
    private GroupBox gbContentChange;
    private DataGridViewComboBoxColumn columnField;
    private DataGridViewComboBoxColumn columnOrder;
    private GroupBox gbDataAccess;
    private Label lblDataAccessClass;
    private GroupBox gbCaching;
    private ComboBox comboDataAccessClass;
    private CheckBox cbEnableDataCaching;
    private CheckBox cbEnableCacheInvalidation;
    private TextBox txtDuration;
    private Label lblDuration;
    private GroupBox gbBackendSecurity;
    private RadioButton rbReturnAll;
    private RadioButton rbReturnOnlyMatching;
    private ComboBox comboEndLevel;
    private ComboBox comboStartLevel;
    private Label lblEndLevel;
    private Label lblStartLevel;
    private CheckBox cbUseBackendSecurity;
    private CheckBox cbReturnLastModified;
    /// <summary>
    /// Copy of OBJECT_VALUES that holds only this object's rows. It is bound to dgvDefaultValues
    /// and merged into the shared table by EndSuccessEditDataValues.
    /// </summary>
    private DataTable objectValues;
    /// <summary>
    /// Together with objectValues.GetChanges(), this decides whether default values are written
    /// back. Init resets it after its own programmatic changes.
    /// </summary>
    private bool objectValuesChanged;
    /// <summary>
    /// Set by any status check change. When set, every list item's check state is copied to its
    /// tagged row.
    /// </summary>
    private bool statusesDataChanged;
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.txtDynamicOrderExpression = new System.Windows.Forms.TextBox();
      this.lblCount = new System.Windows.Forms.Label();
      this.lblExampleDynamicOrderExpression = new System.Windows.Forms.Label();
      this.txtCount = new System.Windows.Forms.TextBox();
      this.lblFilter = new System.Windows.Forms.Label();
      this.txtFilter = new System.Windows.Forms.TextBox();
      this.rbRandomPosition = new System.Windows.Forms.RadioButton();
      this.gbOrder = new System.Windows.Forms.GroupBox();
      this.lblDynamicOrderExpression = new System.Windows.Forms.Label();
      this.rbFirstArticleNumber = new System.Windows.Forms.RadioButton();
      this.txtFirstArticleNumber = new System.Windows.Forms.TextBox();
      this.cbShowArchived = new System.Windows.Forms.CheckBox();
      this.cbAllowDynamicOrder = new System.Windows.Forms.CheckBox();
      this.gbDefaultValues = new System.Windows.Forms.GroupBox();
      this.dgvDefaultValues = new System.Windows.Forms.DataGridView();
      this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.columnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.gbStartFrom = new System.Windows.Forms.GroupBox();
      this.cbShowAll = new System.Windows.Forms.CheckBox();
      this.lblContent = new System.Windows.Forms.Label();
      this.gbDependence = new System.Windows.Forms.GroupBox();
      this.cbUseArticlesSchedule = new System.Windows.Forms.CheckBox();
      this.cbShowFromFirstArticle = new System.Windows.Forms.CheckBox();
      this.gbShowArticles = new System.Windows.Forms.GroupBox();
      this.comboContent = new System.Windows.Forms.ComboBox();
      this.gbPublishingContainerParameters = new System.Windows.Forms.GroupBox();
      this.gbContentChange = new System.Windows.Forms.GroupBox();
      this.lblDynamicContentVariable = new System.Windows.Forms.Label();
      this.lblExampleDynamicContentVariable = new System.Windows.Forms.Label();
      this.txtDynamicContentVariable = new System.Windows.Forms.TextBox();
      this.cbAllowDynamicContentChange = new System.Windows.Forms.CheckBox();
      this.cbUseDefaultValues = new System.Windows.Forms.CheckBox();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.gbFields = new System.Windows.Forms.GroupBox();
      this.btnCopy = new System.Windows.Forms.Button();
      this.comboFields = new System.Windows.Forms.ComboBox();
      this.gbSelection = new System.Windows.Forms.GroupBox();
      this.cbReturnLastModified = new System.Windows.Forms.CheckBox();
      this.listStatus = new System.Windows.Forms.ListView();
      this.lblStatus = new System.Windows.Forms.Label();
      this.dgvDefaultOrder = new System.Windows.Forms.DataGridView();
      this.columnField = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.columnOrder = new System.Windows.Forms.DataGridViewComboBoxColumn();
      this.lblDefaultOrder = new System.Windows.Forms.Label();
      this.gbDataAccess = new System.Windows.Forms.GroupBox();
      this.comboDataAccessClass = new System.Windows.Forms.ComboBox();
      this.lblDataAccessClass = new System.Windows.Forms.Label();
      this.gbCaching = new System.Windows.Forms.GroupBox();
      this.cbEnableCacheInvalidation = new System.Windows.Forms.CheckBox();
      this.txtDuration = new System.Windows.Forms.TextBox();
      this.lblDuration = new System.Windows.Forms.Label();
      this.cbEnableDataCaching = new System.Windows.Forms.CheckBox();
      this.gbBackendSecurity = new System.Windows.Forms.GroupBox();
      this.rbReturnAll = new System.Windows.Forms.RadioButton();
      this.rbReturnOnlyMatching = new System.Windows.Forms.RadioButton();
      this.comboEndLevel = new System.Windows.Forms.ComboBox();
      this.comboStartLevel = new System.Windows.Forms.ComboBox();
      this.lblEndLevel = new System.Windows.Forms.Label();
      this.lblStartLevel = new System.Windows.Forms.Label();
      this.cbUseBackendSecurity = new System.Windows.Forms.CheckBox();
      this.gbOrder.SuspendLayout();
      this.gbDefaultValues.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvDefaultValues)).BeginInit();
      this.gbStartFrom.SuspendLayout();
      this.gbDependence.SuspendLayout();
      this.gbShowArticles.SuspendLayout();
      this.gbPublishingContainerParameters.SuspendLayout();
      this.gbContentChange.SuspendLayout();
      this.gbFields.SuspendLayout();
      this.gbSelection.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvDefaultOrder)).BeginInit();
      this.gbDataAccess.SuspendLayout();
      this.gbCaching.SuspendLayout();
      this.gbBackendSecurity.SuspendLayout();
      this.SuspendLayout();
      // 
      // txtDynamicOrderExpression
      // 
      this.txtDynamicOrderExpression.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtDynamicOrderExpression.Location = new System.Drawing.Point(9, 33);
      this.txtDynamicOrderExpression.MaxLength = 255;
      this.txtDynamicOrderExpression.Name = "txtDynamicOrderExpression";
      this.txtDynamicOrderExpression.Size = new System.Drawing.Size(239, 20);
      this.txtDynamicOrderExpression.TabIndex = 1;
      this.txtDynamicOrderExpression.TextChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // lblCount
      // 
      this.lblCount.AutoSize = true;
      this.lblCount.Location = new System.Drawing.Point(3, 21);
      this.lblCount.Name = "lblCount";
      this.lblCount.Size = new System.Drawing.Size(38, 13);
      this.lblCount.TabIndex = 0;
      this.lblCount.Text = "Count:";
      // 
      // lblExampleDynamicOrderExpression
      // 
      this.lblExampleDynamicOrderExpression.AutoSize = true;
      this.lblExampleDynamicOrderExpression.Location = new System.Drawing.Point(6, 56);
      this.lblExampleDynamicOrderExpression.Name = "lblExampleDynamicOrderExpression";
      this.lblExampleDynamicOrderExpression.Size = new System.Drawing.Size(146, 13);
      this.lblExampleDynamicOrderExpression.TabIndex = 2;
      this.lblExampleDynamicOrderExpression.Text = "Example:  Value(\"order_by\")  ";
      // 
      // txtCount
      // 
      this.txtCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtCount.Location = new System.Drawing.Point(47, 19);
      this.txtCount.MaxLength = 18;
      this.txtCount.Name = "txtCount";
      this.txtCount.Size = new System.Drawing.Size(201, 20);
      this.txtCount.TabIndex = 1;
      this.txtCount.TextChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // lblFilter
      // 
      this.lblFilter.AutoSize = true;
      this.lblFilter.Location = new System.Drawing.Point(17, 367);
      this.lblFilter.Name = "lblFilter";
      this.lblFilter.Size = new System.Drawing.Size(32, 13);
      this.lblFilter.TabIndex = 12;
      this.lblFilter.Text = "Filter:";
      // 
      // txtFilter
      // 
      this.txtFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtFilter.Location = new System.Drawing.Point(20, 383);
      this.txtFilter.MaxLength = 512;
      this.txtFilter.Multiline = true;
      this.txtFilter.Name = "txtFilter";
      this.txtFilter.Size = new System.Drawing.Size(267, 52);
      this.txtFilter.TabIndex = 13;
      this.txtFilter.TextChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // rbRandomPosition
      // 
      this.rbRandomPosition.AutoSize = true;
      this.rbRandomPosition.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.rbRandomPosition.Location = new System.Drawing.Point(6, 40);
      this.rbRandomPosition.Name = "rbRandomPosition";
      this.rbRandomPosition.Size = new System.Drawing.Size(103, 17);
      this.rbRandomPosition.TabIndex = 2;
      this.rbRandomPosition.TabStop = true;
      this.rbRandomPosition.Text = "Random position";
      this.rbRandomPosition.UseVisualStyleBackColor = true;
      this.rbRandomPosition.CheckedChanged += new System.EventHandler(this.rbRandomPosition_CheckedChanged);
      // 
      // gbOrder
      // 
      this.gbOrder.Controls.Add(this.txtDynamicOrderExpression);
      this.gbOrder.Controls.Add(this.lblExampleDynamicOrderExpression);
      this.gbOrder.Controls.Add(this.lblDynamicOrderExpression);
      this.gbOrder.Location = new System.Drawing.Point(6, 300);
      this.gbOrder.Name = "gbOrder";
      this.gbOrder.Size = new System.Drawing.Size(254, 81);
      this.gbOrder.TabIndex = 7;
      this.gbOrder.TabStop = false;
      this.gbOrder.Text = "Order";
      // 
      // lblDynamicOrderExpression
      // 
      this.lblDynamicOrderExpression.AutoSize = true;
      this.lblDynamicOrderExpression.Location = new System.Drawing.Point(6, 17);
      this.lblDynamicOrderExpression.Name = "lblDynamicOrderExpression";
      this.lblDynamicOrderExpression.Size = new System.Drawing.Size(131, 13);
      this.lblDynamicOrderExpression.TabIndex = 0;
      this.lblDynamicOrderExpression.Text = "Dynamic order expression:";
      // 
      // rbFirstArticleNumber
      // 
      this.rbFirstArticleNumber.AutoSize = true;
      this.rbFirstArticleNumber.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.rbFirstArticleNumber.Location = new System.Drawing.Point(6, 19);
      this.rbFirstArticleNumber.Name = "rbFirstArticleNumber";
      this.rbFirstArticleNumber.Size = new System.Drawing.Size(112, 17);
      this.rbFirstArticleNumber.TabIndex = 0;
      this.rbFirstArticleNumber.TabStop = true;
      this.rbFirstArticleNumber.Text = "First article number";
      this.rbFirstArticleNumber.UseVisualStyleBackColor = true;
      // 
      // txtFirstArticleNumber
      // 
      this.txtFirstArticleNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtFirstArticleNumber.Location = new System.Drawing.Point(125, 19);
      this.txtFirstArticleNumber.MaxLength = 18;
      this.txtFirstArticleNumber.Name = "txtFirstArticleNumber";
      this.txtFirstArticleNumber.Size = new System.Drawing.Size(123, 20);
      this.txtFirstArticleNumber.TabIndex = 1;
      this.txtFirstArticleNumber.Text = "1";
      this.txtFirstArticleNumber.TextChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // cbShowArchived
      // 
      this.cbShowArchived.AutoSize = true;
      this.cbShowArchived.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbShowArchived.Location = new System.Drawing.Point(167, 14);
      this.cbShowArchived.Name = "cbShowArchived";
      this.cbShowArchived.Size = new System.Drawing.Size(94, 17);
      this.cbShowArchived.TabIndex = 1;
      this.cbShowArchived.Text = "Show archived";
      this.cbShowArchived.UseVisualStyleBackColor = true;
      this.cbShowArchived.CheckedChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // cbAllowDynamicOrder
      // 
      this.cbAllowDynamicOrder.AutoSize = true;
      this.cbAllowDynamicOrder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbAllowDynamicOrder.Location = new System.Drawing.Point(7, 280);
      this.cbAllowDynamicOrder.Name = "cbAllowDynamicOrder";
      this.cbAllowDynamicOrder.Size = new System.Drawing.Size(117, 17);
      this.cbAllowDynamicOrder.TabIndex = 6;
      this.cbAllowDynamicOrder.Text = "Allow dynamic order";
      this.cbAllowDynamicOrder.UseVisualStyleBackColor = true;
      this.cbAllowDynamicOrder.CheckedChanged += new System.EventHandler(this.cbAllowDynamicOrder_CheckedChanged);
      // 
      // gbDefaultValues
      // 
      this.gbDefaultValues.Controls.Add(this.dgvDefaultValues);
      this.gbDefaultValues.Location = new System.Drawing.Point(20, 78);
      this.gbDefaultValues.Name = "gbDefaultValues";
      this.gbDefaultValues.Size = new System.Drawing.Size(267, 111);
      this.gbDefaultValues.TabIndex = 3;
      this.gbDefaultValues.TabStop = false;
      this.gbDefaultValues.Text = "Default values";
      // 
      // dgvDefaultValues
      // 
      this.dgvDefaultValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvDefaultValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnName,
            this.columnValue});
      this.dgvDefaultValues.Location = new System.Drawing.Point(5, 19);
      this.dgvDefaultValues.Name = "dgvDefaultValues";
      this.dgvDefaultValues.Size = new System.Drawing.Size(256, 86);
      this.dgvDefaultValues.TabIndex = 0;
      // 
      // columnName
      // 
      this.columnName.HeaderText = "Name";
      this.columnName.Name = "columnName";
      // 
      // columnValue
      // 
      this.columnValue.HeaderText = "Value";
      this.columnValue.Name = "columnValue";
      // 
      // gbStartFrom
      // 
      this.gbStartFrom.Controls.Add(this.txtFirstArticleNumber);
      this.gbStartFrom.Controls.Add(this.rbFirstArticleNumber);
      this.gbStartFrom.Controls.Add(this.rbRandomPosition);
      this.gbStartFrom.Location = new System.Drawing.Point(6, 126);
      this.gbStartFrom.Name = "gbStartFrom";
      this.gbStartFrom.Size = new System.Drawing.Size(254, 67);
      this.gbStartFrom.TabIndex = 5;
      this.gbStartFrom.TabStop = false;
      this.gbStartFrom.Text = "Start from";
      // 
      // cbShowAll
      // 
      this.cbShowAll.AutoSize = true;
      this.cbShowAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbShowAll.Location = new System.Drawing.Point(6, 202);
      this.cbShowAll.Name = "cbShowAll";
      this.cbShowAll.Size = new System.Drawing.Size(63, 17);
      this.cbShowAll.TabIndex = 8;
      this.cbShowAll.Text = "Show all";
      this.cbShowAll.UseVisualStyleBackColor = true;
      this.cbShowAll.CheckedChanged += new System.EventHandler(this.cbShowAll_CheckedChanged);
      // 
      // lblContent
      // 
      this.lblContent.AutoSize = true;
      this.lblContent.Location = new System.Drawing.Point(2, 24);
      this.lblContent.Name = "lblContent";
      this.lblContent.Size = new System.Drawing.Size(47, 13);
      this.lblContent.TabIndex = 0;
      this.lblContent.Text = "Content:";
      // 
      // gbDependence
      // 
      this.gbDependence.Controls.Add(this.cbShowArchived);
      this.gbDependence.Controls.Add(this.cbUseArticlesSchedule);
      this.gbDependence.Location = new System.Drawing.Point(20, 10);
      this.gbDependence.Name = "gbDependence";
      this.gbDependence.Size = new System.Drawing.Size(267, 41);
      this.gbDependence.TabIndex = 0;
      this.gbDependence.TabStop = false;
      this.gbDependence.Text = "Dependence";
      // 
      // cbUseArticlesSchedule
      // 
      this.cbUseArticlesSchedule.AutoSize = true;
      this.cbUseArticlesSchedule.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbUseArticlesSchedule.Location = new System.Drawing.Point(5, 14);
      this.cbUseArticlesSchedule.Name = "cbUseArticlesSchedule";
      this.cbUseArticlesSchedule.Size = new System.Drawing.Size(127, 17);
      this.cbUseArticlesSchedule.TabIndex = 0;
      this.cbUseArticlesSchedule.Text = "Use Articles Schedule";
      this.cbUseArticlesSchedule.UseVisualStyleBackColor = true;
      this.cbUseArticlesSchedule.CheckedChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // cbShowFromFirstArticle
      // 
      this.cbShowFromFirstArticle.AutoSize = true;
      this.cbShowFromFirstArticle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbShowFromFirstArticle.Location = new System.Drawing.Point(6, 108);
      this.cbShowFromFirstArticle.Name = "cbShowFromFirstArticle";
      this.cbShowFromFirstArticle.Size = new System.Drawing.Size(123, 17);
      this.cbShowFromFirstArticle.TabIndex = 4;
      this.cbShowFromFirstArticle.Text = "Show from first article";
      this.cbShowFromFirstArticle.UseVisualStyleBackColor = true;
      this.cbShowFromFirstArticle.CheckedChanged += new System.EventHandler(this.cbShowFromFirstArticle_CheckedChanged);
      // 
      // gbShowArticles
      // 
      this.gbShowArticles.Controls.Add(this.txtCount);
      this.gbShowArticles.Controls.Add(this.lblCount);
      this.gbShowArticles.Location = new System.Drawing.Point(6, 222);
      this.gbShowArticles.Name = "gbShowArticles";
      this.gbShowArticles.Size = new System.Drawing.Size(254, 49);
      this.gbShowArticles.TabIndex = 9;
      this.gbShowArticles.TabStop = false;
      this.gbShowArticles.Text = "Show Articles";
      // 
      // comboContent
      // 
      this.comboContent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboContent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.comboContent.FormattingEnabled = true;
      this.comboContent.Location = new System.Drawing.Point(56, 21);
      this.comboContent.Name = "comboContent";
      this.comboContent.Size = new System.Drawing.Size(205, 21);
      this.comboContent.TabIndex = 1;
      this.comboContent.SelectedIndexChanged += new System.EventHandler(this.comboContent_SelectedIndexChanged);
      this.comboContent.SelectedValueChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // gbPublishingContainerParameters
      // 
      this.gbPublishingContainerParameters.Controls.Add(this.gbContentChange);
      this.gbPublishingContainerParameters.Controls.Add(this.cbAllowDynamicContentChange);
      this.gbPublishingContainerParameters.Controls.Add(this.lblContent);
      this.gbPublishingContainerParameters.Controls.Add(this.comboContent);
      this.gbPublishingContainerParameters.Location = new System.Drawing.Point(20, 198);
      this.gbPublishingContainerParameters.Name = "gbPublishingContainerParameters";
      this.gbPublishingContainerParameters.Size = new System.Drawing.Size(267, 164);
      this.gbPublishingContainerParameters.TabIndex = 1;
      this.gbPublishingContainerParameters.TabStop = false;
      this.gbPublishingContainerParameters.Text = "Publishing Container Parameters";
      // 
      // gbContentChange
      // 
      this.gbContentChange.Controls.Add(this.lblDynamicContentVariable);
      this.gbContentChange.Controls.Add(this.lblExampleDynamicContentVariable);
      this.gbContentChange.Controls.Add(this.txtDynamicContentVariable);
      this.gbContentChange.Location = new System.Drawing.Point(5, 77);
      this.gbContentChange.Name = "gbContentChange";
      this.gbContentChange.Size = new System.Drawing.Size(256, 80);
      this.gbContentChange.TabIndex = 7;
      this.gbContentChange.TabStop = false;
      this.gbContentChange.Text = "Content Change";
      // 
      // lblDynamicContentVariable
      // 
      this.lblDynamicContentVariable.AutoSize = true;
      this.lblDynamicContentVariable.Location = new System.Drawing.Point(3, 16);
      this.lblDynamicContentVariable.Name = "lblDynamicContentVariable";
      this.lblDynamicContentVariable.Size = new System.Drawing.Size(132, 13);
      this.lblDynamicContentVariable.TabIndex = 4;
      this.lblDynamicContentVariable.Text = "Dynamic Content Variable:";
      // 
      // lblExampleDynamicContentVariable
      // 
      this.lblExampleDynamicContentVariable.AutoSize = true;
      this.lblExampleDynamicContentVariable.Location = new System.Drawing.Point(6, 55);
      this.lblExampleDynamicContentVariable.Name = "lblExampleDynamicContentVariable";
      this.lblExampleDynamicContentVariable.Size = new System.Drawing.Size(155, 13);
      this.lblExampleDynamicContentVariable.TabIndex = 5;
      this.lblExampleDynamicContentVariable.Text = "Example: news_content_name ";
      // 
      // txtDynamicContentVariable
      // 
      this.txtDynamicContentVariable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtDynamicContentVariable.Location = new System.Drawing.Point(6, 32);
      this.txtDynamicContentVariable.MaxLength = 255;
      this.txtDynamicContentVariable.Name = "txtDynamicContentVariable";
      this.txtDynamicContentVariable.Size = new System.Drawing.Size(244, 20);
      this.txtDynamicContentVariable.TabIndex = 6;
      this.txtDynamicContentVariable.TextChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // cbAllowDynamicContentChange
      // 
      this.cbAllowDynamicContentChange.AutoSize = true;
      this.cbAllowDynamicContentChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbAllowDynamicContentChange.Location = new System.Drawing.Point(5, 55);
      this.cbAllowDynamicContentChange.Name = "cbAllowDynamicContentChange";
      this.cbAllowDynamicContentChange.Size = new System.Drawing.Size(172, 17);
      this.cbAllowDynamicContentChange.TabIndex = 3;
      this.cbAllowDynamicContentChange.Text = "Allow Dynamic Content Change";
      this.cbAllowDynamicContentChange.UseVisualStyleBackColor = true;
      this.cbAllowDynamicContentChange.CheckedChanged += new System.EventHandler(this.cbAllowDynamicContentChange_CheckedChanged);
      // 
      // cbUseDefaultValues
      // 
      this.cbUseDefaultValues.AutoSize = true;
      this.cbUseDefaultValues.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbUseDefaultValues.Location = new System.Drawing.Point(20, 60);
      this.cbUseDefaultValues.Name = "cbUseDefaultValues";
      this.cbUseDefaultValues.Size = new System.Drawing.Size(111, 17);
      this.cbUseDefaultValues.TabIndex = 2;
      this.cbUseDefaultValues.Text = "Use default values";
      this.cbUseDefaultValues.UseVisualStyleBackColor = true;
      this.cbUseDefaultValues.CheckedChanged += new System.EventHandler(this.cbUseDefaultValues_CheckedChanged);
      // 
      // btnOK
      // 
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnOK.Location = new System.Drawing.Point(705, 515);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 15;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnCancel.Location = new System.Drawing.Point(784, 515);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 16;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      // 
      // gbFields
      // 
      this.gbFields.Controls.Add(this.btnCopy);
      this.gbFields.Controls.Add(this.comboFields);
      this.gbFields.Location = new System.Drawing.Point(20, 441);
      this.gbFields.Name = "gbFields";
      this.gbFields.Size = new System.Drawing.Size(267, 47);
      this.gbFields.TabIndex = 14;
      this.gbFields.TabStop = false;
      this.gbFields.Text = "Fields";
      // 
      // btnCopy
      // 
      this.btnCopy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnCopy.Location = new System.Drawing.Point(146, 18);
      this.btnCopy.Name = "btnCopy";
      this.btnCopy.Size = new System.Drawing.Size(115, 23);
      this.btnCopy.TabIndex = 1;
      this.btnCopy.Text = "Copy to clipboard";
      this.btnCopy.UseVisualStyleBackColor = true;
      this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
      // 
      // comboFields
      // 
      this.comboFields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboFields.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.comboFields.FormattingEnabled = true;
      this.comboFields.Location = new System.Drawing.Point(6, 18);
      this.comboFields.Name = "comboFields";
      this.comboFields.Size = new System.Drawing.Size(134, 21);
      this.comboFields.TabIndex = 0;
      // 
      // gbSelection
      // 
      this.gbSelection.Controls.Add(this.cbReturnLastModified);
      this.gbSelection.Controls.Add(this.listStatus);
      this.gbSelection.Controls.Add(this.lblStatus);
      this.gbSelection.Controls.Add(this.dgvDefaultOrder);
      this.gbSelection.Controls.Add(this.lblDefaultOrder);
      this.gbSelection.Controls.Add(this.cbShowFromFirstArticle);
      this.gbSelection.Controls.Add(this.gbStartFrom);
      this.gbSelection.Controls.Add(this.cbShowAll);
      this.gbSelection.Controls.Add(this.gbShowArticles);
      this.gbSelection.Controls.Add(this.cbAllowDynamicOrder);
      this.gbSelection.Controls.Add(this.gbOrder);
      this.gbSelection.Location = new System.Drawing.Point(306, 10);
      this.gbSelection.Name = "gbSelection";
      this.gbSelection.Size = new System.Drawing.Size(267, 528);
      this.gbSelection.TabIndex = 17;
      this.gbSelection.TabStop = false;
      this.gbSelection.Text = "Selection";
      // 
      // cbReturnLastModified
      // 
      this.cbReturnLastModified.AutoSize = true;
      this.cbReturnLastModified.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbReturnLastModified.Location = new System.Drawing.Point(7, 504);
      this.cbReturnLastModified.Name = "cbReturnLastModified";
      this.cbReturnLastModified.Size = new System.Drawing.Size(121, 17);
      this.cbReturnLastModified.TabIndex = 20;
      this.cbReturnLastModified.Text = "Return Last Modified";
      this.cbReturnLastModified.UseVisualStyleBackColor = true;
      this.cbReturnLastModified.CheckedChanged += new System.EventHandler(this.cbReturnLastModified_CheckedChanged);
      // 
      // listStatus
      // 
      this.listStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.listStatus.CheckBoxes = true;
      this.listStatus.FullRowSelect = true;
      this.listStatus.GridLines = true;
      this.listStatus.Location = new System.Drawing.Point(6, 32);
      this.listStatus.Name = "listStatus";
      this.listStatus.Size = new System.Drawing.Size(254, 71);
      this.listStatus.TabIndex = 12;
      this.listStatus.UseCompatibleStateImageBehavior = false;
      this.listStatus.View = System.Windows.Forms.View.List;
      this.listStatus.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listStatus_ItemChecked);
      // 
      // lblStatus
      // 
      this.lblStatus.AutoSize = true;
      this.lblStatus.Location = new System.Drawing.Point(6, 16);
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(40, 13);
      this.lblStatus.TabIndex = 11;
      this.lblStatus.Text = "Status:";
      // 
      // dgvDefaultOrder
      // 
      this.dgvDefaultOrder.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvDefaultOrder.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnField,
            this.columnOrder});
      this.dgvDefaultOrder.Location = new System.Drawing.Point(6, 407);
      this.dgvDefaultOrder.Name = "dgvDefaultOrder";
      this.dgvDefaultOrder.Size = new System.Drawing.Size(254, 91);
      this.dgvDefaultOrder.TabIndex = 10;
      // 
      // columnField
      // 
      this.columnField.HeaderText = "Field";
      this.columnField.Name = "columnField";
      // 
      // columnOrder
      // 
      this.columnOrder.HeaderText = "Order";
      this.columnOrder.Name = "columnOrder";
      // 
      // lblDefaultOrder
      // 
      this.lblDefaultOrder.AutoSize = true;
      this.lblDefaultOrder.Location = new System.Drawing.Point(6, 391);
      this.lblDefaultOrder.Name = "lblDefaultOrder";
      this.lblDefaultOrder.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.lblDefaultOrder.Size = new System.Drawing.Size(68, 13);
      this.lblDefaultOrder.TabIndex = 7;
      this.lblDefaultOrder.Text = "Default order";
      // 
      // gbDataAccess
      // 
      this.gbDataAccess.Controls.Add(this.comboDataAccessClass);
      this.gbDataAccess.Controls.Add(this.lblDataAccessClass);
      this.gbDataAccess.Controls.Add(this.gbCaching);
      this.gbDataAccess.Location = new System.Drawing.Point(592, 10);
      this.gbDataAccess.Name = "gbDataAccess";
      this.gbDataAccess.Size = new System.Drawing.Size(267, 147);
      this.gbDataAccess.TabIndex = 18;
      this.gbDataAccess.TabStop = false;
      this.gbDataAccess.Text = "Data Access";
      // 
      // comboDataAccessClass
      // 
      this.comboDataAccessClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboDataAccessClass.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.comboDataAccessClass.FormattingEnabled = true;
      this.comboDataAccessClass.Items.AddRange(new object[] {
            "SQLDataSource"});
      this.comboDataAccessClass.Location = new System.Drawing.Point(113, 18);
      this.comboDataAccessClass.MaxDropDownItems = 1;
      this.comboDataAccessClass.Name = "comboDataAccessClass";
      this.comboDataAccessClass.Size = new System.Drawing.Size(148, 21);
      this.comboDataAccessClass.TabIndex = 8;
      this.comboDataAccessClass.SelectedIndexChanged += new System.EventHandler(this.comboDataAccessClass_SelectedIndexChanged);
      // 
      // lblDataAccessClass
      // 
      this.lblDataAccessClass.AutoSize = true;
      this.lblDataAccessClass.Location = new System.Drawing.Point(8, 21);
      this.lblDataAccessClass.Name = "lblDataAccessClass";
      this.lblDataAccessClass.Size = new System.Drawing.Size(99, 13);
      this.lblDataAccessClass.TabIndex = 3;
      this.lblDataAccessClass.Text = "Data Access Class:";
      // 
      // gbCaching
      // 
      this.gbCaching.Controls.Add(this.cbEnableCacheInvalidation);
      this.gbCaching.Controls.Add(this.txtDuration);
      this.gbCaching.Controls.Add(this.lblDuration);
      this.gbCaching.Controls.Add(this.cbEnableDataCaching);
      this.gbCaching.Location = new System.Drawing.Point(6, 42);
      this.gbCaching.Name = "gbCaching";
      this.gbCaching.Size = new System.Drawing.Size(255, 96);
      this.gbCaching.TabIndex = 2;
      this.gbCaching.TabStop = false;
      this.gbCaching.Text = "Caching";
      // 
      // cbEnableCacheInvalidation
      // 
      this.cbEnableCacheInvalidation.AutoSize = true;
      this.cbEnableCacheInvalidation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbEnableCacheInvalidation.Location = new System.Drawing.Point(5, 65);
      this.cbEnableCacheInvalidation.Name = "cbEnableCacheInvalidation";
      this.cbEnableCacheInvalidation.Size = new System.Drawing.Size(147, 17);
      this.cbEnableCacheInvalidation.TabIndex = 3;
      this.cbEnableCacheInvalidation.Text = "Enable Cache Invalidation";
      this.cbEnableCacheInvalidation.UseVisualStyleBackColor = true;
      this.cbEnableCacheInvalidation.CheckedChanged += new System.EventHandler(this.cbEnableCacheInvalidation_CheckedChanged);
      // 
      // txtDuration
      // 
      this.txtDuration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtDuration.Location = new System.Drawing.Point(83, 41);
      this.txtDuration.MaxLength = 18;
      this.txtDuration.Name = "txtDuration";
      this.txtDuration.Size = new System.Drawing.Size(166, 20);
      this.txtDuration.TabIndex = 2;
      this.txtDuration.TextChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // lblDuration
      // 
      this.lblDuration.AutoSize = true;
      this.lblDuration.Location = new System.Drawing.Point(2, 43);
      this.lblDuration.Name = "lblDuration";
      this.lblDuration.Size = new System.Drawing.Size(75, 13);
      this.lblDuration.TabIndex = 1;
      this.lblDuration.Text = "Duration (min):";
      // 
      // cbEnableDataCaching
      // 
      this.cbEnableDataCaching.AutoSize = true;
      this.cbEnableDataCaching.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbEnableDataCaching.Location = new System.Drawing.Point(5, 18);
      this.cbEnableDataCaching.Name = "cbEnableDataCaching";
      this.cbEnableDataCaching.Size = new System.Drawing.Size(124, 17);
      this.cbEnableDataCaching.TabIndex = 0;
      this.cbEnableDataCaching.Text = "Enable Data Caching";
      this.cbEnableDataCaching.UseVisualStyleBackColor = true;
      this.cbEnableDataCaching.CheckedChanged += new System.EventHandler(this.cbEnableDataCaching_CheckedChanged);
      // 
      // gbBackendSecurity
      // 
      this.gbBackendSecurity.Controls.Add(this.rbReturnAll);
      this.gbBackendSecurity.Controls.Add(this.rbReturnOnlyMatching);
      this.gbBackendSecurity.Controls.Add(this.comboEndLevel);
      this.gbBackendSecurity.Controls.Add(this.comboStartLevel);
      this.gbBackendSecurity.Controls.Add(this.lblEndLevel);
      this.gbBackendSecurity.Controls.Add(this.lblStartLevel);
      this.gbBackendSecurity.Location = new System.Drawing.Point(592, 186);
      this.gbBackendSecurity.Name = "gbBackendSecurity";
      this.gbBackendSecurity.Size = new System.Drawing.Size(267, 111);
      this.gbBackendSecurity.TabIndex = 19;
      this.gbBackendSecurity.TabStop = false;
      this.gbBackendSecurity.Text = "Backend integrated security";
      // 
      // rbReturnAll
      // 
      this.rbReturnAll.AutoSize = true;
      this.rbReturnAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.rbReturnAll.Location = new System.Drawing.Point(7, 87);
      this.rbReturnAll.Name = "rbReturnAll";
      this.rbReturnAll.Size = new System.Drawing.Size(213, 17);
      this.rbReturnAll.TabIndex = 6;
      this.rbReturnAll.TabStop = true;
      this.rbReturnAll.Text = "Return all with specified permission level";
      this.rbReturnAll.UseVisualStyleBackColor = true;
      this.rbReturnAll.CheckedChanged += new System.EventHandler(this.rbReturnAll_CheckedChanged);
      // 
      // rbReturnOnlyMatching
      // 
      this.rbReturnOnlyMatching.AutoSize = true;
      this.rbReturnOnlyMatching.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.rbReturnOnlyMatching.Location = new System.Drawing.Point(6, 15);
      this.rbReturnOnlyMatching.Name = "rbReturnOnlyMatching";
      this.rbReturnOnlyMatching.Size = new System.Drawing.Size(162, 17);
      this.rbReturnOnlyMatching.TabIndex = 5;
      this.rbReturnOnlyMatching.TabStop = true;
      this.rbReturnOnlyMatching.Text = "Return only matching records";
      this.rbReturnOnlyMatching.UseVisualStyleBackColor = true;
      this.rbReturnOnlyMatching.CheckedChanged += new System.EventHandler(this.rbReturnOnlyMatching_CheckedChanged);
      // 
      // comboEndLevel
      // 
      this.comboEndLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboEndLevel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.comboEndLevel.FormattingEnabled = true;
      this.comboEndLevel.Location = new System.Drawing.Point(69, 61);
      this.comboEndLevel.Name = "comboEndLevel";
      this.comboEndLevel.Size = new System.Drawing.Size(185, 21);
      this.comboEndLevel.TabIndex = 4;
      this.comboEndLevel.SelectedIndexChanged += new System.EventHandler(this.ObjectParametersDataChanged);
      // 
      // comboStartLevel
      // 
      this.comboStartLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboStartLevel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.comboStartLevel.FormattingEnabled = true;
      this.comboStartLevel.Location = new System.Drawing.Point(69, 37);
      this.comboStartLevel.Name = "comboStartLevel";
      this.comboStartLevel.Size = new System.Drawing.Size(185, 21);
      this.comboStartLevel.TabIndex = 3;
      this.comboStartLevel.SelectedIndexChanged += new System.EventHandler(this.comboStartLevel_SelectedIndexChanged);
      // 
      // lblEndLevel
      // 
      this.lblEndLevel.AutoSize = true;
      this.lblEndLevel.Location = new System.Drawing.Point(4, 64);
      this.lblEndLevel.Name = "lblEndLevel";
      this.lblEndLevel.Size = new System.Drawing.Size(54, 13);
      this.lblEndLevel.TabIndex = 2;
      this.lblEndLevel.Text = "End level:";
      // 
      // lblStartLevel
      // 
      this.lblStartLevel.AutoSize = true;
      this.lblStartLevel.Location = new System.Drawing.Point(4, 40);
      this.lblStartLevel.Name = "lblStartLevel";
      this.lblStartLevel.Size = new System.Drawing.Size(57, 13);
      this.lblStartLevel.TabIndex = 1;
      this.lblStartLevel.Text = "Start level:";
      // 
      // cbUseBackendSecurity
      // 
      this.cbUseBackendSecurity.AutoSize = true;
      this.cbUseBackendSecurity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.cbUseBackendSecurity.Location = new System.Drawing.Point(592, 166);
      this.cbUseBackendSecurity.Name = "cbUseBackendSecurity";
      this.cbUseBackendSecurity.Size = new System.Drawing.Size(176, 17);
      this.cbUseBackendSecurity.TabIndex = 0;
      this.cbUseBackendSecurity.Text = "Use backend integrated security";
      this.cbUseBackendSecurity.UseVisualStyleBackColor = true;
      this.cbUseBackendSecurity.CheckedChanged += new System.EventHandler(this.cbUseBackendSecurity_CheckedChanged);
      // 
      // ContainerDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(878, 549);
      this.Controls.Add(this.gbBackendSecurity);
      this.Controls.Add(this.gbDataAccess);
      this.Controls.Add(this.gbSelection);
      this.Controls.Add(this.gbFields);
      this.Controls.Add(this.cbUseBackendSecurity);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.lblFilter);
      this.Controls.Add(this.txtFilter);
      this.Controls.Add(this.gbDefaultValues);
      this.Controls.Add(this.gbDependence);
      this.Controls.Add(this.gbPublishingContainerParameters);
      this.Controls.Add(this.cbUseDefaultValues);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "ContainerDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.gbOrder.ResumeLayout(false);
      this.gbOrder.PerformLayout();
      this.gbDefaultValues.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgvDefaultValues)).EndInit();
      this.gbStartFrom.ResumeLayout(false);
      this.gbStartFrom.PerformLayout();
      this.gbDependence.ResumeLayout(false);
      this.gbDependence.PerformLayout();
      this.gbShowArticles.ResumeLayout(false);
      this.gbShowArticles.PerformLayout();
      this.gbPublishingContainerParameters.ResumeLayout(false);
      this.gbPublishingContainerParameters.PerformLayout();
      this.gbContentChange.ResumeLayout(false);
      this.gbContentChange.PerformLayout();
      this.gbFields.ResumeLayout(false);
      this.gbSelection.ResumeLayout(false);
      this.gbSelection.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgvDefaultOrder)).EndInit();
      this.gbDataAccess.ResumeLayout(false);
      this.gbDataAccess.PerformLayout();
      this.gbCaching.ResumeLayout(false);
      this.gbCaching.PerformLayout();
      this.gbBackendSecurity.ResumeLayout(false);
      this.gbBackendSecurity.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    /// <summary>
    /// Only index 0 enables caching, and both the handler and Init compare it by display text.
    /// Binding this array replaces the single item added in InitializeComponent.
    /// </summary>
    private static string[] dataAccessClass = new string[] { "SQLDataSource", "DataReader" };
    /// <summary>
    /// Fields stored in ORDER_STATIC with a "c." prefix instead of square brackets. Names are
    /// matched case-insensitively.
    /// </summary>
    private static string[] specialFields = new string[] { "content_item_id", "created", "modified" };
    /// <summary>
    /// The only values offered by the Order column of the default-order grid.
    /// </summary>
    private static string[] sortDirections = new string[] { "asc", "desc" };

    public ContainerDialog()
    {
      InitializeComponent();
      this.columnOrder.DataSource = sortDirections;
      // With auto-generation off, binding objectValues.DefaultView shows only the Name and Value
      // columns, not OBJECT_ID or any other column.
      this.dgvDefaultValues.AutoGenerateColumns = false;
      this.comboDataAccessClass.DataSource = dataAccessClass;
    }

    protected override string ObjectParametersTableName
    {
      get
      {
        return "CONTAINER";
      }
    }

    /// <summary>
    /// Adapter that lets designer-wired control events call the base class's parameterless change
    /// notifier.
    /// </summary>
    private void ObjectParametersDataChanged(object sender, EventArgs e)
    {
      ObjectParametersDataChanged();
    }
    
    /// <summary>
    /// Ties every row added through the grid to this object, so the rows survive the OBJECT_ID
    /// filter when merged back. Name and value start as a single space, which CheckFullnessGridView
    /// trims to empty. An untouched added row therefore fails validation unless it is the grid's
    /// last row.
    /// </summary>
    private void objectValues_TableNewRow(object sender, DataTableNewRowEventArgs e)
    {
      e.Row["OBJECT_ID"] = ObjectRow["OBJECT_ID"];
      e.Row["VARIABLE_NAME"] = e.Row["VARIABLE_VALUE"] = " ";
      ObjectValuesDataChanged();
    }
    
    /// <summary>
    /// Checking binds the grid to the copy. Unchecking calls ClearGridView, which removes the rows
    /// from objectValues itself, so the default values are deleted rather than hidden, and checking
    /// again shows an empty grid.
    /// </summary>
    private void cbUseDefaultValues_CheckedChanged(object sender, EventArgs e)
    {
      SetEnableGroupBox(gbDefaultValues, cbUseDefaultValues.Checked);
      if (cbUseDefaultValues.Checked)
      {
        // The columns are bound before the data comes, as Mono's grid fills only bound columns.
        this.columnName.DataPropertyName = "VARIABLE_NAME";
        this.columnValue.DataPropertyName = "VARIABLE_VALUE";
        this.dgvDefaultValues.DataSource = objectValues.DefaultView;
        // The handler is attached each time the box is checked, not once.
        this.dgvDefaultValues.DataError += new DataGridViewDataErrorEventHandler(this.dgvDefaultValues_DataError);
      }
      else
      {
        ClearGridView(dgvDefaultValues);
      }
      ObjectValuesDataChanged();
    }

    private void dgvDefaultValues_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
      // Stops the grid from throwing when a cell value cannot be converted or committed.
      e.ThrowException = false;
    }
    
    /// <summary>
    /// When the box is unchecked, first-article-number mode is selected so one of the two start
    /// modes is always set. When it is checked, EndSuccessEdit stores SELECT_START as null and
    /// ROTATE_CONTENT as 0.
    /// </summary>
    private void cbShowFromFirstArticle_CheckedChanged(object sender, EventArgs e)
    {
      SetEnableGroupBox(gbStartFrom, !cbShowFromFirstArticle.Checked);
      if (!cbShowFromFirstArticle.Checked)
      {
        rbFirstArticleNumber.Checked = true;
      }
      this.ObjectParametersDataChanged(sender, e);
    }

    private void cbShowAll_CheckedChanged(object sender, EventArgs e)
    {
      // With Show all checked, EndSuccessEdit stores SELECT_TOTAL as null and ValidateForm skips
      // the count check.
      SetEnableGroupBox(gbShowArticles, !cbShowAll.Checked);
      this.ObjectParametersDataChanged(sender, e);
    }
    
    private void cbAllowDynamicOrder_CheckedChanged(object sender, EventArgs e)
    {
      SetEnableGroupBox(gbOrder, cbAllowDynamicOrder.Checked);
      this.ObjectParametersDataChanged(sender, e);
    }

    private void rbRandomPosition_CheckedChanged(object sender, EventArgs e)
    {
      // Only disables the box. EndSuccessEdit still stores its text as SELECT_START in random
      // mode, and Init fills it with "1" for that mode.
      txtFirstArticleNumber.Enabled = !rbRandomPosition.Checked;
      this.ObjectParametersDataChanged(sender, e);
    }
    
    private void cbReturnLastModified_CheckedChanged(object sender, EventArgs e)
    {
      this.ObjectParametersDataChanged(sender, e);
    }
    
    private void ObjectValuesDataChanged()
    {
      objectValuesChanged = true;
    }

    private void btnCopy_Click(object sender, EventArgs e)
    {
      // Copies the text shown in the fields combo, which is the selected field's attribute_name.
      Clipboard.SetText(comboFields.Text);
    }
    
    private void cbAllowDynamicContentChange_CheckedChanged(object sender, EventArgs e)
    {
      SetEnableGroupBox(gbContentChange, cbAllowDynamicContentChange.Checked);
      this.ObjectParametersDataChanged(sender, e);
    }

    private void listStatus_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      statusesDataChanged = true;
    }

    private void comboDataAccessClass_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Caching applies only to the first data access class. Choosing another class disables the
      // Caching group and unchecks caching.
      bool useCaching = comboDataAccessClass.Text == dataAccessClass[0];
      SetEnableGroupBox(gbCaching, useCaching);
      if (!useCaching)
      {
        this.cbEnableDataCaching.Checked = false;
      }
      // Called directly because setting Checked to a value it already has raises no event. This
      // way the duration and invalidation controls are reset on every class change.
      cbEnableDataCaching_CheckedChanged(sender, e);
    }
    
    private void cbEnableDataCaching_CheckedChanged(object sender, EventArgs e)
    {
      // Every call clears the invalidation flag and the duration. Callers that need stored values,
      // such as Init, must set them after this runs.
      txtDuration.ReadOnly = !cbEnableDataCaching.Checked;
      cbEnableCacheInvalidation.Enabled = cbEnableDataCaching.Checked;
      cbEnableCacheInvalidation.Checked = false;
      txtDuration.Text = string.Empty;
      ObjectParametersDataChanged(sender, e);
    }

    private void cbEnableCacheInvalidation_CheckedChanged(object sender, EventArgs e)
    {
      ObjectParametersDataChanged(sender, e);
    }
    
    private void FillFieldsControls()
    {
      // Both sources are detached before Items.Clear, because WinForms does not allow items to be
      // cleared while DataSource is set.
      columnField.DataSource = comboFields.DataSource = null;
      columnField.Items.Clear();
      comboFields.Items.Clear();
      // The combo and the grid column share one filtered view. When GetFieldsView returns null,
      // both are left empty.
      columnField.DataSource = comboFields.DataSource = GetFieldsView();
      this.columnField.DisplayMember = this.comboFields.DisplayMember = "attribute_name";
    }

    private void comboContent_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Existing order rows name fields of the previously selected content, so they are dropped
      // before the field lists are rebuilt.
      ClearGridView(this.dgvDefaultOrder);
      FillFieldsControls();
    }

    private void FillSecurityLevelValues()
    {
      // Does nothing to a combo that is not yet bound, so Init calls it again after
      // FillSecurityLevel.
      if (ObjectParametersRow != null)
      {
        if (comboStartLevel.DataSource != null)
        {
          // A stored START_LEVEL wins. Otherwise the fallback is 3 when the combo is enabled and 4
          // when it is not. Both are PERMISSION_LEVEL_ID values matched against ValueMember.
          comboStartLevel.SelectedValue = ObjectParametersRow["START_LEVEL"] != DBNull.Value ? Convert.ToDecimal(ObjectParametersRow["START_LEVEL"]) : comboStartLevel.Enabled ? 3 : 4;
        }
        if (comboEndLevel.DataSource != null)
        {
          // A null END_LEVEL falls back to the PERMISSION_LEVEL_ID value 1.
          comboEndLevel.SelectedValue = ObjectParametersRow["END_LEVEL"] != DBNull.Value ? Convert.ToDecimal(ObjectParametersRow["END_LEVEL"]) : 1;
        }
      }
      else
      {
        // Without a parameter row, both combos are unbound so they show no levels.
        comboStartLevel.DataSource = null;
        comboEndLevel.DataSource = null;
      }
    }
    
    /// <summary>
    /// Shows the stored levels again; the row gets the levels only from EndSuccessEdit, which
    /// stores null for the disabled level combos of "return all".
    /// </summary>
    private void rbReturnAll_CheckedChanged(object sender, EventArgs e)
    {
      FillSecurityLevelValues();
    }

    private void rbReturnOnlyMatching_CheckedChanged(object sender, EventArgs e)
    {
      // Level combos are editable only for matching-records mode while the radio itself is
      // enabled (backend security on, form editable), and EndSuccessEdit stores levels only from
      // enabled combos.
      comboStartLevel.Enabled = comboEndLevel.Enabled = rbReturnOnlyMatching.Checked && rbReturnOnlyMatching.Enabled;
      ObjectParametersDataChanged(sender, e);
    }
    
    private void comboStartLevel_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The end-level list is filtered by the start item's PERMISSION_LEVEL (its sort rank), not
      // by its id. For example, a start level of 2 gives the filter "PERMISSION_LEVEL >= 2". In
      // Init the start combo is bound before the end combo, so binding the start combo skips this
      // block.
      if (comboEndLevel.DataSource != null)
      {
        (comboEndLevel.DataSource as DataView).RowFilter = string.Format("PERMISSION_LEVEL >= {0}", (comboStartLevel.SelectedItem as DataRowView)["PERMISSION_LEVEL"]);
        ObjectParametersDataChanged(sender, e);
      }
    }
    
    private void cbUseBackendSecurity_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecking disables the level combos, so EndSuccessEdit stores START_LEVEL and END_LEVEL
      // as null.
      SetEnableGroupBox(gbBackendSecurity, cbUseBackendSecurity.Checked);
      if (cbUseBackendSecurity.Checked)
      {
        // Turning security on refills the levels and defaults to matching-records mode. Init then
        // overrides the radios from USE_LEVEL_FILTRATION.
        FillSecurityLevelValues();
        rbReturnOnlyMatching.Checked = true; 
        rbReturnAll.Checked = false;
      }
      this.ObjectParametersDataChanged(sender, e);
    }

    private void SetEnableGroupBox(GroupBox gb, bool enable)
    {
      // A no-op while the form is read-only, so the handlers cannot re-enable controls of a
      // disabled dialog.
      if (this.FormEnabled)
      {
        CommonDialog.SetEnableControls(gb.Controls, enable);
      }
    }

    private DataView GetFieldsView()
    {
      DataView view = null;
      decimal contentId;
      // When the selected content value is not numeric, no view is built and the field lists stay
      // empty.
      if (decimal.TryParse(comboContent.SelectedValue.ToString(), out contentId))
      {
        view = new DataView(ObjectRow.Table.DataSet.Tables["CONTENT_ATTRIBUTE"]);
        // Content id 0 rows are shared by every content. For content 12 the filter is
        // "[content_id] IN (0, 12)".
        view.RowFilter = string.Format("[content_id] IN (0, {0})", contentId);
      }
      return view;
    }

    /// <summary>
    /// Rebuilds the default-order grid from the stored ORDER_STATIC text, reversing what
    /// GetStaticOrder writes. Each comma-separated element must be exactly "field direction";
    /// anything else is skipped. For example, "c.created desc,[title] asc" gives the rows (created,
    /// desc) and (title, asc).
    /// </summary>
    private void FillStaticOrder(string staticOrder)
    {
      // Clears the grid and rebinds the field lists for the current content before the parsed rows
      // are added.
      comboContent_SelectedIndexChanged(this, EventArgs.Empty);
      string[] elements = staticOrder.Split(',');
      foreach (string element in elements)
      {
        string[] sortInfo = element.Trim().Split(' ');
        if (sortInfo.Length == 2)
        {
          string field = sortInfo[0].Trim();
          // A dotted name is checked first, so "c.created" becomes "created". Brackets are
          // stripped only when there is no dot, as in "[title]" to "title".
          int pos = field.IndexOf('.');
          if (pos >= 0)
          {
            field = field.Substring(pos + 1);
          }
          else if (field[0] == '[' && field[field.Length - 1] == ']')
          {
            field = field.Substring(1, field.Length - 2);
          }
          string direction = sortInfo[1];
          this.dgvDefaultOrder.Rows.Add(field, direction);
        }
      }
    }

    private void FillSecurityLevel(ComboBox comboSecurityLevel)
    {
      // Binds only once, and each combo gets its own DataView. The end-level RowFilter therefore
      // never narrows the start-level list.
      if (comboSecurityLevel.DataSource == null)
      {
        DataTable tablePermissionLevel = ObjectRow.Table.DataSet.Tables["PERMISSION_LEVEL"];
        DataView view = new DataView(tablePermissionLevel);
        view.Sort = "PERMISSION_LEVEL";
        comboSecurityLevel.DataSource = view;
        comboSecurityLevel.ValueMember = "PERMISSION_LEVEL_ID";
        comboSecurityLevel.DisplayMember = "PERMISSION_LEVEL_NAME";
      }
    }

    private static bool ExistsInArray(string[] array, string value)
    {
      foreach (string item in array)
      {
        // The ignore-case flag makes "Created" match "created".
        if (string.Compare(item, value, true) == 0)
        {
          return true;
        }
      }
      return false;
    }

    private string GetStaticOrder()
    {
      StringBuilder staticOrder = new StringBuilder();
      foreach (DataGridViewRow row in dgvDefaultOrder.Rows)
      {
        // Rows with an empty cell are skipped, including the grid's placeholder row for new
        // entries.
        if (row.Cells[0].Value != null && row.Cells[1].Value != null)
        {
          string field = row.Cells[0].Value.ToString();
          string direction = row.Cells[1].Value.ToString();
          if (ExistsInArray(specialFields, field))
          {
            field = string.Format("c.{0}", field);
          }
          else
          {
            field = string.Format("[{0}]", field);
          }
          // Rows (created, desc) and (title, asc) build ",c.created desc,[title] asc". The leading
          // comma is then removed. An empty grid yields an empty string.
          staticOrder.AppendFormat(",{0} {1}", field, direction);
        }
      }
      if (staticOrder.Length > 0)
      {
        staticOrder.Remove(0, 1);
      }
      return staticOrder.ToString();
    }

    private void FillObjectValues(DataRow row)
    {
      // When the table is absent, objectValues keeps its earlier value.
      if(row.Table.DataSet.Tables.Contains("OBJECT_VALUES"))
      {
        objectValues = row.Table.DataSet.Tables["OBJECT_VALUES"].Copy();
        // Copy() keeps every object's rows, so rows belonging to other objects are removed from
        // the copy.
        DataRow[] rows = objectValues.Select(string.Format("OBJECT_ID <> {0}", row["OBJECT_ID"]));
        foreach (DataRow subjectRow in rows)
        {
          objectValues.Rows.Remove(subjectRow);
        }
        // Marks the remaining rows as unchanged, so GetChanges later reports only edits made in
        // the dialog. The handler is attached afterwards so that this setup does not set
        // objectValuesChanged.
        objectValues.AcceptChanges();
        objectValues.TableNewRow += new DataTableNewRowEventHandler(this.objectValues_TableNewRow);
      }
    }
    
    private static void ClearGridView(DataGridView dgv)
    {
      if (dgv.DataSource != null)
      {
        // A bound grid's rows are removed from the underlying table itself, one at a time, until
        // the view is empty.
        DataView objectView = (dgv.DataSource as DataView);
        DataTable objectTable = objectView.Table;
        while (objectView.Count > 0)
        {
          objectTable.Rows.Remove(objectView[0].Row);
        }
      }
      dgv.DataSource = null;
      // Rows can only be cleared after the grid is unbound, because WinForms refuses to clear the
      // rows of a data-bound grid.
      dgv.Rows.Clear();
    }

    private static bool CheckFullnessGridView(DataGridView dgv, bool nullSingleRowIsError)
    {
      // A disabled grid always passes.
      if (dgv.Enabled)
      {
        bool oneRow = dgv.Rows.Count == 1;
        int lastRow = dgv.Rows.Count - 1;
        foreach (DataGridViewRow row in dgv.Rows)
        {
          object name = row.Cells[0].Value;
          bool rowNameError = name == null || name == DBNull.Value || name.ToString().Trim().Length == 0;
          object value = row.Cells[1].Value;
          bool rowValueError = value == null || value == DBNull.Value || value.ToString().Trim().Length == 0;
          bool rowError = rowNameError || rowValueError;
          // An empty row fails unless it is the last row, which is the placeholder for new
          // entries. With nullSingleRowIsError, a grid whose only row is empty also fails. For
          // example, in three rows an empty middle row fails, while an empty third row passes.
          if (rowError)
          {
            if (oneRow && nullSingleRowIsError)
            {
              return false;
            }
            else if (row.Index != lastRow)
            {
              return false;
            }
          }
        }
      }
      return true;
    }

    private void BeginEdit()
    {
      // Both rows stay in edit mode while EndSuccessEdit writes, so EndEdit commits them together
      // and CancelEdit can discard them.
      if (ObjectRow != null)
      {
        ObjectRow.BeginEdit();
      }
      if (ObjectParametersRow != null)
      {
        ObjectParametersRow.BeginEdit();
      }
    }

    private void EndEdit()
    {
      if (ObjectRow != null)
      {
        ObjectRow.EndEdit();
      }
      if (ObjectParametersRow != null)
      {
        ObjectParametersRow.EndEdit();
      }
    }

    private void EndSuccessEditDataValues()
    {
      if(ObjectRow != null)
      {
        // Runs only when the user touched default values or the copy has changes.
        if (objectValuesChanged || objectValues.GetChanges() != null)
        {
          ObjectRow["USE_DEFAULT_VALUES"] = cbUseDefaultValues.Checked ? 1 : 0;
          DataTable tableCurrentObjectValue = ObjectRow.Table.DataSet.Tables["OBJECT_VALUES"];
          // This object's existing rows are removed from the shared table so that the merge below
          // leaves exactly the copy's rows there.
          DataRow[] rows = tableCurrentObjectValue.Select(string.Format("OBJECT_ID = {0}", ObjectRow["OBJECT_ID"]));
          foreach (DataRow row in rows)
          {
            tableCurrentObjectValue.Rows.Remove(row);
          }
          // SetModified works only on unchanged rows, so changes are accepted first. Each row then
          // reaches the shared table in the Modified state.
          objectValues.AcceptChanges();
          foreach (DataRow row in objectValues.Rows)
          {
            row.SetModified();
          }
          tableCurrentObjectValue.Merge(objectValues);
        }
      }
    }

    private void EndSuccessEditStatuses()
    {
      if (statusesDataChanged)
      {
        foreach (ListViewItem item in listStatus.Items)
        {
          // Each item's Tag holds the objects_status row it was built from in Init.
          DataRow row = item.Tag as DataRow;
          if (row != null)
          {
            row["SELECTED"] = item.Checked;
          }
        }
      }
    }

    public override void Init(DataRow row, bool enable)
    {
      // ObjectRow and ObjectParametersRow are read only after base.Init has run.
      base.Init(row, enable);
      FillObjectValues(row);
      if (ObjectParametersRow != null)
      {
        DataSet set = ObjectRow.Table.DataSet;

        // A null SCHEDULE_DEPENDENCE counts as checked.
        cbUseArticlesSchedule.Checked = ObjectParametersRow["SCHEDULE_DEPENDENCE"] == DBNull.Value || Convert.ToDecimal(ObjectParametersRow["SCHEDULE_DEPENDENCE"]) == 1;
        cbReturnLastModified.Checked = Convert.ToDecimal(ObjectParametersRow["RETURN_LAST_MODIFIED"]) == 1;
        cbShowArchived.Checked = Convert.ToDecimal(ObjectParametersRow["SHOW_ARCHIVED"]) == 1;

        CommonUtils.FillContent(set, comboContent, true, CommonUtils.GetSiteId(ObjectRow), ObjectParametersRow["CONTENT_ID"]);
        // Parsed after the content combo is filled, because FillStaticOrder rebuilds the field
        // lists from the selected content.
        FillStaticOrder(ObjectParametersRow["ORDER_STATIC"].ToString());
        cbUseDefaultValues.Checked = Convert.ToDecimal(ObjectRow["USE_DEFAULT_VALUES"]) == 1;
        // Called explicitly because Checked may not change and then no event fires. This binds or
        // clears the default-values grid.
        cbUseDefaultValues_CheckedChanged(this, EventArgs.Empty);

        // "Show from first article" is chosen only when SELECT_START is null and ROTATE_CONTENT is
        // 0. Any rotation selects random mode, and otherwise a stored SELECT_START selects number
        // mode.
        cbShowFromFirstArticle.Checked = ObjectParametersRow["SELECT_START"] == DBNull.Value && Convert.ToDecimal(ObjectParametersRow["ROTATE_CONTENT"]) == 0;
        SetEnableGroupBox(gbStartFrom, !cbShowFromFirstArticle.Checked);
        if (cbShowFromFirstArticle.Checked)
        {
          rbFirstArticleNumber.Checked = false; rbRandomPosition.Checked = false; txtFirstArticleNumber.Text = string.Empty;
        }
        else
        {
          if (Convert.ToDecimal(ObjectParametersRow["ROTATE_CONTENT"]) != 0)
          {
            rbFirstArticleNumber.Checked = false; rbRandomPosition.Checked = true; txtFirstArticleNumber.Text = "1";
          }
          else if (ObjectParametersRow["SELECT_START"] != DBNull.Value)
          {
            rbFirstArticleNumber.Checked = true; rbRandomPosition.Checked = false; txtFirstArticleNumber.Text = ObjectParametersRow["SELECT_START"].ToString();
          }
        }

        cbShowAll.Checked = ObjectParametersRow["SELECT_TOTAL"] == DBNull.Value;
        SetEnableGroupBox(gbShowArticles, !cbShowAll.Checked);
        if (cbShowAll.Checked)
        {
          txtCount.Text = string.Empty;
        }
        else
        {
          txtCount.Text = ObjectParametersRow["SELECT_TOTAL"].ToString();
        }

        cbAllowDynamicOrder.Checked = ObjectParametersRow["ALLOW_ORDER_DYNAMIC"] != DBNull.Value && Convert.ToDecimal(ObjectParametersRow["ALLOW_ORDER_DYNAMIC"]) == 1;
        SetEnableGroupBox(gbOrder, cbAllowDynamicOrder.Checked);
        if (cbAllowDynamicOrder.Checked)
        {
          txtDynamicOrderExpression.Text = ObjectParametersRow["ORDER_DYNAMIC"].ToString();
        }
        else
        {
          txtDynamicOrderExpression.Text = string.Empty;
        }

        txtFilter.Text = ObjectParametersRow["FILTER_VALUE"].ToString();

        cbAllowDynamicContentChange.Checked = ObjectParametersRow["DYNAMIC_CONTENT_VARIABLE"] != DBNull.Value;
        SetEnableGroupBox(gbContentChange, cbAllowDynamicContentChange.Checked);
        if (cbAllowDynamicContentChange.Checked)
        {
          txtDynamicContentVariable.Text = ObjectParametersRow["DYNAMIC_CONTENT_VARIABLE"].ToString();
        }
        else
        {
          txtDynamicContentVariable.Text = string.Empty;
        }

        // Clear also removes columns, which is acceptable for the List view used here.
        listStatus.Clear();
        DataView viewObjectsStatus = new DataView(set.Tables["objects_status"]);
        viewObjectsStatus.RowFilter = string.Format("OBJECT_ID = {0}", ObjectRow["OBJECT_ID"]);
        foreach (DataRowView curRow in viewObjectsStatus)
        {
          ListViewItem listItem = new ListViewItem(new string[] { curRow["STATUS_TYPE_NAME"].ToString() });
          listItem.Tag = curRow.Row;
          listItem.Checked = Convert.ToBoolean(curRow["SELECTED"]);
          listStatus.Items.Add(listItem);
        }
        // When no status is selected, the last one is checked. For example, with three unselected
        // statuses the third is checked. The resulting ItemChecked sets statusesDataChanged, so
        // this default is saved.
        if (listStatus.CheckedItems.Count == 0 && listStatus.Items.Count > 0)
        {
          listStatus.Items[listStatus.Items.Count - 1].Checked = true;
        }

        // data access
        this.gbDataAccess.Enabled = true;
        this.cbEnableDataCaching.Checked = false;
        // Always selects the first data access class. The cleared caching box keeps the handler
        // from restoring an old duration.
        this.comboDataAccessClass.SelectedIndex = 0;
        {
          bool useCaching = this.comboDataAccessClass.Text == dataAccessClass[0];
          SetEnableGroupBox(gbCaching, useCaching);
          if (useCaching && ObjectParametersRow["DURATION"] != DBNull.Value)
          {
            this.cbEnableDataCaching.Checked = true;
          }
          // This clears the duration and invalidation fields, so the stored values are assigned
          // after it.
          cbEnableDataCaching_CheckedChanged(this, EventArgs.Empty);
          txtDuration.Text = ObjectParametersRow["DURATION"].ToString();
          cbEnableCacheInvalidation.Checked = Convert.ToBoolean(ObjectParametersRow["ENABLE_CACHE_INVALIDATION"]);
        }
        // backend integrated security
        cbUseBackendSecurity.Checked = Convert.ToDecimal(ObjectParametersRow["APPLY_SECURITY"]) == 1;
        // Called explicitly so the group state is set even when Checked keeps its value. The
        // levels it refills are still unbound at this point, so FillSecurityLevelValues runs again
        // after FillSecurityLevel.
        cbUseBackendSecurity_CheckedChanged(this, EventArgs.Empty);
        FillSecurityLevel(this.comboStartLevel);
        FillSecurityLevel(this.comboEndLevel);
        FillSecurityLevelValues();
        {
          // A null USE_LEVEL_FILTRATION means matching-records mode. The radio handler then
          // enables the level combos accordingly.
          bool useLevelFiltration = ObjectParametersRow["USE_LEVEL_FILTRATION"] == DBNull.Value || ObjectParametersRow["USE_LEVEL_FILTRATION"] != DBNull.Value && Convert.ToBoolean(ObjectParametersRow["USE_LEVEL_FILTRATION"]);
          this.rbReturnOnlyMatching.Checked = useLevelFiltration;
          this.rbReturnAll.Checked = !useLevelFiltration;
        }
      }
      else
      {
        // Without a parameter row nothing is loaded and the whole dialog is disabled.
        this.Enabled = false;
      }
      // Discards the change flags raised by the programmatic setup above, so only user edits
      // trigger writes.
      SetObjectParametersDataUnchanged();
      objectValuesChanged = false;
    }

    protected override void CancelEdit()
    {
      if (ObjectRow != null)
      {
        ObjectRow.CancelEdit();
      }
      if (ObjectParametersRow != null)
      {
        ObjectParametersRow.CancelEdit();
      }
    }

    protected override void EndSuccessEdit()
    {
      BeginEdit();
      EndSuccessEditDataValues();
      EndSuccessEditStatuses();
      if (ObjectParametersRow != null)
      {
        // ORDER_STATIC is compared and written outside the change-flag check, because grid edits
        // do not call ObjectParametersDataChanged.
        string staticOrder = GetStaticOrder();
        if (ObjectParametersRow["ORDER_STATIC"].ToString() != staticOrder)
        {
          ObjectParametersRow["ORDER_STATIC"] = staticOrder;
        }
        if (ObjectParametersRowDataChanged)
        {
          ObjectParametersRow["SCHEDULE_DEPENDENCE"] = cbUseArticlesSchedule.Checked ? 1 : 0;
          ObjectParametersRow["SHOW_ARCHIVED"] = cbShowArchived.Checked ? 1 : 0;
          ObjectParametersRow["CONTENT_ID"] = comboContent.SelectedValue;
          ObjectParametersRow["RETURN_LAST_MODIFIED"] = cbReturnLastModified.Checked ? 1 : 0;
          if (cbShowFromFirstArticle.Checked)
          {
            ObjectParametersRow["SELECT_START"] = DBNull.Value;
            ObjectParametersRow["ROTATE_CONTENT"] = 0;
          }
          else
          {
            // The start number is stored in both radio modes. ROTATE_CONTENT then records which
            // mode was chosen.
            ObjectParametersRow["SELECT_START"] = txtFirstArticleNumber.Text;
            if (rbFirstArticleNumber.Checked)
            {
              ObjectParametersRow["ROTATE_CONTENT"] = 0;
            }
            else if (rbRandomPosition.Checked)
            {
              ObjectParametersRow["ROTATE_CONTENT"] = 1;
            }
          }
          if (cbShowAll.Checked)
          {
            ObjectParametersRow["SELECT_TOTAL"] = DBNull.Value;
          }
          else
          {
            ObjectParametersRow["SELECT_TOTAL"] = txtCount.Text;
          }
          ObjectParametersRow["ALLOW_ORDER_DYNAMIC"] = cbAllowDynamicOrder.Checked ? 1 : 0;
          if (cbAllowDynamicOrder.Checked)
          {
            ObjectParametersRow["ORDER_DYNAMIC"] = txtDynamicOrderExpression.Text;
          }
          else
          {
            ObjectParametersRow["ORDER_DYNAMIC"] = DBNull.Value;
          }
          ObjectParametersRow["FILTER_VALUE"] = txtFilter.Text;
          if (cbAllowDynamicContentChange.Checked)
          {
            ObjectParametersRow["DYNAMIC_CONTENT_VARIABLE"] = txtDynamicContentVariable.Text;
          }
          else
          {
            ObjectParametersRow["DYNAMIC_CONTENT_VARIABLE"] = DBNull.Value;
          }
          // data access
          if (this.gbDataAccess.Enabled)
          {
            // DURATION is cleared first and refilled only when the first class is selected with
            // caching on.
            ObjectParametersRow["DURATION"] = DBNull.Value;
            if (this.comboDataAccessClass.Text == dataAccessClass[0])
            {
              if (this.cbEnableDataCaching.Checked)
              {
                ObjectParametersRow["DURATION"] = this.txtDuration.Text;
              }
              ObjectParametersRow["ENABLE_CACHE_INVALIDATION"] = this.cbEnableCacheInvalidation.Checked;
            }
          }
          // backend integrated security
          ObjectParametersRow["APPLY_SECURITY"] = this.cbUseBackendSecurity.Checked ? 1 : 0;
          ObjectParametersRow["START_LEVEL"] = this.comboStartLevel.Enabled ? this.comboStartLevel.SelectedValue : DBNull.Value;
          ObjectParametersRow["END_LEVEL"] = this.comboEndLevel.Enabled ? this.comboEndLevel.SelectedValue : DBNull.Value;
          // Null when security is off. Otherwise true for matching-records mode and false for
          // return-all.
          ObjectParametersRow["USE_LEVEL_FILTRATION"] = this.cbUseBackendSecurity.Checked ? (object)this.rbReturnOnlyMatching.Checked : DBNull.Value;
        }
      }
      EndEdit();
    }

    protected override bool ValidateForm()
    {
      string error = string.Empty;
      // Each failing check overwrites the previous message, so only the last one in this order is
      // shown. For example, no content together with a bad duration shows only the duration
      // message.
      if (comboContent.SelectedIndex < 0)
      {
        error = "Please select the content from the list.";
      }
      int duration;
      // The duration must parse as an int of at least 1. "0" and "abc" fail, and "15" passes.
      if (cbEnableDataCaching.Checked && (!int.TryParse(this.txtDuration.Text, out duration) || duration < 1))
      {
        error = "Duration must be a positive integer.";
      }
      // Checks that the first-article-number box is not empty when that mode is chosen.
      if (!cbShowFromFirstArticle.Checked && rbFirstArticleNumber.Checked && txtFirstArticleNumber.Text.Length == 0)
      {
        error = "Number of selected articles must be specified.";
      }
      if (cbAllowDynamicContentChange.Checked && txtDynamicContentVariable.Text.Trim().Length == 0)
      {
        error = "Please enter Dynamic Content Variable.";
      }
      int count;
      // The count must parse as an int of at least 1 unless Show all is checked.
      if (!cbShowAll.Checked && (!int.TryParse(this.txtCount.Text, out count) || count < 1))
      {
        error = "Please enter Show Articles Count.\nCount must be a positive integer.";
      }
      if (cbAllowDynamicOrder.Checked && txtDynamicOrderExpression.Text.Trim().Length == 0)
      {
        error = "Please enter Dynamic order expression.";
      }
      string pattern = "Please fill all cells in '{0}' grid{1}.";
      // A lone empty row is allowed here, so an empty default-order grid passes.
      if (!CheckFullnessGridView(dgvDefaultOrder, false))
      {
        error = string.Format(pattern, "default order", string.Empty);
      }
      // A lone empty row fails here, so an empty grid with Use default values checked is rejected.
      if (!CheckFullnessGridView(dgvDefaultValues, true))
      {
        error = string.Format(pattern, "default values", " or uncheck 'Use default values' checkbox");
      }

      bool hasError = !string.IsNullOrEmpty(error);
      if (hasError)
      {
        MessageBox.Show(error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
      }
      else if (this.objectValues != null)
      {
        objectValues.Dispose();
      }
      return !hasError;
    }
  }
}
