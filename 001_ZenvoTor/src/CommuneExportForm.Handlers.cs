/*
 * Handles the events of a form that filters the commune list by province and district through
 * chained combo boxes, picks an output file, and runs GeoHelper.GetPCCCRBySPK. Changing the
 * province refills the district box, and changing the district refills the commune box. Combo text
 * goes through Lib.TCVN3ToUnicode before it is compared with the stored names. The tab export
 * checks the file name first and closes the form once _fileCSV comes back non-empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace ZenvoTor
{
    public partial class CommuneExportForm : Office2007Form
    {
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cboProvince_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sP = Lib.TCVN3ToUnicode(cboProvince.Text);
            var lst = lstCommunes.Where(f => f.sProvince == sP).ToList();

            // Collects each district name of the province once, in first-appearance order.
            var lstDist = lst.Select(c => c.sDistrict)
                .ToList()
                .Distinct()
                .ToList();

            // Keeps one commune per district so the district box gets one entry each; e.g.
            // communes A(d1), B(d1), C(d2) give A and C.
            List<Commune> lstComm = lstDist.Select(itemD =>
            {
                var grp = lst.Where(i => i.sDistrict == itemD).OrderBy(item => item.sProvince).ToList();
                return grp.First();
            }).ToList();

            // Every entry shares one province, so this stable sort keeps the district order from
            // above.
            var result = lstComm.OrderBy(c => c.sProvince).ToList();

            Lib.AddComboBoxItem(cboDistrict, result);
            Lib.SetDefault(cboDistrict, Config.Const.sDefault);
        }

        private void cboDistrict_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sP = Lib.TCVN3ToUnicode(cboProvince.Text);
            string sD = Lib.TCVN3ToUnicode(cboDistrict.Text);
            // Matches both province and district, so a district name shared by two provinces does
            // not mix their communes.
            var lst = lstCommunes.Where(f => f.sProvince == sP && f.sDistrict == sD).ToList();
            var result = lst.OrderBy(c => c.sCommune).ToList();

            Lib.AddComboBoxItem(cboCommune, result);
            Lib.SetDefault(cboCommune, Config.Const.sDefault);

        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using SaveFileDialog sf = new SaveFileDialog();
            sf.Title = MsgLst.Message(353795);
            sf.CreatePrompt = true;
            sf.OverwritePrompt = true;
            sf.ShowHelp = true;
            sf.DefaultExt = MsgLst.Message(353852);
            sf.InitialDirectory = MsgLst.Message(353859);
            sf.FilterIndex = 1;
            sf.RestoreDirectory = true;
            sf.FileName = txtFileName.Text;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                // Even after the dialog's overwrite confirmation, an existing path is rejected and
                // the text box keeps its old value.
                if (Lib.IsFileExists(sf.FileName))
                {
                    MessageBox.Show(string.Format(MsgLst.Message(353902), sf.FileName, MsgLst.Message(353921)), MsgLst.Message(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    txtFileName.Text = sf.FileName;
                }
            }
        }

        private void btnExportTab_Click(object sender, EventArgs e)
        {
            // When Lib.IsFileName returns true for the text box value, an error is shown and
            // nothing is exported.
            if (Lib.IsFileName(txtFileName.Text, "") == true)
            {
                MessageBox.Show(MsgLst.Message(353984), MsgLst.Message(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (Lib.IsFileExists(txtFileName.Text) == true)
            {
                MessageBox.Show(string.Format(MsgLst.Message(353902), txtFileName.Text, MsgLst.Message(354132)), MsgLst.Message(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string sP = Lib.TCVN3ToUnicode(cboProvince.Text);
            string sD = Lib.TCVN3ToUnicode(cboDistrict.Text);
            string sC = Lib.TCVN3ToUnicode(cboCommune.Text);
            string sFile = txtFileName.Text;
            bool isForest = chkIsInForest.Checked;
            // Clearing it first means a call that returns an empty string leaves the form open.
            _fileCSV = "";
            _fileCSV = GeoHelper.GetPCCCRBySPK(this, sURL, sFile, sP, sD, sC, isForest);

            if (_fileCSV != "")
                this.Close();
        }

        private void btnExportXls_Click(object sender, EventArgs e)
        {
            string sP = Lib.TCVN3ToUnicode(cboProvince.Text);
            string sD = Lib.TCVN3ToUnicode(cboDistrict.Text);
            string sC = Lib.TCVN3ToUnicode(cboCommune.Text);
            string sFile = txtFileName.Text;
            bool isForest = chkIsInForest.Checked;
            // Unlike the tab export, the file name is not checked first, the return value is
            // dropped and the form stays open.
            GeoHelper.GetPCCCRBySPK(this, sURL, sFile, sP, sD, sC, isForest);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only if it was
            // created, and the base class is always called.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
