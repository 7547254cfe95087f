/*
 * Defines a DotNetBar dialog whose designer-declared controls cover province, district and commune
 * pickers, an in-forest checkbox, a file-name box with browse and two export buttons. The shown
 * code only builds the controls, optionally records an address string, and exposes a file path
 * read-only.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
//Cần AddReference file Newtonsoft.Json
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography.X509Certificates;
using OfficeOpenXml;

namespace ZenvoTor
{
    public partial class CommuneExportForm : Office2007Form
    {
        private ComboBoxEx cboProvince;
        private LabelX labelX1;
        private LabelX labelX2;
        private ComboBoxEx cboDistrict;
        private LabelX labelX3;
        private ComboBoxEx cboCommune;
        private ButtonX btnExportTab;
        private ButtonX btnClose;
        private CheckBoxX chkIsInForest;
        private LabelX labelX4;
        private ButtonX btnBrowse;
        private TextBoxX txtFileName;
        private ButtonX btnExportXls;
        /// <summary>
        /// Created with the form, so the list is never null.
        /// </summary>
        private List<Commune> lstCommunes = new List<Commune>();
        /// <summary>
        /// Exposed to callers only through the read-only FileCSV property.
        /// </summary>
        private string _fileCSV = "";
        private string sURL = "";
        private IContainer components = null;
        public CommuneExportForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The address is stored after InitializeComponent; the parameterless constructor leaves
        /// sURL empty.
        /// </summary>
        public CommuneExportForm(string sAddress)
        {
            InitializeComponent();
            this.sURL = sAddress;
        }
        public string FileCSV
        {
            get { return _fileCSV; }
        }
    }
}
