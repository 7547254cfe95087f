using DevComponents.DotNetBar;
using System;
using System.Windows.Forms;

namespace ZenvoTor
{
    public partial class CommuneExportForm : Office2007Form
    {
        /// <summary>
        /// Builds the dialog; layout stays suspended until every control is added.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboProvince = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.cboDistrict = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.cboCommune = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.chkIsInForest = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.txtFileName = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.btnExportXls = new DevComponents.DotNetBar.ButtonX();
            this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.btnExportTab = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // cboProvince
            this.cboProvince.DisplayMember = "PrName_EN";
            this.cboProvince.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProvince.FormattingEnabled = true;
            this.cboProvince.ItemHeight = 15;
            this.cboProvince.Location = new System.Drawing.Point(151, 9);
            this.cboProvince.Name = "cboProvince";
            this.cboProvince.Size = new System.Drawing.Size(193, 21);
            this.cboProvince.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cboProvince.TabIndex = 1;
            this.cboProvince.ValueMember = "PrCode";
            this.cboProvince.SelectedIndexChanged += new System.EventHandler(this.cboProvince_SelectedIndexChanged);
            // labelX1
            this.labelX1.AutoSize = true;
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(17, 9);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(128, 22);
            this.labelX1.TabIndex = 4;
            this.labelX1.Text = "Select province to export";
            // labelX2
            this.labelX2.AutoSize = true;
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(17, 37);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(128, 22);
            this.labelX2.TabIndex = 6;
            this.labelX2.Text = "Select district to export";
            // cboDistrict
            this.cboDistrict.DisplayMember = "DtName_EN";
            this.cboDistrict.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboDistrict.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDistrict.FormattingEnabled = true;
            this.cboDistrict.ItemHeight = 15;
            this.cboDistrict.Location = new System.Drawing.Point(151, 37);
            this.cboDistrict.Name = "cboDistrict";
            this.cboDistrict.Size = new System.Drawing.Size(193, 21);
            this.cboDistrict.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cboDistrict.TabIndex = 2;
            this.cboDistrict.ValueMember = "DtCode";
            this.cboDistrict.SelectedIndexChanged += new System.EventHandler(this.cboDistrict_SelectedIndexChanged);
            // labelX3
            this.labelX3.AutoSize = true;
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(17, 65);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(128, 22);
            this.labelX3.TabIndex = 9;
            this.labelX3.Text = "Select commune to export";
            // cboCommune
            this.cboCommune.DisplayMember = "CmName_EN";
            this.cboCommune.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cboCommune.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCommune.FormattingEnabled = true;
            this.cboCommune.ItemHeight = 15;
            this.cboCommune.Location = new System.Drawing.Point(151, 65);
            this.cboCommune.Name = "cboCommune";
            this.cboCommune.Size = new System.Drawing.Size(193, 21);
            this.cboCommune.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cboCommune.TabIndex = 3;
            this.cboCommune.ValueMember = "CmCode";
            // chkIsInForest
            this.chkIsInForest.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.chkIsInForest.Location = new System.Drawing.Point(151, 92);
            this.chkIsInForest.Name = "chkIsInForest";
            this.chkIsInForest.Size = new System.Drawing.Size(193, 21);
            this.chkIsInForest.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.chkIsInForest.TabIndex = 10;
            this.chkIsInForest.Text = "Export PCCCR which is in forest";
            // labelX4
            this.labelX4.AutoSize = true;
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Location = new System.Drawing.Point(17, 119);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(128, 22);
            this.labelX4.TabIndex = 14;
            this.labelX4.Text = "File name";
            // txtFileName
            this.txtFileName.Border.Class = "TextBoxBorder";
            this.txtFileName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFileName.FocusHighlightEnabled = true;
            this.txtFileName.Location = new System.Drawing.Point(151, 119);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.PreventEnterBeep = true;
            this.txtFileName.Size = new System.Drawing.Size(268, 21);
            this.txtFileName.TabIndex = 4;
            // btnExportXls
            this.btnExportXls.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExportXls.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnExportXls.Image = global::ZenvoTor.General.Properties.Resources.xls_icon;
            this.btnExportXls.Location = new System.Drawing.Point(151, 156);
            this.btnExportXls.Name = "btnExportXls";
            this.btnExportXls.Size = new System.Drawing.Size(126, 23);
            this.btnExportXls.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnExportXls.TabIndex = 5;
            this.btnExportXls.Text = "Export to XLS File";
            this.btnExportXls.Click += new System.EventHandler(this.btnExportXls_Click);
            // btnBrowse
            this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnBrowse.Image = global::ZenvoTor.General.Properties.Resources.xls_icon;
            this.btnBrowse.Location = new System.Drawing.Point(424, 119);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(60, 23);
            this.btnBrowse.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnBrowse.TabIndex = 15;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // btnClose
            this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnClose.Image = global::ZenvoTor.General.Properties.Resources.exit;
            this.btnClose.Location = new System.Drawing.Point(325, 156);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(63, 23);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // btnExportTab
            this.btnExportTab.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnExportTab.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnExportTab.Image = global::ZenvoTor.General.Properties.Resources.txt_file_icon;
            this.btnExportTab.Location = new System.Drawing.Point(283, 156);
            this.btnExportTab.Name = "btnExportTab";
            this.btnExportTab.Size = new System.Drawing.Size(36, 23);
            this.btnExportTab.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.btnExportTab.TabIndex = 7;
            this.btnExportTab.Text = "Export to TAB";
            this.btnExportTab.Click += new System.EventHandler(this.btnExportTab_Click);
            // dlgPCCCR
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 191);
            this.ControlBox = true;
            this.Controls.Add(this.btnExportXls);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.chkIsInForest);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnExportTab);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.cboCommune);
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.cboDistrict);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.cboProvince);
            this.DoubleBuffered = true;
            this.EnableGlass = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgPCCCR";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PCCCR";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            
        }
    }
}
