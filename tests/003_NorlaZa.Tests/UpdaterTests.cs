/*
 * Feeds Updater.CheckForUpdate a JSON file that a local FileServer serves, plus an optional local
 * JSON file next to the test binaries. It then checks the one box shown, or that none was shown,
 * and the local version read back. Each instance uses a random local file name and a temp file for
 * the served copy, and Dispose deletes both.
 */
using System;
using System.IO;
using Stubs;
using Xunit;

namespace NorlaZa.Tests
{
	public class UpdaterTests : IDisposable
	{
		private const string Caption = "LanlaNex - Thông báo cập nhật|";
		private readonly string name = "norlaza-" + Guid.NewGuid().ToString("N") + ".json";
		/// <summary>
		/// GetTempFileName creates the empty file at once, so Dispose can delete it even if a test
		/// fails early.
		/// </summary>
		private readonly string served = Path.GetTempFileName();

		private string Local => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);

		public void Dispose()
		{
			File.Delete(served);
			File.Delete(Local);
		}

		[Theory]
		[InlineData("1.2.0", "1.2.0", true, Caption + "Bạn đang sử dụng LanlaNex phiên bản mới nhất.")]
		[InlineData("1.2.0", "1.2.0", false, null)]
		[InlineData("1.2.0", "1.3.0", false, Caption + "Có phiên bản cập nhật mới!")]
		[InlineData(null, "1.0.0", true, Caption + "Bạn đang sử dụng LanlaNex phiên bản mới nhất.")]
		[InlineData("1.2.0", "v1.3", false, "|Lỗi cập nhật: ")]
		public void CheckForUpdate_ComparesTheLocalAndServedVersions(string local, string server, bool showMsg, string box)
		{
			// With local null no file is written, and GetCurrentLocalVersion is expected to return
			// "0.0.0", as the last assert checks.
			if (local != null)
				File.WriteAllText(Local, "{\"version\":\"" + local + "\"}");
			File.WriteAllText(served, "{\"version\":\"" + server + "\",\"url\":\"http://127.0.0.1:18211/new.zip\",\"changelog\":\"c\",\"release_date\":\"2026-01-01\"}");

			// The new version's prompt is answered No (the box is closed), so no link is opened.
			using (var files = new FileServer(18210, served))
			using (var boxes = new Boxes(Boxes.Cancel))
			{
				// Run takes a lambda that returns a value, so the void call is wrapped and returns
				// 0.
				boxes.Run(() => { Updater.CheckForUpdate(files.Url, name, showMsg); return 0; });
				// Null means no box at all. Otherwise there must be exactly one box, and only its
				// start is compared because the error row's text goes on after the given prefix.
				if (box == null)
					Assert.Empty(boxes.Shown);
				else
					Assert.StartsWith(box, Assert.Single(boxes.Shown));
			}
			Assert.Equal(local ?? "0.0.0", Updater.GetCurrentLocalVersion(name));
		}
	}
}
