namespace ZenvoTor
{
    partial class CommuneExportDialog
    {
        private void InitializeComponent()
        {
            this.provinceComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.labelDepartment = new DevComponents.DotNetBar.LabelX();
            this.districtLabel = new DevComponents.DotNetBar.LabelX();
            this.districtComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.communeLabel = new DevComponents.DotNetBar.LabelX();
            this.communeComboBox = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.checkBoxIncludeHeader = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.hintLabel = new DevComponents.DotNetBar.LabelX();
            this.outputPathBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.buttonClear = new DevComponents.DotNetBar.ButtonX();
            this.buttonBrowse = new DevComponents.DotNetBar.ButtonX();
            this.buttonCancel = new DevComponents.DotNetBar.ButtonX();
            this.buttonOk = new DevComponents.DotNetBar.ButtonX();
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

            this.labelDepartment.AutoSize = true;
            this.labelDepartment.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelDepartment.Location = new System.Drawing.Point(3, 18);
            this.labelDepartment.Name = "lbProvince";
            this.labelDepartment.Size = new System.Drawing.Size(83, 15);
            this.labelDepartment.TabIndex = 0;
            this.labelDepartment.Text = "Tỉnh:";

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

            this.checkBoxIncludeHeader.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxIncludeHeader.Location = new System.Drawing.Point(3, 93);
            this.checkBoxIncludeHeader.Name = "chkSaveErrInFile";
            this.checkBoxIncludeHeader.Size = new System.Drawing.Size(149, 18);
            this.checkBoxIncludeHeader.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.checkBoxIncludeHeader.TabIndex = 6;
            this.checkBoxIncludeHeader.Text = "Lưu thông tin lỗi vào file:";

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

            this.buttonClear.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonClear.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonClear.Image = global::AssemblyAttributes.ImageResources.Action_Export_ToExcel;
            this.buttonClear.Location = new System.Drawing.Point(12, 160);
            this.buttonClear.Name = "btnExport";
            this.buttonClear.Size = new System.Drawing.Size(85, 23);
            this.buttonClear.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonClear.TabIndex = 10;
            this.buttonClear.Text = "Xuất excel";
            this.buttonClear.Click += new System.EventHandler(this.ExportExcelButtonClick);

            this.buttonBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonBrowse.Image = global::AssemblyAttributes.ImageResources.OpenHyperlink_16x16;
            this.buttonBrowse.Location = new System.Drawing.Point(231, 131);
            this.buttonBrowse.Name = "btnFind";
            this.buttonBrowse.Size = new System.Drawing.Size(25, 23);
            this.buttonBrowse.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonBrowse.TabIndex = 9;
            this.buttonBrowse.Click += new System.EventHandler(this.BrowseOutputFile);

            this.buttonCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonCancel.Image = global::AssemblyAttributes.ImageResources.Close_16x16;
            this.buttonCancel.Location = new System.Drawing.Point(201, 160);
            this.buttonCancel.Name = "btnClose";
            this.buttonCancel.Size = new System.Drawing.Size(56, 23);
            this.buttonCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "Đóng";
            this.buttonCancel.Click += new System.EventHandler(this.CloseButtonClick);

            this.buttonOk.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOk.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonOk.Image = global::AssemblyAttributes.ImageResources.mapinfo_16x16;
            this.buttonOk.Location = new System.Drawing.Point(103, 160);
            this.buttonOk.Name = "btnMap";
            this.buttonOk.Size = new System.Drawing.Size(95, 23);
            this.buttonOk.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonOk.TabIndex = 11;
            this.buttonOk.Text = "Bản đồ";
            this.buttonOk.Click += new System.EventHandler(this.ExportCsvButtonClick);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 186);
            this.ControlBox = false;
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.outputPathBox);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.hintLabel);
            this.Controls.Add(this.checkBoxIncludeHeader);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.communeLabel);
            this.Controls.Add(this.communeComboBox);
            this.Controls.Add(this.districtLabel);
            this.Controls.Add(this.districtComboBox);
            this.Controls.Add(this.labelDepartment);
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
