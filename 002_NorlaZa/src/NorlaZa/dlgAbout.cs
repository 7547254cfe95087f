/*
 * About dialog with contact labels, three link labels and Help, Report error and Close buttons.
 * Each link handler passes the label's own Text to Process.Start, so editing a link's Text in
 * InitializeComponent also changes where it opens. The help and report buttons open fixed
 * addresses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

namespace NorlaZa
{
    public class dlgAbout : DevComponents.DotNetBar.Office2007Form
    {
        private DevComponents.DotNetBar.ButtonX btnClose;
        private DevComponents.DotNetBar.ButtonX btnHelp;
        private DevComponents.DotNetBar.ButtonX btnReportError;
        private IContainer components;
        private LinkLabel linkAlmeLin;
        private LinkLabel linkFanpage;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.LabelX labelX5;
        private DevComponents.DotNetBar.Controls.TextBoxX txtAbout;
        private LinkLabel linkZenvoTor;

        public dlgAbout()
        {
            InitializeComponent();
        }

        private void linkFanpage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The target is whatever text is shown, so the displayed text must stay a valid
            // address.
            Process.Start(linkFanpage.Text);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void linkAlmeLin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(linkAlmeLin.Text);
        }

        private void btnReportError_Click(object sender, EventArgs e)
        {
            Process.Start("https://plugin-vendor.example/bao-loi/");
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Process.Start("https://plugin-vendor.example/bai-viet/");
        }

        private void linkZenvoTor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(linkZenvoTor.Text);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are released, and only on explicit disposal.
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Button images and the about text are loaded from the form's resources,
        /// the layout is suspended while controls are added, and ControlBox is false, so the dialog
        /// closes only through btnClose.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(dlgAbout));
            this.linkAlmeLin = new LinkLabel();
            this.linkFanpage = new LinkLabel();
            this.txtAbout = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.btnReportError = new DevComponents.DotNetBar.ButtonX();
            this.linkZenvoTor = new LinkLabel();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.btnHelp = new DevComponents.DotNetBar.ButtonX();
            this.btnClose = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // linkAlmeLin
            // 
            this.linkAlmeLin.ActiveLinkColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.linkAlmeLin.AutoSize = true;
            this.linkAlmeLin.Cursor = Cursors.Hand;
            this.linkAlmeLin.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.linkAlmeLin.LinkColor = Color.Green;
            this.linkAlmeLin.Location = new Point(319, 130);
            this.linkAlmeLin.Name = "linkAlmeLin";
            this.linkAlmeLin.Size = new Size(131, 13);
            this.linkAlmeLin.TabIndex = 47;
            this.linkAlmeLin.TabStop = true;
            this.linkAlmeLin.Text = "https://plugin-vendor.example";
            this.linkAlmeLin.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkAlmeLin_LinkClicked);
            // 
            // linkFanpage
            // 
            this.linkFanpage.ActiveLinkColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.linkFanpage.AutoSize = true;
            this.linkFanpage.Cursor = Cursors.Hand;
            this.linkFanpage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.linkFanpage.LinkColor = Color.Green;
            this.linkFanpage.Location = new Point(242, 110);
            this.linkFanpage.Name = "linkFanpage";
            this.linkFanpage.Size = new Size(208, 13);
            this.linkFanpage.TabIndex = 48;
            this.linkFanpage.TabStop = true;
            this.linkFanpage.Text = "https://www.facebook.com/plugin-vendor";
            this.linkFanpage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkFanpage_LinkClicked);
            // 
            // txtAbout
            // 
            this.txtAbout.BackColor = Color.White;
            // 
            // 
            // 
            this.txtAbout.Border.Class = "TextBoxBorder";
            this.txtAbout.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtAbout.DisabledBackColor = Color.White;
            this.txtAbout.FocusHighlightColor = Color.Green;
            this.txtAbout.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.txtAbout.ForeColor = Color.Black;
            this.txtAbout.Location = new Point(10, 12);
            this.txtAbout.Multiline = true;
            this.txtAbout.Name = "txtAbout";
            this.txtAbout.PreventEnterBeep = true;
            this.txtAbout.ReadOnly = true;
            this.txtAbout.Size = new Size(440, 64);
            this.txtAbout.TabIndex = 50;
            this.txtAbout.Text = resources.GetString("txtAbout.Text");
            this.txtAbout.WatermarkColor = Color.Green;
            // 
            // labelX5
            // 
            // 
            // 
            // 
            this.labelX5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX5.AutoSize = true;
            this.labelX5.Location = new Point(10, 128);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new Size(45, 15);
            this.labelX5.TabIndex = 75;
            this.labelX5.Text = "Website:";
            // 
            // labelX4
            // 
            // 
            // 
            // 
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.AutoSize = true;
            this.labelX4.Location = new Point(10, 108);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new Size(49, 15);
            this.labelX4.TabIndex = 74;
            this.labelX4.Text = "Fanpage:";
            // 
            // labelX3
            // 
            // 
            // 
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.AutoSize = true;
            this.labelX3.Location = new Point(10, 88);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new Size(33, 15);
            this.labelX3.TabIndex = 73;
            this.labelX3.Text = "Email:";
            // 
            // labelX1
            // 
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.ForeColor = Color.Green;
            this.labelX1.AutoSize = true;
            this.labelX1.Location = new Point(328, 88);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new Size(122, 15);
            this.labelX1.TabIndex = 76;
            this.labelX1.Text = "info@plugin-vendor.example";
            // 
            // btnReportError
            // 
            this.btnReportError.AccessibleRole = AccessibleRole.PushButton;
            this.btnReportError.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.btnReportError.Image = (Image)resources.GetObject("btnReportError.Image");
            this.btnReportError.Location = new Point(276, 159);
            this.btnReportError.Name = "btnReportError";
            this.btnReportError.Size = new Size(107, 23);
            this.btnReportError.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnReportError.TabIndex = 52;
            this.btnReportError.Text = "Thông báo lỗi";
            this.btnReportError.Click += new EventHandler(this.btnReportError_Click);
            // 
            // linkZenvoTor
            // 
            this.linkZenvoTor.ActiveLinkColor = Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.linkZenvoTor.AutoSize = true;
            this.linkZenvoTor.Cursor = Cursors.Hand;
            this.linkZenvoTor.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.linkZenvoTor.LinkColor = Color.Green;
            this.linkZenvoTor.Location = new Point(217, 130);
            this.linkZenvoTor.Name = "linkZenvoTor";
            this.linkZenvoTor.Size = new Size(97, 13);
            this.linkZenvoTor.TabIndex = 85;
            this.linkZenvoTor.TabStop = true;
            this.linkZenvoTor.Text = "https://partner.example";
            this.linkZenvoTor.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkZenvoTor_LinkClicked);
            // 
            // labelX2
            // 
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.ForeColor = Color.Green;
            this.labelX2.AutoSize = true;
            this.labelX2.Location = new Point(194, 88);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new Size(121, 15);
            this.labelX2.TabIndex = 86;
            this.labelX2.Text = "author@mail.example";
            // 
            // btnHelp
            // 
            this.btnHelp.AccessibleRole = AccessibleRole.PushButton;
            this.btnHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.btnHelp.Image = (Image)resources.GetObject("btnHelp.Image");
            this.btnHelp.Location = new Point(180, 159);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(90, 23);
            this.btnHelp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnHelp.TabIndex = 51;
            this.btnHelp.Text = "Hướng dẫn";
            this.btnHelp.Click += new EventHandler(this.btnHelp_Click);
            // 
            // btnClose
            // 
            this.btnClose.AccessibleRole = AccessibleRole.PushButton;
            this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.Orange;
            this.btnClose.Image = (Image)resources.GetObject("btnClose.Image");
            this.btnClose.Location = new Point(389, 159);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(61, 23);
            this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnClose.TabIndex = 53;
            this.btnClose.Text = "Đóng";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // dlgAbout
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(217)))), ((int)(((byte)(247)))));
            this.ClientSize = new Size(462, 186);
            this.ControlBox = false;
            this.Controls.Add(this.labelX2);
            this.Controls.Add(this.linkZenvoTor);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnReportError);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.labelX5);
            this.Controls.Add(this.labelX4);
            this.Controls.Add(this.labelX3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtAbout);
            this.Controls.Add(this.linkFanpage);
            this.Controls.Add(this.linkAlmeLin);

            this.DoubleBuffered = true;
            this.EnableGlass = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Giới thiệu";
            this.TopMost = true;

            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
