using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NorlaZa.Tests
{
	public class DialogTests : IDisposable
	{
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "norlaza-" + Guid.NewGuid().ToString("N"))).FullName;

		public DialogTests()
		{
			File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
			File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
		}

		public void Dispose() => Directory.Delete(dir, true);

		private static string Answer(Action<Form> answer, Func<string> call)
		{
			using (var boxes = new Boxes(answer))
				return boxes.Run(call);
		}

		[Fact]
		public void NorlaZaAbout_OpensTheDialog_AndCloseClosesIt()
		{
			string about = null;
			using (var boxes = new Boxes(form =>
			{
				about = form.Controls["txtAbout"].Text;
				((Button)form.Controls["btnClose"]).PerformClick();
			}))
			{
				boxes.Run(() => { Files.NorlaZaAbout(); return 0; });
				Assert.Equal(new[] { "Giới thiệu|" }, boxes.Shown);
			}
			Assert.Contains("LanlaNex", about);
		}

		[Fact]
		public void SaveFile_GivesTheChosenNameWithTheDefaultExtension_OrEmptyOnCancel()
		{
			Assert.Equal(Path.Combine(dir, "out.txt"), Answer(Boxes.Choose("out"), () => Files.SaveFile("Save", dir, "Text", "*.txt")));
			Assert.Equal("", Answer(Boxes.Cancel, () => Files.SaveFile("Save", dir, "Text", "*.txt")));
		}

		[Fact]
		public void OpenFile_GivesTheChosenFile_OrEmptyOnCancel()
		{
			Assert.Equal(Path.Combine(dir, "b.txt"), Answer(Boxes.Choose("b.txt"), () => Files.OpenFile("Open", dir, "Text", "*.txt")));
			Assert.Equal("", Answer(Boxes.Cancel, () => Files.OpenFile("Open", dir, "Text", "*.txt")));
		}

		[Fact]
		public void BrowseForFolder_GivesTheChosenFolder_OrEmptyOnCancel()
		{
			Assert.Equal(dir, Answer(Boxes.Ok, () => Files.BrowseForFolder("Folder", dir)));
			Assert.Equal("", Answer(Boxes.Cancel, () => Files.BrowseForFolder("Folder", dir)));
		}

		[Fact]
		public void OpenFilesDlg_KeepsTheSelection_ForOneBasedAndArrayGetters()
		{
			string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
			Assert.Equal("2", Answer(Boxes.Choose("\"a.txt\" \"b.txt\""), () => Files.OpenFilesDlg("Open", dir, "Text", "*.txt").ToString()));
			Assert.Equal("0", Answer(Boxes.Cancel, () => Files.OpenFilesDlg("Open", dir, "Text", "*.txt").ToString()));

			// Cancel kept the selection.
			Assert.Equal(new[] { "", a, b, "" }, new[] { 0, 1, 2, 3 }.Select(Files.GetOpenFilesDlgFileName));
			string[] longer = new string[3];
			Assert.Equal(3, Files.GetOpenFilesDlgFileNames(longer));
			Assert.Equal(new[] { a, b, null }, longer);
			Assert.Throws<IndexOutOfRangeException>(() => Files.GetOpenFilesDlgFileNames(new string[1]));
		}
	}
}
