/*
 * Builds fire-point exports for the dialog. The selection handlers fill three cascading combo
 * boxes from communes.csv, and the export buttons pass the selected codes to ExportCsv or
 * ExportExcel. Each export downloads JSON from the API address, deserializes it to Root, and walks
 * every FirePoint of every Datum. It keeps the points whose province, district and commune codes
 * match the selection, or whose selection at that level is a wildcard code, and with forestOnly
 * set only points in forest. The CSV path writes a text file beside the output path and closes the
 * dialog on success, while the Excel path builds an EPPlus sheet and asks where to save it.
 * allCommunes is the shared state: the load handler fills it and both selection handlers read it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using OfficeOpenXml.Drawing;
using System.Drawing;
using System.Text;
using AssemblyAttributes;

namespace ZenvoTor
{
    public partial class CommuneExportDialog : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Returns the path of the written CSV, or an empty string when the download fails, the
        /// status check fails, no point matches or any step throws. Every failure except a status
        /// mismatch shows a message box first, and ExportCsvButtonClick treats the empty return as
        /// failure.
        /// </summary>
        private string ExportCsv(string baseUrl, string outputPath,
            string provinceCode, string districtCode, string communeCode, bool forestOnly)
        {
            string seResult = "";
            string csvPath = "";

            // ExportExcel appends the same table entry to baseUrl, so both exports read the same
            // feed.
            string url = baseUrl + StringTable.GetString(352691);
            int count = 0;
            try
            {
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    // A network or HTTP failure leaves seResult empty and is shown to the user.
                    seResult = client.DownloadString(url);

                }
            }
            catch (Exception ec)
            {
                seResult = "";
                DevComponents.DotNetBar.MessageBoxEx.Show(ec.Message, StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (seResult != "")
            {
                try
                {
                    // Only a response whose status, upper-cased, equals the expected table value
                    // is exported, so the comparison ignores the case of the server's status text.
                    Root root = JsonConvert.DeserializeObject<Root>(seResult);

                    // A null status or a null data list throws here or in the loop below, and the
                    // outer catch turns that into an empty result with a message.
                    if (root.status.ToUpper() == StringTable.GetString(352710))
                    {

                        //kiểm tra dữ liệu
                        List<Datum> sessions = root.data;

                        string content = "";
                        string contentAdd = "";
                        //Kiểm tra dữ liệu truyền vào
                        count = 0;
                        // content starts with a fixed header string from the table, and each kept
                        // point appends a separator string and then its formatted record, so count
                        // records follow the header.
                        content = StringTable.GetString(352715);
                        foreach (Datum session in sessions)
                        {
                            foreach (FirePoint element in session.fire_points)
                            {
                                // Each level passes when its selected code is the wildcard built
                                // by the load handler or equals the point's code. For example, a
                                // real province with district and commune wildcards keeps every
                                // point in that province. The three tests are independent of each
                                // other.
                                if (provinceCode == StringTable.GetString(558) || element.proid_2004 == provinceCode)
                                    if (districtCode == StringTable.GetString(592) || element.disid_2004 == districtCode)
                                        if (communeCode == StringTable.GetString(599) || element.comid_2004 == communeCode)
                                        {

                                            // The three names each get one substring replacement
                                            // and then FontConverter.UniToTcvn before formatting.
                                            // time_added is shifted seven hours forward, and
                                            // is_in_forest is passed as a plain bool.
                                            contentAdd = string.Format(StringTable.GetString(352842),
                                                FontConverter.UniToTcvn(element.province.Replace(StringTable.GetString(352913), StringTable.GetString(352916))),
                                                FontConverter.UniToTcvn(element.district.Replace(StringTable.GetString(352913), StringTable.GetString(352916))),
                                                FontConverter.UniToTcvn(element.commune.Replace(StringTable.GetString(352913), StringTable.GetString(352916))),
                                                element.lon.ToString(), element.lat.ToString(), element.vn2000_lng.ToString(), element.vn2000_lat.ToString(),
                                                element.time_added.AddHours(7), element.is_in_forest
                                                );
                                            // The record is formatted before the forest test, so
                                            // with forestOnly a point outside forest is formatted
                                            // and then dropped. count counts only the records
                                            // appended to content.
                                            if (forestOnly)
                                            {
                                                if (element.is_in_forest)
                                                {
                                                    content = content + StringTable.GetString(352923) + contentAdd;
                                                    count = count + 1;
                                                }
                                            }
                                            else
                                            {
                                                content = content + StringTable.GetString(352923) + contentAdd;
                                                count = count + 1;
                                            }
                                        }

                            }
                        }

                        // count decides whether a file is written at all, so an empty response and
                        // a filter that matches nothing end the same way.
                        if (count > 0)
                        {
                            // The CSV goes next to the chosen output path with its extension
                            // replaced, so "C:\out\report.xlsx" becomes "C:\out\report" plus the
                            // CSV extension. Path.GetDirectoryName throws on an empty or root
                            // path, and the catch below turns that into an empty result with a message.
                            csvPath = Path.Combine(Path.GetDirectoryName(outputPath), Path.GetFileNameWithoutExtension(outputPath));
                            // The table extension replaces the original one, so report.xlsx and
                            // report.txt in the same folder map to the same CSV path.
                            csvPath = csvPath + StringTable.GetString(352928);
                            // WriteAllText creates the file or overwrites it, encoding it with
                            // Encoding.Default.
                            File.WriteAllText(csvPath, content, System.Text.Encoding.Default);
                        }
                        else
                        {
                            // When no point matches, an information message is shown and the empty
                            // return keeps the dialog open.
                            DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(352937), StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            csvPath = "";
                        }

                    }
                    else
                    {
                        // A status mismatch fails silently: no message is shown on this branch.
                        csvPath = "";
                    }
                }
                catch (Exception ec)
                {
                    csvPath = "";
                    DevComponents.DotNetBar.MessageBoxEx.Show(ec.Message, StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return csvPath;
        }

        /// <summary>
        /// Builds one worksheet with a header row and one row per kept point, sorts it and adds
        /// borders, then asks through its own SaveFileDialog where to save it, suggesting
        /// outputPathBox.Text. Download and parse failures are reported just as in ExportCsv.
        /// </summary>
        private string ExportExcel(string baseUrl, string outputPath,
            string provinceCode, string districtCode, string communeCode, bool forestOnly)
        {
            string seResult = "";
            string result = "";

            string url = baseUrl + StringTable.GetString(352691);
            int count = 0;
            try
            {
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    seResult = client.DownloadString(url);

                }
            }
            catch (Exception ec)
            {
                seResult = "";
                DevComponents.DotNetBar.MessageBoxEx.Show(ec.Message, StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (seResult != "")
            {
                try
                {
                    Root root = JsonConvert.DeserializeObject<Root>(seResult);
                    if (root.status.ToUpper() == StringTable.GetString(352710))
                    {

                        //kiểm tra dữ liệu
                        List<Datum> sessions = root.data;

                        //Kiểm tra dữ liệu truyền vào
                        count = 0;

                        // The package lives only inside this using block, so the save dialog and
                        // SaveAs run inside it, before the package is disposed.
                        using (ExcelPackage excelPackage = new ExcelPackage())
                        {
                            //dat ten sheet
                            ExcelWorksheet ws = excelPackage.Workbook.Worksheets.Add(StringTable.GetString(353081));

                            //dạt tiêu đề cột
                            ws.Cells[1, 1].Value = StringTable.GetString(353100);
                            // Row 1 holds the ten headers in columns A to J, and data rows start
                            // at row 2.
                            ws.Cells[1, 2].Value = StringTable.GetString(353107);
                            ws.Cells[1, 3].Value = StringTable.GetString(353136);
                            ws.Cells[1, 4].Value = StringTable.GetString(353157);
                            ws.Cells[1, 5].Value = StringTable.GetString(353176);
                            ws.Cells[1, 6].Value = StringTable.GetString(353197);
                            ws.Cells[1, 7].Value = StringTable.GetString(353214);
                            ws.Cells[1, 8].Value = StringTable.GetString(353249);
                            ws.Cells[1, 9].Value = StringTable.GetString(353280);
                            ws.Cells[1, 10].Value = StringTable.GetString(353299);

                            using (var range = ws.Cells[1, 1, 1, 10])//from A1 to J1
                            {
                                range.Style.Font.Bold = true;
                                range.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
                            }

                            // hiển thị dữ liệu cột 
                            foreach (Datum session in sessions)
                            {
                                foreach (FirePoint element in session.fire_points)
                                {
                                    if (provinceCode == StringTable.GetString(558) || element.proid_2004 == provinceCode)
                                        if (districtCode == StringTable.GetString(592) || element.disid_2004 == districtCode)
                                            if (communeCode == StringTable.GetString(599) || element.comid_2004 == communeCode)
                                            {
                                                if (forestOnly)
                                                {
                                                    if (element.is_in_forest)
                                                    {
                                                        // count is incremented before writing, so the n-th
                                                        // kept point lands on row n + 1 with n in column A.
                                                        // For example, the first point goes to row 2,
                                                        // numbered 1.
                                                        count = count + 1;
                                                        ws.Cells[count + 1, 1].Value = count;
                                                        ws.Cells[count + 1, 2].Value = element.province;
                                                        ws.Cells[count + 1, 3].Value = element.district;
                                                        ws.Cells[count + 1, 4].Value = element.commune;
                                                        ws.Cells[count + 1, 5].Value = element.lon;
                                                        ws.Cells[count + 1, 6].Value = element.lat;
                                                        ws.Cells[count + 1, 7].Value = element.vn2000_lng;
                                                        ws.Cells[count + 1, 8].Value = element.vn2000_lat;
                                                        // The timestamp is shifted seven hours forward, and
                                                        // the next line gives the cell a table format so the
                                                        // value displays with that format.
                                                        ws.Cells[count + 1, 9].Value = element.time_added.AddHours(7);
                                                        ws.Cells[count + 1, 9].Style.Numberformat.Format = StringTable.GetString(353314);

                                                        if (element.is_in_forest)
                                                            ws.Cells[count + 1, 10].Value = StringTable.GetString(353353);
                                                        else
                                                            ws.Cells[count + 1, 10].Value = StringTable.GetString(353382);
                                                    }
                                                }
                                                else
                                                {
                                                    count = count + 1;
                                                    ws.Cells[count + 1, 1].Value = count;
                                                    ws.Cells[count + 1, 2].Value = element.province;
                                                    ws.Cells[count + 1, 3].Value = element.district;
                                                    ws.Cells[count + 1, 4].Value = element.commune;
                                                    ws.Cells[count + 1, 5].Value = element.lon;
                                                    ws.Cells[count + 1, 6].Value = element.lat;
                                                    ws.Cells[count + 1, 7].Value = element.vn2000_lng;
                                                    ws.Cells[count + 1, 8].Value = element.vn2000_lat;
                                                    ws.Cells[count + 1, 9].Value = element.time_added.AddHours(7);
                                                    ws.Cells[count + 1, 9].Style.Numberformat.Format = StringTable.GetString(353314);

                                                    // Column J holds one of two table labels, chosen by
                                                    // is_in_forest.
                                                    if (element.is_in_forest)
                                                        ws.Cells[count + 1, 10].Value = StringTable.GetString(353353);
                                                    else
                                                        ws.Cells[count + 1, 10].Value = StringTable.GetString(353382);
                                                }
                                            }
                                }
                            }
                            //dat do rong cot
                            ws.Cells.AutoFitColumns(0); //Autofit columns 
                            // With no rows the package is discarded unsaved and only an
                            // information message is shown.
                            if (count > 0)
                            {
                                result = "";
                                // Sort indexes are relative to the range B2 to J(count + 1), so 0,
                                // 1 and 2 sort by province, then district, then commune. Column A
                                // is outside the range, so after the data rows move the running
                                // numbers still read 1 to count from top to bottom.
                                ws.Cells[2, 2, count + 1, 10].Sort(new int[] { 0, 1, 2 });


                                // dat vien cho cot 
                                string borderAddress = StringTable.GetString(353423) + (count + 1).ToString();
                                ExcelRange Rng = ws.Cells[borderAddress];
                                Rng.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                                Rng.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                                Rng.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                                Rng.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;

                                using SaveFileDialog saveDialog = new SaveFileDialog();
                                // Unlike the browse dialog, this one asks before overwriting an
                                // existing file.
                                saveDialog.Title = StringTable.GetString(353432);
                                saveDialog.CheckFileExists = false;
                                saveDialog.OverwritePrompt = true;
                                saveDialog.ValidateNames = true;
                                saveDialog.CheckPathExists = true;
                                saveDialog.CreatePrompt = false;
                                saveDialog.DefaultExt = StringTable.GetString(353487);
                                saveDialog.Filter = StringTable.GetString(353496);
                                saveDialog.FilterIndex = 1;
                                saveDialog.RestoreDirectory = true;
                                saveDialog.FileName = outputPathBox.Text;
                                if (saveDialog.ShowDialog() == DialogResult.OK)
                                {
                                    try
                                    {
                                        // SaveAs writes the whole package. A failure here, such as
                                        // a locked file, is reported by the inner catch and never
                                        // reaches the outer one.
                                        excelPackage.SaveAs(new FileInfo(saveDialog.FileName));
                                        DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(353551) + saveDialog.FileName, StringTable.GetString(353036),
                                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    }
                                    catch (Exception ec)
                                    {
                                        DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(353644) + ec.Message + StringTable.GetString(353661), StringTable.GetString(353036),
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                }
                            }
                            else
                            {
                                DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(352937), StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                result = "";
                            }
                        }
                    }
                    else
                    {
                        result = "";
                    }
                }
                catch (Exception ec)
                {
                    result = "";
                    DevComponents.DotNetBar.MessageBoxEx.Show(ec.Message, StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return result;
        }

        /// <summary>
        /// Fills allCommunes from communes.csv beside the assembly (one commune a line, the values in
        /// the order of Commune's constructor), adds to each level an entry holding the "all" value
        /// that the filters use, and binds the province list.
        /// </summary>
        private void dlgPCCCR_Load(object sender, System.EventArgs e)
        {
            // allName is the display name given to every wildcard row built below.
            string allName = "Tất cả";
            // communes.csv must sit in the assembly's directory. A missing file makes ReadAllLines
            // throw, and this handler does not catch it.
            string file = Path.Combine(Path.GetDirectoryName(typeof(CommuneExportDialog).Assembly.Location), "communes.csv");
            foreach (string line in File.ReadAllLines(file))
            {
                // Each line is split on every comma with no quoting, so a line needs at least six
                // fields, and a name that contains a comma shifts the fields after it.
                string[] v = line.Split(',');
                allCommunes.Add(new Commune(v[0], v[1], v[2], v[3], v[4], v[5]));
            }

            List<Commune> allRows = new List<Commune>();
            // Three kinds of wildcard row are built: one whose three codes are all wildcards, one
            // per province with district and commune wildcards, and one per district with a
            // commune wildcard.
            allRows.Add(new Commune(StringTable.GetString(558), allName, StringTable.GetString(592), allName, StringTable.GetString(599), allName));
            // GroupBy keeps the first commune of each province, or of each district below, as the
            // source of that group's code and name.
            foreach (Commune p in allCommunes.GroupBy(s => s.ProvinceCode).Select(group => group.First()))
                allRows.Add(new Commune(p.ProvinceCode, p.ProvinceName, StringTable.GetString(592), allName, StringTable.GetString(599), allName));
            foreach (Commune d in allCommunes.GroupBy(s => s.DistrictCode).Select(group => group.First()))
                allRows.Add(new Commune(d.ProvinceCode, d.ProvinceName, d.DistrictCode, d.DistrictName, StringTable.GetString(599), allName));
            // Putting these rows at the front makes the GroupBy First calls here and in
            // OnProvinceChanged pick a wildcard row as each group's representative. For example,
            // the first row with a given province code is now that province's wildcard row.
            allCommunes.InsertRange(0, allRows);

            // The province list has one entry per province code, starting with the all-wildcard
            // row, and setting the wildcard code preselects that entry.
            provinceComboBox.DataSource = allCommunes.GroupBy(s => s.ProvinceCode).Select(group => group.First()).ToList();
            provinceComboBox.SelectedValue = StringTable.GetString(558);
        }

        /// <summary>
        /// Closes the dialog without touching lastExportPath.
        /// </summary>
        private void CloseButtonClick(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void OnProvinceChanged(object sender, System.EventArgs e)
        {
            // SelectedValue.ToString throws when nothing is selected, so this handler relies on
            // the province box always having a selection.
            string provinceCode = provinceComboBox.SelectedValue.ToString();
            // Only the rows of the chosen province.
            List<Commune> provinceCommunes = allCommunes
                .Where(commune => commune.ProvinceCode == provinceCode).ToList();


            // allCommunes holds one row per commune; grouping by district keeps the first row of
            // each district as its representative.
            List<Commune> districts = provinceCommunes
            .GroupBy(s => s.DistrictCode)
            .Select(group => group.First()).ToList();

            // With the wildcard province selected, only the all-wildcard row matches, so the
            // district list holds just that entry. With a real province it holds that province's
            // wildcard row plus one row per district, sorted by name, so where the all entry
            // appears depends on how allName sorts.
            districtComboBox.DataSource = districts.OrderBy(o => o.DistrictName).ToList();
            // Preselecting the district wildcard makes every district of the province the default.
            districtComboBox.SelectedValue = StringTable.GetString(592);
        }

        /// <summary>
        /// xã
        /// </summary>
        private void OnDistrictChanged(object sender, System.EventArgs e)
        {
            string provinceCode = provinceComboBox.SelectedValue.ToString();
            string districtCode = districtComboBox.SelectedValue.ToString();

            // A commune shows only if both its keys match the current selections.
            List<Commune> districtCommunes = allCommunes
                .Where(commune => commune.ProvinceCode == provinceCode &&
            commune.DistrictCode == districtCode).ToList();

            // For a district wildcard this list holds only the province's row, whose commune code
            // is the wildcard. For a real district it holds that district's wildcard row plus its
            // communes.
            communeComboBox.DataSource = districtCommunes.OrderBy(o => o.CommuneName).ToList();
            // Preselecting the commune wildcard makes every commune of the district the default.
            communeComboBox.SelectedValue = StringTable.GetString(599);
        }

        private void BrowseOutputFile(object sender, System.EventArgs e)
        {
            using SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Title = StringTable.GetString(353795);
            saveDialog.CheckFileExists = false;
            // Overwriting is never offered: an existing file is refused below, and the path box
            // keeps its old text.
            saveDialog.OverwritePrompt = false;
            saveDialog.ValidateNames = true;
            saveDialog.CheckPathExists = true;
            saveDialog.DefaultExt = StringTable.GetString(353852);
            saveDialog.Filter = StringTable.GetString(353859);
            saveDialog.FilterIndex = 1;
            saveDialog.RestoreDirectory = true;
            saveDialog.FileName = outputPathBox.Text;
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                if (File.Exists(saveDialog.FileName) == true)
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(353902) + saveDialog.FileName + StringTable.GetString(353921), StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                    outputPathBox.Text = saveDialog.FileName;
            }
        }

        private void ExportCsvButtonClick(object sender, System.EventArgs e)
        {
            // An empty path is refused before any download starts.
            if (outputPathBox.Text == "")
            {
                DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(353984), StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else
            {
                // An existing file is refused, as Browse refuses it.
                if (File.Exists(outputPathBox.Text) == true)
                {
                    DevComponents.DotNetBar.MessageBoxEx.Show(StringTable.GetString(353902) + outputPathBox.Text + StringTable.GetString(354132), StringTable.GetString(353036), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The three codes reach ExportCsv as filters, and a wildcard code matches every point
            // at its level.
            string provinceCode = provinceComboBox.SelectedValue.ToString();
            string districtCode = districtComboBox.SelectedValue.ToString();
            string communeCode = communeComboBox.SelectedValue.ToString();

            // The existence check above is on this path itself, while ExportCsv writes to a path
            // derived from it with the extension replaced.
            string outputPath = outputPathBox.Text;

            bool forestOnly = checkBoxForestOnly.Checked;

            // lastExportPath is cleared first so a failed export leaves it empty. The dialog
            // closes only when a CSV was written, and otherwise stays open for another attempt.
            lastExportPath = "";
            lastExportPath = ExportCsv(apiUrl, outputPath,
                provinceCode, districtCode, communeCode, forestOnly);
            if (lastExportPath != "")
                this.Close();
        }

        private void ExportExcelButtonClick(object sender, System.EventArgs e)
        {
            // Unlike the CSV button, this one makes no path checks: the save location comes from
            // ExportExcel's own dialog, and this dialog stays open afterwards.
            string provinceCode = provinceComboBox.SelectedValue.ToString();
            string districtCode = districtComboBox.SelectedValue.ToString();
            string communeCode = communeComboBox.SelectedValue.ToString();

            string outputPath = outputPathBox.Text;

            bool forestOnly = checkBoxForestOnly.Checked;

            ExportExcel(apiUrl, outputPath,
                provinceCode, districtCode, communeCode, forestOnly);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call (disposing true) and only
            // when it is set, and base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
