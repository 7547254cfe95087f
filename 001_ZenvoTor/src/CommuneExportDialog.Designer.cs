namespace ZenvoTor
{
    partial class CommuneExportDialog
    {
        private void InitializeComponent()
        {
            this.provinceComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.provinceLabel = new DevComponents.DotNetBar.LabelX();
            this.districtLabel = new DevComponents.DotNetBar.LabelX();
            this.districtComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.communeLabel = new DevComponents.DotNetBar.LabelX();
            this.communeComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.checkBoxForestOnly = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.hintLabel = new DevComponents.DotNetBar.LabelX();
            this.outputPathBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonExportExcel = new DevComponents.DotNetBar.ButtonX();
            this.buttonBrowse = new DevComponents.DotNetBar.ButtonX();
            this.buttonClose = new DevComponents.DotNetBar.ButtonX();
            this.buttonExportCsv = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();

            this.provinceComboBox.DisplayMember = "ProvinceName";
            this.provinceComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.provinceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.provinceComboBox.FormattingEnabled = true;
            this.provinceComboBox.ItemHeight = 15;
            this.provinceComboBox.Location = new System.Drawing.Point(92, 12);
            this.provinceComboBox.Name = "cbProvince";
            this.provinceComboBox.Size = new System.Drawing.Size(164, 21);
            this.provinceComboBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.provinceComboBox.TabIndex = 1;
            this.provinceComboBox.ValueMember = "ProvinceCode";
            this.provinceComboBox.SelectedIndexChanged += new System.EventHandler(this.OnProvinceChanged);

            this.provinceLabel.AutoSize = true;
            this.provinceLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.provinceLabel.Location = new System.Drawing.Point(3, 18);
            this.provinceLabel.Name = "lbProvince";
            this.provinceLabel.Size = new System.Drawing.Size(83, 15);
            this.provinceLabel.TabIndex = 0;
            this.provinceLabel.Text = "Tỉnh:";

            this.districtLabel.AutoSize = true;
            this.districtLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.districtLabel.Location = new System.Drawing.Point(3, 45);
            this.districtLabel.Name = "lbDistrict";
            this.districtLabel.Size = new System.Drawing.Size(67, 15);
            this.districtLabel.TabIndex = 2;
            this.districtLabel.Text = "Huyện:";

            this.districtComboBox.DisplayMember = "DistrictName";
            this.districtComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.districtComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.districtComboBox.FormattingEnabled = true;
            this.districtComboBox.ItemHeight = 15;
            this.districtComboBox.Location = new System.Drawing.Point(92, 39);
            this.districtComboBox.Name = "cbDistrict";
            this.districtComboBox.Size = new System.Drawing.Size(164, 21);
            this.districtComboBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.districtComboBox.TabIndex = 3;
            this.districtComboBox.ValueMember = "DistrictCode";
            this.districtComboBox.SelectedIndexChanged += new System.EventHandler(this.OnDistrictChanged);

            this.communeLabel.AutoSize = true;
            this.communeLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.communeLabel.Location = new System.Drawing.Point(3, 72);
            this.communeLabel.Name = "lbCommune";
            this.communeLabel.Size = new System.Drawing.Size(60, 15);
            this.communeLabel.TabIndex = 4;
            this.communeLabel.Text = "Xã/Phường:";

            this.communeComboBox.DisplayMember = "CommuneName";
            this.communeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.communeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.communeComboBox.FormattingEnabled = true;
            this.communeComboBox.ItemHeight = 15;
            this.communeComboBox.Location = new System.Drawing.Point(92, 66);
            this.communeComboBox.Name = "cbCommune";
            this.communeComboBox.Size = new System.Drawing.Size(164, 21);
            this.communeComboBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.communeComboBox.TabIndex = 5;
            this.communeComboBox.ValueMember = "CommuneCode";

            this.checkBoxForestOnly.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxForestOnly.Location = new System.Drawing.Point(3, 93);
            this.checkBoxForestOnly.Name = "chkSaveErrInFile";
            this.checkBoxForestOnly.Size = new System.Drawing.Size(149, 18);
            this.checkBoxForestOnly.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.checkBoxForestOnly.TabIndex = 6;
            this.checkBoxForestOnly.Text = "Lưu thông tin lỗi vào file:";

            this.hintLabel.AutoSize = true;
            this.hintLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.hintLabel.Location = new System.Drawing.Point(3, 117);
            this.hintLabel.Name = "lbChonfile";
            this.hintLabel.Size = new System.Drawing.Size(199, 15);
            this.hintLabel.TabIndex = 7;
            this.hintLabel.Text = "Chọn file để lưu thông tin lỗi:";

            this.outputPathBox.Border.Class = "TextBoxBorder";
            this.outputPathBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.outputPathBox.Enabled = false;
            this.outputPathBox.Location = new System.Drawing.Point(3, 134);
            this.outputPathBox.Name = "ckhFile";
            this.outputPathBox.PreventEnterBeep = true;
            this.outputPathBox.Size = new System.Drawing.Size(222, 20);
            this.outputPathBox.TabIndex = 8;

            this.buttonExportExcel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonExportExcel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonExportExcel.Image = global::AssemblyAttributes.ImageResources.Action_Export_ToExcel;
            this.buttonExportExcel.Location = new System.Drawing.Point(12, 160);
            this.buttonExportExcel.Name = "btnExport";
            this.buttonExportExcel.Size = new System.Drawing.Size(85, 23);
            this.buttonExportExcel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonExportExcel.TabIndex = 10;
            this.buttonExportExcel.Text = "Xuất excel";
            this.buttonExportExcel.Click += new System.EventHandler(this.ExportExcelButtonClick);

            this.buttonBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonBrowse.Image = global::AssemblyAttributes.ImageResources.OpenHyperlink_16x16;
            this.buttonBrowse.Location = new System.Drawing.Point(231, 131);
            this.buttonBrowse.Name = "btnFind";
            this.buttonBrowse.Size = new System.Drawing.Size(25, 23);
            this.buttonBrowse.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonBrowse.TabIndex = 9;
            this.buttonBrowse.Click += new System.EventHandler(this.BrowseOutputFile);

            this.buttonClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClose.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonClose.Image = global::AssemblyAttributes.ImageResources.Close_16x16;
            this.buttonClose.Location = new System.Drawing.Point(201, 160);
            this.buttonClose.Name = "btnClose";
            this.buttonClose.Size = new System.Drawing.Size(56, 23);
            this.buttonClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonClose.TabIndex = 12;
            this.buttonClose.Text = "Đóng";
            this.buttonClose.Click += new System.EventHandler(this.CloseButtonClick);

            this.buttonExportCsv.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonExportCsv.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonExportCsv.Image = global::AssemblyAttributes.ImageResources.mapinfo_16x16;
            this.buttonExportCsv.Location = new System.Drawing.Point(103, 160);
            this.buttonExportCsv.Name = "btnMap";
            this.buttonExportCsv.Size = new System.Drawing.Size(95, 23);
            this.buttonExportCsv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonExportCsv.TabIndex = 11;
            this.buttonExportCsv.Text = "Bản đồ";
            this.buttonExportCsv.Click += new System.EventHandler(this.ExportCsvButtonClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 186);
            this.ControlBox = false;
            this.Controls.Add(this.buttonExportExcel);
            this.Controls.Add(this.outputPathBox);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.checkBoxForestOnly);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonExportCsv);
            this.Controls.Add(this.communeLabel);
            this.Controls.Add(this.communeComboBox);
            this.Controls.Add(this.districtLabel);
            this.Controls.Add(this.districtComboBox);
            this.Controls.Add(this.provinceLabel);
            this.Controls.Add(this.provinceComboBox);
            this.DoubleBuffered = true;
            this.EnableGlass = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgPCCCR";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Soát lỗi cơ cấu 3 loại rừng";
            this.Load += new System.EventHandler(this.dlgPCCCR_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
