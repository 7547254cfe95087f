using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AssemblyAttributes;
using Xunit;

namespace ZenvoTor.Tests
{
	// As the MapInfo host runs it: PickCsvFile opens the dialog with the address of the hotspot
	// service stand-in, which serves hotspots.json (five hotspots in two provinces, three in forest).
	public class CsvExportTests
	{
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		private readonly List<string> boxes = new List<string>();

		/// <summary>
		/// Calls PickCsvFile; once the dialog shows, makes the choice, fills the output path as the
		/// browse dialog would and presses "Bản đồ". Each message box is noted as "caption|text" and
		/// closed; a dialog still open after that is closed.
		/// </summary>
		private string Pick(int port, string province, string district, string commune, bool forestOnly, string output)
		{
			bool pressed = false;
			var timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				Form[] forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
				Form box = forms.FirstOrDefault(f => !(f is CommuneExportDialog));
				Form dialog = forms.OfType<CommuneExportDialog>().FirstOrDefault();
				if (box != null)
				{
					// Mono's message box draws its text itself and keeps it in a private field.
					boxes.Add(box.Text + "|" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box));
					box.Close();
				}
				else if (dialog != null && pressed)
					dialog.Close();
				else if (dialog != null)
				{
					pressed = true;
					((ComboBox)dialog.Controls["cbProvince"]).SelectedValue = province;
					((ComboBox)dialog.Controls["cbDistrict"]).SelectedValue = district;
					((ComboBox)dialog.Controls["cbCommune"]).SelectedValue = commune;
					((CheckBox)dialog.Controls["chkSaveErrInFile"]).Checked = forestOnly;
					dialog.Controls["ckhFile"].Text = output;
					dialog.BeginInvoke((Action)((Button)dialog.Controls["btnMap"]).PerformClick);
				}
			};
			using (var server = new Stubs.FileServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hotspots.json")))
			{
				string fileName = server.Url;
				timer.Start();
				CsvFilePicker.PickCsvFile(ref fileName);
				timer.Dispose();
				return fileName;
			}
		}

		// The stand-in table gives each hidden string as its key: a record is "352923" + "352842".
		private static int Records(string csv) => File.ReadAllText(csv).Split(new[] { "352923" }, StringSplitOptions.None).Length - 1;

		[Theory]
		[InlineData(18101, "10", "080", "599", false, 2)] // one district of Lào Cai
		[InlineData(18102, "558", "592", "599", false, 5)] // "all" at every level
		[InlineData(18103, "558", "592", "599", true, 3)] // forest only
		public void Export_WritesOneRecordPerMatchingHotspotBesideTheChosenPath(int port, string province, string district, string commune, bool forestOnly, int expected)
		{
			string csv = Pick(port, province, district, commune, forestOnly, Path.Combine(dir, "out.xlsx"));

			Assert.Equal(Path.Combine(dir, "out") + "352928", csv);
			Assert.Equal(expected, Records(csv));
			Assert.Empty(boxes);
		}

		[Fact]
		public void Export_RefusesAnEmptyPathWithAMessage()
		{
			Assert.Equal("", Pick(18104, "558", "592", "599", false, ""));
			Assert.Equal(new[] { "353036|353984" }, boxes);
			Assert.Empty(Directory.GetFiles(dir));
		}

		[Fact]
		public void Export_RefusesAnExistingOutputFileWithAMessage()
		{
			string output = Path.Combine(dir, "out.xlsx");
			File.WriteAllText(output, "");

			Assert.Equal("", Pick(18105, "40", "592", "599", false, output));
			Assert.Equal(new[] { "353036|353902" + output + "354132" }, boxes);
			Assert.Equal(new[] { output }, Directory.GetFiles(dir));
		}

		[Fact]
		public void Export_ReportsACsvThatCannotBeWrittenWithAMessage()
		{
			string output = Path.Combine(dir, "missing", "out.xlsx");

			Assert.Equal("", Pick(18107, "558", "592", "599", false, output));
			Assert.StartsWith("353036|Could not find a part of the path", Assert.Single(boxes));
		}

		[Fact]
		public void Export_WithNoMatchingHotspotGivesAMessageAndNoFile()
		{
			Assert.Equal("", Pick(18106, "40", "412", "16684", false, Path.Combine(dir, "out.xlsx")));
			Assert.Equal(new[] { "353036|352937" }, boxes);
			Assert.Empty(Directory.GetFiles(dir));
		}
	}
}
