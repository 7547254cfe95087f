using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace NorlaZa.Tests
{
	// Every test serves on the port that App.config's sUrl names; xunit runs one class's tests one at a time.
	public class DownloaderTests : IDisposable
	{
		private const int Port = 18400;
		private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "s2l2-" + Guid.NewGuid().ToString("N"))).FullName;
		private dlgS2L2Downloader dialog;

		public void Dispose() => Directory.Delete(dir, true);

		private static Stubs.StacServer Catalogue() =>
			new Stubs.StacServer(Port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.json"));

		private T Find<T>(string name) where T : Control => (T)dialog.Controls.Find(name, true).Single();

		private object Call(string method, params object[] arguments) =>
			typeof(dlgS2L2Downloader).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, arguments);

		private static string Local(string utc, string format) => DateTime.Parse(utc).ToLocalTime().ToString(format);

		// The catalogue's 1° items have 100 px images of four quadrants: the box holds 50 px of them, 12.5 px
		// from the west edge and 37.5 px from the north edge.
		private static dlgS2L2Downloader Create() => new dlgS2L2Downloader(108.125, 11.625, 108.625, 12.125, "T" + Guid.NewGuid().ToString("N").Substring(0, 8));

		/// <summary>
		/// Mono's WinForms runs every await's continuation on the thread that made the first control, so one
		/// thread with a message loop, made before any control, creates and shows every dialog of the tests.
		/// </summary>
		private static readonly Control ui = UiThread();

		private static Control UiThread()
		{
			Control control = null;
			Exception error = null;
			var ready = new ManualResetEventSlim();
			var thread = new Thread(() =>
			{
				try
				{
					control = new Control();
					control.CreateControl();
				}
				catch (Exception ex) { error = ex; ready.Set(); return; }
				ready.Set();
				Application.Run();
			}) { IsBackground = true };
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			if (!ready.Wait(30000))
				throw new TimeoutException("The UI thread made no control.");
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
			return control;
		}

		/// <summary>Creates and shows the dialog as the host would, and runs the steps once it is shown; the steps close it.</summary>
		private void Show(Func<Task> steps)
		{
			Exception error = null;
			var closed = new ManualResetEventSlim();
			ui.BeginInvoke((Action)(() =>
			{
				dialog = Create();
				dialog.Shown += async (s, e) =>
				{
					try { await steps(); }
					catch (Exception ex) { error = ex; dialog.Close(); }
				};
				dialog.ShowDialog();
				closed.Set();
			}));
			Assert.True(closed.Wait(30000), "The dialog stayed open.");
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		private static async Task Until(Func<bool> done)
		{
			for (int i = 0; i < 100 && !done(); i++)
				await Task.Delay(100);
			Assert.True(done());
		}

		/// <summary>Answers the next message box that the dialog opens, as a person would, and hands on its caption.</summary>
		private void Answer(DialogResult result, Action<string> caption)
		{
			var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
			timer.Tick += (s, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog && f.Visible);
				if (box == null)
					return;
				timer.Dispose();
				caption(box.Text);
				box.DialogResult = result;
			};
		}

		/// <summary>Sets March 2025 and a cloud limit of 30 %, presses "Tìm" and waits for the list.</summary>
		private async Task Search()
		{
			Find<DateTimePicker>("dtpFromDate").Value = new DateTime(2025, 3, 1);
			Find<DateTimePicker>("dtpToDate").Value = new DateTime(2025, 3, 31);
			Find<NumericUpDown>("numCloud").Value = 30;
			var search = Find<Button>("btnSearch");
			search.PerformClick();
			await Until(() => search.Enabled);
		}

		[Fact]
		public void Search_Select_Download_ListsTheMatchingItemsNewestFirst_ShowsTheThumbnailCroppedToTheBox_WritesTwoCroppedFilesUnderUniqueNames()
		{
			string asked = null;
			string[] listed = null;
			Bitmap thumbnail = null;
			using (Catalogue())
				Show(async () =>
				{
					await Search();
					var tiles = Find<ListBox>("lbTiles");
					listed = tiles.Items.Cast<string>().ToArray();
					tiles.SetSelected(1, true);
					tiles.SetSelected(2, true);
					await Until(() => Find<PictureBox>("pbThumbnail").Image != null);
					thumbnail = new Bitmap(Find<PictureBox>("pbThumbnail").Image);
					Find<CheckBox>("cbNotAsk").Checked = false;
					Answer(DialogResult.Yes, caption => asked = caption);
					// The download ends by closing the dialog ("close after done" is checked).
					Find<Button>("btnDownload").PerformClick();
				});

			string[] expected =
			{
				Local("2025-03-15T03:25:19Z", "dd/MM/yyyy HH:mm:ss") + " - 49PBP - Mây: " + 2.41.ToString("F2") + "%",
				Local("2025-03-10T03:25:21Z", "dd/MM/yyyy HH:mm:ss") + " - 49PBP - Mây: " + 5.2.ToString("F2") + "%",
				Local("2025-03-10T03:25:21Z", "dd/MM/yyyy HH:mm:ss") + " - 49PBQ - Mây: " + 12.75.ToString("F2") + "%",
			};
			Assert.Equal(expected, listed);
			// The first selected item's image: its quadrants meet at (38, 13) in the thumbnail.
			Assert.Equal(new Size(50, 50), thumbnail.Size);
			Assert.Equal(Color.FromArgb(200, 40, 40), thumbnail.GetPixel(36, 11));
			Assert.Equal(Color.FromArgb(220, 200, 40), thumbnail.GetPixel(40, 15));
			Assert.Equal("LanlaNex - Xác nhận tải xuống", asked);
			string name = Path.Combine(Find<TextBox>("txtFolderPath").Text, Find<TextBox>("txtFilenamePrefix").Text + "_" + Local("2025-03-10T03:25:21Z", "yyyyMMddHHmmss"));
			try
			{
				using (var first = new Bitmap(name + ".tif"))
				using (var second = new Bitmap(name + "_1.tif"))
				{
					Assert.Equal(new Size(50, 50), first.Size);
					Assert.Equal(new Size(50, 12), second.Size);
				}
			}
			finally
			{
				File.Delete(name + ".tif");
				File.Delete(name + "_1.tif");
			}
			// MapInfo is absent: its lookup fails and the log says so.
			Assert.Contains("Không tìm thấy MapInfo đang chạy.", Find<RichTextBox>("rtbLog").Text);
		}

		[Fact]
		public void DoubleClickOnTheThumbnail_OpensOnePreview()
		{
			int opened = 0;
			var previews = new HashSet<Form>();
			using (Catalogue())
				Show(async () =>
				{
					await Search();
					Find<ListBox>("lbTiles").SelectedIndex = 0;
					var thumbnail = Find<PictureBox>("pbThumbnail");
					await Until(() => thumbnail.Image != null);
					Func<int> fetches = () => Find<RichTextBox>("rtbLog").Text.Split(new[] { "Đang trích xuất vùng ảnh" }, StringSplitOptions.None).Length - 1;
					var timer = new System.Windows.Forms.Timer { Interval = 100, Enabled = true };
					// Closes the preview on top, the last one opened.
					timer.Tick += (s, e) =>
					{
						Form preview = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != dialog && f.Visible);
						if (preview != null)
						{
							previews.Add(preview);
							preview.Close();
						}
					};
					// A double-click raises Click on the first release and DoubleClick on the second.
					foreach (string click in new[] { "OnClick", "OnDoubleClick" })
						typeof(Control).GetMethod(click, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(thumbnail, new object[] { EventArgs.Empty });
					opened = fetches();
					await Until(() => previews.Count == opened && !previews.Any(f => f.Visible));
					timer.Dispose();
					dialog.Close();
				});

			Assert.Equal(1, opened);
		}

		[Fact]
		public void GetUniqueFilePath_KeepsAFreeName_ElseAdds_1_Then_2()
		{
			ui.Invoke((Action)(() => dialog = Create()));
			string path = Path.Combine(dir, "a.tif");
			Assert.Equal(path, Call("GetUniqueFilePath", path));
			File.WriteAllText(path, "");
			Assert.Equal(Path.Combine(dir, "a_1.tif"), Call("GetUniqueFilePath", path));
			File.WriteAllText(Path.Combine(dir, "a_1.tif"), "");
			Assert.Equal(Path.Combine(dir, "a_2.tif"), Call("GetUniqueFilePath", path));
		}

		[Fact]
		public void DownloadFile_OnAFailedStatus_WritesNoFile()
		{
			string path = Path.Combine(dir, "a.tif");
			var unknown = JObject.Parse("{ collection: 'sentinel-2-l2a', id: 'unknown' }");
			using (Catalogue())
				Show(async () =>
				{
					await (Task)Call("DownloadFile", unknown, path, CancellationToken.None);
					dialog.Close();
				});

			Assert.False(File.Exists(path));
			Assert.Contains("NotFound", Find<RichTextBox>("rtbLog").Text);
		}

		[Fact]
		public void Cancel_DuringADownload_AfterConfirming_RemovesThePartialFile_AndCloses()
		{
			string asked = null, partial = null;
			var cancelled = new ManualResetEventSlim();
			var images = new HttpListener();
			images.Prefixes.Add("http://127.0.0.1:" + Port + "/data/v1/item/bbox/");
			using (Catalogue())
			{
				images.Start();
				// Sends half of the image, then the rest only once the download is cancelled.
				Task.Run(() =>
				{
					HttpListenerResponse response = images.GetContext().Response;
					response.ContentLength64 = 2000;
					response.OutputStream.Write(new byte[1000], 0, 1000);
					response.OutputStream.Flush();
					cancelled.Wait(10000);
					response.OutputStream.Write(new byte[1000], 0, 1000);
					response.Close();
				});
				try
				{
					Show(async () =>
					{
						await Search();
						Find<ListBox>("lbTiles").SelectedIndex = 0;
						await Until(() => Find<PictureBox>("pbThumbnail").Image != null);
						partial = Path.Combine(Find<TextBox>("txtFolderPath").Text, Find<TextBox>("txtFilenamePrefix").Text + "_" + Local("2025-03-15T03:25:19Z", "yyyyMMddHHmmss") + ".tif");
						Find<Button>("btnDownload").PerformClick();
						await Until(() => File.Exists(partial));
						Answer(DialogResult.Yes, caption => asked = caption);
						Find<Button>("btnCancel").PerformClick();
						cancelled.Set();
					});
				}
				finally
				{
					images.Close();
				}
			}

			Assert.Equal("LanlaNex - Xác nhận hủy", asked);
			Assert.False(File.Exists(partial));
			Assert.Contains("Đã hủy tải xuống", Find<RichTextBox>("rtbLog").Text);
		}
	}
}
