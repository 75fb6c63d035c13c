/*
 * Implements a Windows Forms dialog that collects export settings: the output format, the file
 * naming convention, the destination path and the folders to export. Work is handed to the
 * ExportOptionPresenter built in the constructor, which loads control texts and handles the
 * Export, Browse and Cancel clicks, reading the user's choices back through the internal
 * properties. The form opens at the width of the options column and widens only when
 * ShowFolderSelTreeView receives a folder tree. Checking a tree node cascades down to its
 * descendants, and CheckIfMailsSelectedForExport walks the tree and raises evt_TreeViewAfterChk
 * for each checked node. Exceptions in handlers are logged, not rethrown.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Logger;
using GalneVan.Tools.SysForm;
using GalneVan.Tools.SysButton;
using GalneVan.Tools.SysPanel;
using GalneVan.Tools.SysTableLayout;
using System.Resources;
using static RalneLio.Tools.OutlookComponent.Common;
using GalneVan.Tools.SysRadioButton;
using GalneVan.Tools.SysTreeView;
namespace RalneLio.Tools.OutlookComponent
{
    public partial class ExportOptionView : SysForm
    {
        /// <summary>
        /// Used as the logger's source name, and assigned as the form's Name in
        /// InitializeComponent.
        /// </summary>
        private const string CLASS_NAME = "ExportOptionView";
        /// <summary>
        /// Built in the constructor with this form, after the controls exist, so the presenter can
        /// set their texts and read the properties below.
        /// </summary>
        private ExportOptionPresenter m_ExpOptPresenterObj;
        /// <summary>
        /// Copied from the destination text box at the moment Export is clicked, just before the
        /// presenter is notified.
        /// </summary>
        private string destPath;
        /// <summary>
        /// Set to PDF in Init and changed only by a radio button becoming checked. All three radio
        /// buttons start hidden, so it stays PDF unless they are shown.
        /// </summary>
        private Common.ExportAs expAs;
        private Common.ExportType expType;
        /// <summary>
        /// Holds the enum default until the combo box selection maps a known display string to a
        /// value.
        /// </summary>
        private Common.NamingConvention nameConv;
        private bool expCanceled;

        /// <summary>
        /// Shared accumulator for the recursive CollectCheckedFolders walk. It is reset once per
        /// CheckIfMailsSelectedForExport call, not once per node.
        /// </summary>
        bool m_FolderSelected = false;

        
        /// <summary>
        /// Raised once for each checked node found during CheckIfMailsSelectedForExport. Handlers
        /// must be attached before that call to see any nodes.
        /// </summary>
        internal event TreeViewAfterChk evt_TreeViewAfterChk;
        internal delegate void TreeViewAfterChk(TreeNode e);
        
       
        #region-----------------designer code-------------------

        /// <summary>
        /// InitializeComponent never assigns this container, so Dispose leaves it alone and
        /// base.Dispose disposes the child controls.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SysTableLayoutPanel sysTableLayoutPanel_Main;
        private SysPanel sysPanel_Title;
        private SysLabel sysLabel_Title;
        private SysPanel sysPanel_Bottom;
        private SysButton sysButton_Cancel;
        private SysButton sysButton_Export;
        private SysPanel sysPanel_Body;
        private SysGroupBox sysgroupBox_ExportAs;
        private SysButton sysButton_Browse;
        private SysTextBox sysTextBox_DestPath;
        private SysRadioButton sysRadioBtn_EML;
        private SysRadioButton sysRadioBtn_MSG;
        private SysGroupBox sysGrpBox_NamConv;
        private ComboBox comboBox_NamConv;
        private SysGroupBox sysGroupBox_Dest;
        private SysLabel sysLabelPDFDecpn;
        private SysRadioButton sysRadioBtnPDF;
        private SysPanel sysPnlMainBody;
        private SysPanel sysPnl_FolderTree;
        private SysGroupBox sysGrpBox_FolderTree;
        private SysTreeView sysTreeView_FolderList;
        private SysTableLayoutPanel sysTblLayOutPnl_ExpOptions;
        private SysPanel sysPnl_ExpAs;
        private SysPanel sysPnl_NamingConv;
        private SysPanel sysPnl_Dest;
        private System.Windows.Forms.Label lblExportOption;
        private System.Windows.Forms.Label lblNamingConvention;
        private System.Windows.Forms.Label lblDestinationPath;
        private System.Windows.Forms.Label lblSteps;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportOptionView));
            this.sysTableLayoutPanel_Main = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPanel_Title = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysLabel_Title = new GalneVan.Tools.SysButton.SysLabel();
            this.sysPanel_Bottom = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysButton_Cancel = new GalneVan.Tools.SysButton.SysButton();
            this.sysButton_Export = new GalneVan.Tools.SysButton.SysButton();
            this.sysPnlMainBody = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysPnl_FolderTree = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGrpBox_FolderTree = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysTreeView_FolderList = new GalneVan.Tools.SysTreeView.SysTreeView();
            this.sysPanel_Body = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysTblLayOutPnl_ExpOptions = new GalneVan.Tools.SysTableLayout.SysTableLayoutPanel();
            this.sysPnl_ExpAs = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysgroupBox_ExportAs = new GalneVan.Tools.SysButton.SysGroupBox();
            this.lblSteps = new System.Windows.Forms.Label();
            this.lblDestinationPath = new System.Windows.Forms.Label();
            this.lblNamingConvention = new System.Windows.Forms.Label();
            this.lblExportOption = new System.Windows.Forms.Label();
            this.sysRadioBtnPDF = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysRadioBtn_EML = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysLabelPDFDecpn = new GalneVan.Tools.SysButton.SysLabel();
            this.sysRadioBtn_MSG = new GalneVan.Tools.SysRadioButton.SysRadioButton();
            this.sysPnl_NamingConv = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGrpBox_NamConv = new GalneVan.Tools.SysButton.SysGroupBox();
            this.comboBox_NamConv = new System.Windows.Forms.ComboBox();
            this.sysPnl_Dest = new GalneVan.Tools.SysPanel.SysPanel();
            this.sysGroupBox_Dest = new GalneVan.Tools.SysButton.SysGroupBox();
            this.sysButton_Browse = new GalneVan.Tools.SysButton.SysButton();
            this.sysTextBox_DestPath = new GalneVan.Tools.SysTableLayout.SysTextBox();
            this.sysTableLayoutPanel_Main.SuspendLayout();
            this.sysPanel_Title.SuspendLayout();
            this.sysPanel_Bottom.SuspendLayout();
            this.sysPnlMainBody.SuspendLayout();
            this.sysPnl_FolderTree.SuspendLayout();
            this.sysGrpBox_FolderTree.SuspendLayout();
            this.sysPanel_Body.SuspendLayout();
            this.sysTblLayOutPnl_ExpOptions.SuspendLayout();
            this.sysPnl_ExpAs.SuspendLayout();
            this.sysgroupBox_ExportAs.SuspendLayout();
            this.sysPnl_NamingConv.SuspendLayout();
            this.sysGrpBox_NamConv.SuspendLayout();
            this.sysPnl_Dest.SuspendLayout();
            this.sysGroupBox_Dest.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysTableLayoutPanel_Main
            // 
            this.sysTableLayoutPanel_Main.ColumnCount = 1;
            this.sysTableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Title, 0, 0);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPanel_Bottom, 0, 2);
            this.sysTableLayoutPanel_Main.Controls.Add(this.sysPnlMainBody, 0, 1);
            this.sysTableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.sysTableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.sysTableLayoutPanel_Main.Name = "sysTableLayoutPanel_Main";
            this.sysTableLayoutPanel_Main.RowCount = 3;
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.sysTableLayoutPanel_Main.Size = new System.Drawing.Size(675, 363);
            this.sysTableLayoutPanel_Main.TabIndex = 0;
            // 
            // sysPanel_Title
            // 
            this.sysPanel_Title.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sysPanel_Title.BackgroundImage")));
            this.sysPanel_Title.Controls.Add(this.sysLabel_Title);
            this.sysPanel_Title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Title.DoubleBuffer = false;
            this.sysPanel_Title.IsCurledEdge = false;
            this.sysPanel_Title.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Title.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Title.Name = "sysPanel_Title";
            this.sysPanel_Title.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanel_Title.Size = new System.Drawing.Size(675, 25);
            this.sysPanel_Title.TabIndex = 0;
            // 
            // sysLabel_Title
            // 
            this.sysLabel_Title.AutoSize = true;
            this.sysLabel_Title.BackColor = System.Drawing.Color.Transparent;
            this.sysLabel_Title.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabel_Title.ForeColor = System.Drawing.Color.White;
            this.sysLabel_Title.Location = new System.Drawing.Point(4, 5);
            this.sysLabel_Title.Name = "sysLabel_Title";
            this.sysLabel_Title.Size = new System.Drawing.Size(90, 15);
            this.sysLabel_Title.TabIndex = 0;
            this.sysLabel_Title.Text = "Export Options";
            // 
            // sysPanel_Bottom
            // 
            this.sysPanel_Bottom.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("sysPanel_Bottom.BackgroundImage")));
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Cancel);
            this.sysPanel_Bottom.Controls.Add(this.sysButton_Export);
            this.sysPanel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel_Bottom.DoubleBuffer = false;
            this.sysPanel_Bottom.IsCurledEdge = false;
            this.sysPanel_Bottom.Location = new System.Drawing.Point(0, 331);
            this.sysPanel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Bottom.Name = "sysPanel_Bottom";
            this.sysPanel_Bottom.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanel_Bottom.Size = new System.Drawing.Size(675, 32);
            this.sysPanel_Bottom.TabIndex = 1;
            // 
            // sysButton_Cancel
            // 
            this.sysButton_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Cancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Cancel.Location = new System.Drawing.Point(588, 6);
            this.sysButton_Cancel.Name = "sysButton_Cancel";
            this.sysButton_Cancel.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Cancel.TabIndex = 1;
            this.sysButton_Cancel.Text = "Cancel";
            this.sysButton_Cancel.UseVisualStyleBackColor = true;
            this.sysButton_Cancel.Click += new System.EventHandler(this.sysButton_Cancel_Click);
            // 
            // sysButton_Export
            // 
            this.sysButton_Export.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.sysButton_Export.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Export.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Export.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysButton_Export.Location = new System.Drawing.Point(507, 6);
            this.sysButton_Export.Name = "sysButton_Export";
            this.sysButton_Export.Size = new System.Drawing.Size(75, 23);
            this.sysButton_Export.TabIndex = 0;
            this.sysButton_Export.Text = "Export";
            this.sysButton_Export.UseVisualStyleBackColor = true;
            this.sysButton_Export.Click += new System.EventHandler(this.sysButton_Export_Click);
            // 
            // sysPnlMainBody
            // 
            this.sysPnlMainBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPnlMainBody.Controls.Add(this.sysPnl_FolderTree);
            this.sysPnlMainBody.Controls.Add(this.sysPanel_Body);
            this.sysPnlMainBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnlMainBody.DoubleBuffer = false;
            this.sysPnlMainBody.IsCurledEdge = false;
            this.sysPnlMainBody.Location = new System.Drawing.Point(0, 25);
            this.sysPnlMainBody.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnlMainBody.Name = "sysPnlMainBody";
            this.sysPnlMainBody.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPnlMainBody.Size = new System.Drawing.Size(675, 306);
            this.sysPnlMainBody.TabIndex = 2;
            // 
            // sysPnl_FolderTree
            // 
            this.sysPnl_FolderTree.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPnl_FolderTree.Controls.Add(this.sysGrpBox_FolderTree);
            this.sysPnl_FolderTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_FolderTree.DoubleBuffer = false;
            this.sysPnl_FolderTree.IsCurledEdge = false;
            this.sysPnl_FolderTree.Location = new System.Drawing.Point(368, 0);
            this.sysPnl_FolderTree.Name = "sysPnl_FolderTree";
            this.sysPnl_FolderTree.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPnl_FolderTree.Size = new System.Drawing.Size(307, 306);
            this.sysPnl_FolderTree.TabIndex = 3;
            this.sysPnl_FolderTree.Visible = false;
            // 
            // sysGrpBox_FolderTree
            // 
            this.sysGrpBox_FolderTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysGrpBox_FolderTree.Controls.Add(this.sysTreeView_FolderList);
            this.sysGrpBox_FolderTree.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_FolderTree.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_FolderTree.Location = new System.Drawing.Point(0, 0);
            this.sysGrpBox_FolderTree.Margin = new System.Windows.Forms.Padding(0);
            this.sysGrpBox_FolderTree.Name = "sysGrpBox_FolderTree";
            this.sysGrpBox_FolderTree.Size = new System.Drawing.Size(303, 302);
            this.sysGrpBox_FolderTree.TabIndex = 0;
            this.sysGrpBox_FolderTree.TabStop = false;
            this.sysGrpBox_FolderTree.Text = "Select folders ";
            // 
            // sysTreeView_FolderList
            // 
            this.sysTreeView_FolderList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sysTreeView_FolderList.CheckBoxes = true;
            this.sysTreeView_FolderList.FullRowSelect = true;
            this.sysTreeView_FolderList.Location = new System.Drawing.Point(8, 18);
            this.sysTreeView_FolderList.Margin = new System.Windows.Forms.Padding(0);
            this.sysTreeView_FolderList.Name = "sysTreeView_FolderList";
            this.sysTreeView_FolderList.ShowLines = false;
            this.sysTreeView_FolderList.Size = new System.Drawing.Size(288, 277);
            this.sysTreeView_FolderList.TabIndex = 0;
            this.sysTreeView_FolderList.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.sysTreeView_FolderList_AfterCheck);
            // 
            // sysPanel_Body
            // 
            this.sysPanel_Body.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.sysPanel_Body.Controls.Add(this.sysTblLayOutPnl_ExpOptions);
            this.sysPanel_Body.Dock = System.Windows.Forms.DockStyle.Left;
            this.sysPanel_Body.DoubleBuffer = false;
            this.sysPanel_Body.IsCurledEdge = false;
            this.sysPanel_Body.Location = new System.Drawing.Point(0, 0);
            this.sysPanel_Body.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel_Body.Name = "sysPanel_Body";
            this.sysPanel_Body.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPanel_Body.Size = new System.Drawing.Size(368, 306);
            this.sysPanel_Body.TabIndex = 2;
            // 
            // sysTblLayOutPnl_ExpOptions
            // 
            this.sysTblLayOutPnl_ExpOptions.ColumnCount = 1;
            this.sysTblLayOutPnl_ExpOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_ExpAs, 0, 0);
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_NamingConv, 0, 1);
            this.sysTblLayOutPnl_ExpOptions.Controls.Add(this.sysPnl_Dest, 0, 2);
            this.sysTblLayOutPnl_ExpOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysTblLayOutPnl_ExpOptions.Location = new System.Drawing.Point(0, 0);
            this.sysTblLayOutPnl_ExpOptions.Name = "sysTblLayOutPnl_ExpOptions";
            this.sysTblLayOutPnl_ExpOptions.RowCount = 3;
            this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.85246F));
            this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 24.59016F));
            this.sysTblLayOutPnl_ExpOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25.90164F));
            this.sysTblLayOutPnl_ExpOptions.Size = new System.Drawing.Size(368, 306);
            this.sysTblLayOutPnl_ExpOptions.TabIndex = 5;
            // 
            // sysPnl_ExpAs
            // 
            this.sysPnl_ExpAs.Controls.Add(this.sysgroupBox_ExportAs);
            this.sysPnl_ExpAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_ExpAs.DoubleBuffer = false;
            this.sysPnl_ExpAs.IsCurledEdge = false;
            this.sysPnl_ExpAs.Location = new System.Drawing.Point(0, 0);
            this.sysPnl_ExpAs.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_ExpAs.Name = "sysPnl_ExpAs";
            this.sysPnl_ExpAs.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPnl_ExpAs.Size = new System.Drawing.Size(368, 150);
            this.sysPnl_ExpAs.TabIndex = 0;
            // 
            // sysgroupBox_ExportAs
            // 
            this.sysgroupBox_ExportAs.Controls.Add(this.lblSteps);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblDestinationPath);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblNamingConvention);
            this.sysgroupBox_ExportAs.Controls.Add(this.lblExportOption);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtnPDF);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_EML);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysLabelPDFDecpn);
            this.sysgroupBox_ExportAs.Controls.Add(this.sysRadioBtn_MSG);
            this.sysgroupBox_ExportAs.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysgroupBox_ExportAs.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysgroupBox_ExportAs.Location = new System.Drawing.Point(3, 0);
            this.sysgroupBox_ExportAs.Margin = new System.Windows.Forms.Padding(10);
            this.sysgroupBox_ExportAs.Name = "sysgroupBox_ExportAs";
            this.sysgroupBox_ExportAs.Size = new System.Drawing.Size(360, 150);
            this.sysgroupBox_ExportAs.TabIndex = 0;
            this.sysgroupBox_ExportAs.TabStop = false;
            this.sysgroupBox_ExportAs.Text = "Export As PDF";
            this.sysgroupBox_ExportAs.Enter += new System.EventHandler(this.sysgroupBox_ExportAs_Enter);
            // 
            // lblSteps
            // 
            this.lblSteps.AutoSize = true;
            this.lblSteps.Location = new System.Drawing.Point(11, 31);
            this.lblSteps.Name = "lblSteps";
            this.lblSteps.Size = new System.Drawing.Size(92, 13);
            this.lblSteps.TabIndex = 11;
            this.lblSteps.Text = "Steps to Export :";
            // 
            // lblDestinationPath
            // 
            this.lblDestinationPath.AutoSize = true;
            this.lblDestinationPath.Location = new System.Drawing.Point(11, 116);
            this.lblDestinationPath.Name = "lblDestinationPath";
            this.lblDestinationPath.Size = new System.Drawing.Size(230, 13);
            this.lblDestinationPath.TabIndex = 10;
            this.lblDestinationPath.Text = "3) Select destination path to save PDF files.";
            // 
            // lblNamingConvention
            // 
            this.lblNamingConvention.AutoSize = true;
            this.lblNamingConvention.Location = new System.Drawing.Point(11, 88);
            this.lblNamingConvention.Name = "lblNamingConvention";
            this.lblNamingConvention.Size = new System.Drawing.Size(222, 13);
            this.lblNamingConvention.TabIndex = 9;
            this.lblNamingConvention.Text = "2) Select naming convention to save files.";
            // 
            // lblExportOption
            // 
            this.lblExportOption.AutoSize = true;
            this.lblExportOption.Location = new System.Drawing.Point(11, 59);
            this.lblExportOption.Name = "lblExportOption";
            this.lblExportOption.Size = new System.Drawing.Size(143, 13);
            this.lblExportOption.TabIndex = 8;
            this.lblExportOption.Text = "1) Select folders to export.";
            // 
            // sysRadioBtnPDF
            // 
            this.sysRadioBtnPDF.AutoSize = true;
            this.sysRadioBtnPDF.Location = new System.Drawing.Point(266, 40);
            this.sysRadioBtnPDF.Name = "sysRadioBtnPDF";
            this.sysRadioBtnPDF.Size = new System.Drawing.Size(46, 17);
            this.sysRadioBtnPDF.TabIndex = 6;
            this.sysRadioBtnPDF.Text = "PDF";
            this.sysRadioBtnPDF.UseVisualStyleBackColor = true;
            this.sysRadioBtnPDF.Visible = false;
            this.sysRadioBtnPDF.CheckedChanged += new System.EventHandler(this.sysRadioBtnPDF_CheckedChanged);
            // 
            // sysRadioBtn_EML
            // 
            this.sysRadioBtn_EML.AutoSize = true;
            this.sysRadioBtn_EML.Location = new System.Drawing.Point(208, 17);
            this.sysRadioBtn_EML.Name = "sysRadioBtn_EML";
            this.sysRadioBtn_EML.Size = new System.Drawing.Size(48, 17);
            this.sysRadioBtn_EML.TabIndex = 2;
            this.sysRadioBtn_EML.Text = "EML";
            this.sysRadioBtn_EML.UseVisualStyleBackColor = true;
            this.sysRadioBtn_EML.Visible = false;
            this.sysRadioBtn_EML.CheckedChanged += new System.EventHandler(this.sysRadioBtn_EML_CheckedChanged);
            // 
            // sysLabelPDFDecpn
            // 
            this.sysLabelPDFDecpn.AutoSize = true;
            this.sysLabelPDFDecpn.Font = new System.Drawing.Font("Segoe UI Light", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelPDFDecpn.ForeColor = System.Drawing.Color.Blue;
            this.sysLabelPDFDecpn.Location = new System.Drawing.Point(46, 149);
            this.sysLabelPDFDecpn.Name = "sysLabelPDFDecpn";
            this.sysLabelPDFDecpn.Size = new System.Drawing.Size(107, 13);
            this.sysLabelPDFDecpn.TabIndex = 7;
            this.sysLabelPDFDecpn.Text = "(exports as (.pdf) files.)";
            this.sysLabelPDFDecpn.Visible = false;
            // 
            // sysRadioBtn_MSG
            // 
            this.sysRadioBtn_MSG.AutoSize = true;
            this.sysRadioBtn_MSG.Location = new System.Drawing.Point(262, 17);
            this.sysRadioBtn_MSG.Name = "sysRadioBtn_MSG";
            this.sysRadioBtn_MSG.Size = new System.Drawing.Size(50, 17);
            this.sysRadioBtn_MSG.TabIndex = 1;
            this.sysRadioBtn_MSG.Text = "MSG";
            this.sysRadioBtn_MSG.UseVisualStyleBackColor = true;
            this.sysRadioBtn_MSG.Visible = false;
            this.sysRadioBtn_MSG.CheckedChanged += new System.EventHandler(this.sysRadioBtn_MSG_CheckedChanged);
            // 
            // sysPnl_NamingConv
            // 
            this.sysPnl_NamingConv.Controls.Add(this.sysGrpBox_NamConv);
            this.sysPnl_NamingConv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_NamingConv.DoubleBuffer = false;
            this.sysPnl_NamingConv.IsCurledEdge = false;
            this.sysPnl_NamingConv.Location = new System.Drawing.Point(0, 150);
            this.sysPnl_NamingConv.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_NamingConv.Name = "sysPnl_NamingConv";
            this.sysPnl_NamingConv.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPnl_NamingConv.Size = new System.Drawing.Size(368, 75);
            this.sysPnl_NamingConv.TabIndex = 1;
            // 
            // sysGrpBox_NamConv
            // 
            this.sysGrpBox_NamConv.Controls.Add(this.comboBox_NamConv);
            this.sysGrpBox_NamConv.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGrpBox_NamConv.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGrpBox_NamConv.Location = new System.Drawing.Point(3, 0);
            this.sysGrpBox_NamConv.Name = "sysGrpBox_NamConv";
            this.sysGrpBox_NamConv.Size = new System.Drawing.Size(360, 75);
            this.sysGrpBox_NamConv.TabIndex = 3;
            this.sysGrpBox_NamConv.TabStop = false;
            this.sysGrpBox_NamConv.Text = "Naming Convention (Applicable only for mails)";
            // 
            // comboBox_NamConv
            // 
            this.comboBox_NamConv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_NamConv.FormattingEnabled = true;
            this.comboBox_NamConv.Location = new System.Drawing.Point(8, 24);
            this.comboBox_NamConv.Name = "comboBox_NamConv";
            this.comboBox_NamConv.Size = new System.Drawing.Size(318, 21);
            this.comboBox_NamConv.TabIndex = 0;
            this.comboBox_NamConv.SelectedIndexChanged += new System.EventHandler(this.comboBox_NamConv_SelectedIndexChanged);
            // 
            // sysPnl_Dest
            // 
            this.sysPnl_Dest.Controls.Add(this.sysGroupBox_Dest);
            this.sysPnl_Dest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPnl_Dest.DoubleBuffer = false;
            this.sysPnl_Dest.IsCurledEdge = false;
            this.sysPnl_Dest.Location = new System.Drawing.Point(0, 225);
            this.sysPnl_Dest.Margin = new System.Windows.Forms.Padding(0);
            this.sysPnl_Dest.Name = "sysPnl_Dest";
            this.sysPnl_Dest.PanelBorderColor = GalneVan.Tools.SysPanel.SysPanel.BorderColor.Default;
            this.sysPnl_Dest.Size = new System.Drawing.Size(368, 81);
            this.sysPnl_Dest.TabIndex = 2;
            // 
            // sysGroupBox_Dest
            // 
            this.sysGroupBox_Dest.Controls.Add(this.sysButton_Browse);
            this.sysGroupBox_Dest.Controls.Add(this.sysTextBox_DestPath);
            this.sysGroupBox_Dest.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysGroupBox_Dest.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysGroupBox_Dest.Location = new System.Drawing.Point(3, 3);
            this.sysGroupBox_Dest.Name = "sysGroupBox_Dest";
            this.sysGroupBox_Dest.Size = new System.Drawing.Size(360, 80);
            this.sysGroupBox_Dest.TabIndex = 4;
            this.sysGroupBox_Dest.TabStop = false;
            this.sysGroupBox_Dest.Text = "Destination";
            // 
            // sysButton_Browse
            // 
            this.sysButton_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.sysButton_Browse.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysButton_Browse.Location = new System.Drawing.Point(278, 31);
            this.sysButton_Browse.Name = "sysButton_Browse";
            this.sysButton_Browse.Size = new System.Drawing.Size(73, 23);
            this.sysButton_Browse.TabIndex = 2;
            this.sysButton_Browse.Text = "Browse";
            this.sysButton_Browse.UseVisualStyleBackColor = true;
            this.sysButton_Browse.Click += new System.EventHandler(this.sysButton_Browse_Click);
            // 
            // sysTextBox_DestPath
            // 
            this.sysTextBox_DestPath.Enabled = false;
            this.sysTextBox_DestPath.Location = new System.Drawing.Point(7, 32);
            this.sysTextBox_DestPath.Name = "sysTextBox_DestPath";
            this.sysTextBox_DestPath.Size = new System.Drawing.Size(265, 22);
            this.sysTextBox_DestPath.TabIndex = 1;
            // 
            // ExportOptionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 363);
            this.ControlBox = false;
            this.Controls.Add(this.sysTableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.sysTableLayoutPanel_Main.ResumeLayout(false);
            this.sysPanel_Title.ResumeLayout(false);
            this.sysPanel_Title.PerformLayout();
            this.sysPanel_Bottom.ResumeLayout(false);
            this.sysPnlMainBody.ResumeLayout(false);
            this.sysPnl_FolderTree.ResumeLayout(false);
            this.sysGrpBox_FolderTree.ResumeLayout(false);
            this.sysPanel_Body.ResumeLayout(false);
            this.sysTblLayOutPnl_ExpOptions.ResumeLayout(false);
            this.sysPnl_ExpAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.ResumeLayout(false);
            this.sysgroupBox_ExportAs.PerformLayout();
            this.sysPnl_NamingConv.ResumeLayout(false);
            this.sysGrpBox_NamConv.ResumeLayout(false);
            this.sysPnl_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.ResumeLayout(false);
            this.sysGroupBox_Dest.PerformLayout();
            this.ResumeLayout(false);

        }


        internal string DestPath
        {
            get { return destPath; }
            set { destPath = value; }
        }

        internal Common.ExportAs ExpAs
        {
            get { return expAs; }
            set { expAs = value; }
        }

        internal Common.ExportType ExpType
        {
            get { return expType; }
            set { expType = value; }
        }

        /// <summary>
        /// Assigning either true or false closes the form, so the flag must be set only when the
        /// dialog is meant to end.
        /// </summary>
        internal bool ExportCanceled
        {
            get { return expCanceled; }
            set
            {
                expCanceled = value;
                this.Close();
            }
        }
        #endregion

        #endregion
        internal Common.NamingConvention NameConv
        {
            get { return nameConv; }
            set { nameConv = value; }
        }
        /// <summary>
        /// This and the write-only setters that follow let the presenter load control texts without
        /// reaching into private controls.
        /// </summary>
        internal string sysTextBoxText
        {
            set { sysTextBox_DestPath.Text = value; }
        }

        internal string sysLabel_TitleText
        {
            set { sysLabel_Title.Text = value; }
        }

        internal string sysgroupBox_ExportAsText
        {
            set { sysgroupBox_ExportAs.Text = value; }
        }

        internal string sysRadioBtn_MSGText
        {
            set { sysRadioBtn_MSG.Text = value; }
        }

        internal string sysRadioBtn_EMLText
        {
            set { sysRadioBtn_EML.Text = value; }
        }

        internal string sysRadioBtn_PDFText
        {
            set { sysRadioBtnPDF.Text = value; }
        }

        internal string sysLabelPDFDecpnText
        {
            set { sysLabelPDFDecpn.Text = value; }
        }

        internal string sysGrpBox_NamConvText
        {
            set { sysGrpBox_NamConv.Text = value; }
        }

        internal string sysGroupBox_DestText
        {
            set { sysGroupBox_Dest.Text = value; }
        }

        internal string sysButton_BrowseText
        {
            set { sysButton_Browse.Text = value; }
        }

        internal string sysButton_ExportText
        {
            set { sysButton_Export.Text = value; }
        }

        internal string sysButton_CancelText
        {
            set { sysButton_Cancel.Text = value; }
        }

        internal string sysGrpBox_FolderTreeText
        {
            set { sysGrpBox_FolderTree.Text = value; }
        }

        /// <summary>
        /// The order of these steps matters. The logger must exist before Init, whose catch block
        /// uses it. Narrowing the form to the options column (368 px) hides the space of the
        /// invisible folder panel until ShowFolderSelTreeView widens it.
        /// </summary>
        public ExportOptionView()
        {
            InitializeComponent();
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            m_ExpOptPresenterObj = new ExportOptionPresenter(this);
            this.Width = sysPanel_Body.Width;
            Init();
        }

        private void Init()
        {
            try
            {
                ExpAs = Common.ExportAs.PDF;
                m_ExpOptPresenterObj.InitializeControlTextFromResource();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "Init", objException);
            }
        }


        private void sysButton_Export_Click(object sender, EventArgs e)
        {
            try
            {
                // The text box is read here rather than through a change event, so DestPath holds
                // the destination only after Export is pressed. The presenter reads it during
                // ExportClicked.
                DestPath = sysTextBox_DestPath.Text;
                m_ExpOptPresenterObj.ExportClicked();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Export_Click", objException);
            }
        }

        private void sysButton_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.BrowseClicked();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Browse_Click", objException);
            }
        }

        private void sysRadioBtn_PST_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_PST_CheckedChanged", objException);
            }
        }

        private void sysRadioBtn_MSG_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // CheckedChanged fires on both the button losing and the button gaining the check,
                // so only the newly checked button updates the state.
                if (sysRadioBtn_MSG.Checked)
                {
                    ExpAs = Common.ExportAs.MSG;
                    // Re-enables the naming convention controls in case another code path disabled
                    // them.
                    comboBox_NamConv.Enabled = true;
                    sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_MSG_CheckedChanged", objException);
            }
        }

        private void sysRadioBtn_EML_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtn_EML.Checked)
                {
                    ExpAs = Common.ExportAs.EML;
                    comboBox_NamConv.Enabled = true;
                    sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtn_EML_CheckedChanged", objException);
            }
        }

        private void sysButton_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_ExpOptPresenterObj.CancelClicked();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysButton_Cancel_Click", objException);
            }
        }
        /// <summary>
        /// The result is true if any node at any depth is checked. Because CollectCheckedFolders
        /// returns the shared flag, later roots return true once an earlier one found a check.
        /// Example: root A is unchecked with checked child A1, and root B is unchecked; A returns
        /// true, B also returns true, and the result is true. On an exception, whatever was found
        /// so far is returned.
        /// </summary>
        internal bool CheckIfMailsSelectedForExport()
        {
            bool MailsAreThereInTreeViewToExport = false;
            try
            {
                m_FolderSelected = false;
                foreach (TreeNode tn in sysTreeView_FolderList.Nodes)
                {

                    if (CollectCheckedFolders(tn))
                    {
                        MailsAreThereInTreeViewToExport = true;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfMailsSelectedForExport", objException);
            }
            return MailsAreThereInTreeViewToExport;
        }

        /// <summary>
        /// Appends the given names without clearing, so a second call duplicates the entries.
        /// Selecting item 0 raises SelectedIndexChanged, which sets NameConv from the first entry.
        /// An empty list makes Items[0] throw, which is logged, and nothing is selected.
        /// </summary>
        internal void AddNamingConvToComboBox(List<string> p_NameConvLst)
        {
            try
            {
                for (int i = 0; i < p_NameConvLst.Count; i++)
                {
                    comboBox_NamConv.Items.Add(p_NameConvLst[i]);
                }
                comboBox_NamConv.SelectedItem = Convert.ToString(comboBox_NamConv.Items[0]);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddNamingConvToComboBox", objException);
            }
        }
        /// <summary>
        /// With a null tree nothing changes and the folder panel stays hidden. Otherwise the form
        /// grows to 368 + 307 = 675 px and the panel is shown.
        /// </summary>
        internal void ShowFolderSelTreeView(TreeNodeCollection p_FolderTree, ImageList p_ImgLst)
        {
            try
            {
                if (null != p_FolderTree)
                {
                    sysTreeView_FolderList.ImageList = p_ImgLst;

                    sysPanel_Body.Dock = DockStyle.Left;
                    this.Width = sysPanel_Body.Width + sysPnl_FolderTree.Width;
                    sysPnl_FolderTree.Visible = true;

                    foreach (TreeNode tn in p_FolderTree)
                    {
                        // Each node is cloned because a TreeNode can belong to only one tree.
                        // Cloning also leaves the caller's collection untouched. ExpandAll runs
                        // after every root, so the final tree ends fully expanded.
                        sysTreeView_FolderList.Nodes.Add((TreeNode)tn.Clone());
                        sysTreeView_FolderList.ExpandAll();
                    }

                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowFolderSelTreeView", objException);
            }
        }
        /// <summary>
        /// Walks the tree depth-first in pre-order: a parent is reported before its children, and
        /// children are visited even when their parent is unchecked. It returns the shared
        /// m_FolderSelected flag, not whether this subtree held a checked node.
        /// </summary>
        private bool CollectCheckedFolders(TreeNode p_TreeNode)
        {

            try
            {
                if (null != p_TreeNode)
                {

                    if (p_TreeNode.Checked)
                    {
                        m_FolderSelected = true;
                        
                        // The event receives the checked node itself, so subscribers can collect
                        // the selected folders as the walk goes.
                        if (null != evt_TreeViewAfterChk)
                            evt_TreeViewAfterChk(p_TreeNode);
                    }

                    if (p_TreeNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode childNode in p_TreeNode.Nodes)
                        {
                            CollectCheckedFolders(childNode);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfNodeChecked", objException);
            }
            return m_FolderSelected;
        }

        private void comboBox_NamConv_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Maps the exact display text to an enum value. A string not listed here leaves
                // NameConv unchanged, so these cases must match the names passed to
                // AddNamingConvToComboBox. A null SelectedItem throws, and the exception is
                // logged.
                switch (comboBox_NamConv.SelectedItem.ToString())
                {
                    case "Subject":
                        NameConv = Common.NamingConvention.Subject;
                        break;
                    case "Subject+Date(DD-MM-YYYY)":
                        NameConv =Common.NamingConvention.Subject_Date_DD_MM_YYYY;
                        break;
                    case "From+Subject+Date(YYYY-MM-DD)":
                        NameConv = Common.NamingConvention.From_Subject_Date_YYYY_MM_DD;
                        break;
                    case "Date(DD-MM-YYYY)+From+Subject":
                        NameConv = Common.NamingConvention.Date_DD_MM_YYYY_From_Subject;
                        break;
                    case "Date(YYYY-MM-DD)+From+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_From_Subject;
                        break;
                    case "Date(MM-DD-YYYY)+Subject+From":
                        NameConv = Common.NamingConvention.Date_MM_DD_YYYY_Subject_From;
                        break;
                    case "Date(YYYY-MM-DD)+Subject":
                        NameConv = Common.NamingConvention.Date_YYYY_MM_DD_Subject;
                        break;

                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "comboBox_NamConv_SelectedIndexChanged", objException);
            }
        }

        /// <summary>
        /// Mirrors the MSG and EML handlers and restores PDF as the format when this button becomes
        /// checked.
        /// </summary>
        private void sysRadioBtnPDF_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (sysRadioBtnPDF.Checked)
                {
                    ExpAs = Common.ExportAs.PDF;
                    comboBox_NamConv.Enabled = true;
                    sysGrpBox_NamConv.Enabled = true;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysRadioBtnPDF_CheckedChanged", objException);
            }
        }

        /// <summary>
        /// Setting a child's Checked inside CheckChildNodes raises AfterCheck again for that child,
        /// so the new state spreads through every descendant. Example: checking root R, with child
        /// C and grandchild G, checks C and then G. A parent's state never changes when a child is
        /// toggled.
        /// </summary>
        private void sysTreeView_FolderList_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                CheckChildNodes(e.Node, e.Node.Checked);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysTreeView_FolderList_AfterCheck", objException);
            }
        }

        /// <summary>
        /// Touches only direct children. Deeper levels are reached through the AfterCheck events
        /// that each assignment raises.
        /// </summary>
        private void CheckChildNodes(TreeNode p_TreeNodeObj, bool p_ChkValue)
        {
            try
            {
                if (null == p_TreeNodeObj)
                {
                    m_objLogFile.LogError(CLASS_NAME, "CheckChildNodes", "TreeNode is null");
                    return;
                }

               
                foreach (TreeNode child in p_TreeNodeObj.Nodes)
                {
                    // Setting a child that already has the same value raises no AfterCheck for it,
                    // which limits the cascade to nodes that actually change.
                    child.Checked = p_ChkValue;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckChildNodes", objException);
            }
        }

         void AfterChk(object e)
         {
             try
             {
                 if (null != this.evt_TreeViewAfterChk)
                 {
                 }
             }
             catch (Exception objException)
             {
                 m_objLogFile.LogError(CLASS_NAME, "AfterChk", objException);
             }
         }

        private void sysgroupBox_ExportAs_Enter(object sender, EventArgs e)
        {

        }
    }
}
