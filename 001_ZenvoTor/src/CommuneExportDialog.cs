/*
 * A dialog form holding province, district and commune combo boxes, a forest-only check box, an
 * output path box with a browse button, and CSV, Excel and close buttons. Both constructors build
 * the controls first; the second also keeps an address string, and FileCSV exposes the last export
 * path.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace ZenvoTor
{
    public partial class CommuneExportDialog : Office2007Form
    {
        private ComboBoxEx provinceComboBox;

        private LabelX provinceLabel;

        private LabelX districtLabel;

        private ComboBoxEx districtComboBox;

        private LabelX communeLabel;

        private ComboBoxEx communeComboBox;

        private ButtonX buttonExportCsv;

        private ButtonX buttonClose;

        private CheckBoxX checkBoxForestOnly;

        private LabelX hintLabel;

        private ButtonX buttonBrowse;

        private TextBoxX outputPathBox;

        private ButtonX buttonExportExcel;

        /// <summary>
        /// Starts as an empty list, so it is never null.
        /// </summary>
        private List<Commune> allCommunes = new List<Commune>();

        /// <summary>
        /// Starts empty, so FileCSV returns "" until something assigns a path.
        /// </summary>
        private string lastExportPath = "";

        private string apiUrl = "";

        private IContainer components = null;

        public CommuneExportDialog()
        {
            this.InitializeComponent();
        }

        public CommuneExportDialog(string sAddress)
        {
            this.InitializeComponent();
            // The parameterless constructor leaves apiUrl as "".
            this.apiUrl = sAddress;
        }

        public string FileCSV
        {
            get
            {
                return this.lastExportPath;
            }
        }
    }
}
