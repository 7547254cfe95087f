/*
 * Runs the licence check C, the customer and verify calls, and H against a LicenseServer on the
 * port that App.config names; that server refuses every request. The tests check the text that
 * comes back, the boxes that Boxes records, and the request the server saw. Boxes.Cancel closes
 * every box, so no call waits for a user. A saved licence file is written under the user's
 * application data and deleted in finally, so later runs don't find it.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stubs;
using Xunit;

namespace NorlaZa.Tests
{
	// App.config points BaseUrl and TimeUrl at 127.0.0.1:18201, where each test starts the licence stand-in.
	public class LicenceTests
	{
		private const int Port = 18201;
		/// <summary>
		/// The caption and the message text end up in one recorded string joined by '|'; the
		/// asserts put this prefix before the expected message.
		/// </summary>
		private const string Caption = "Thông tin đăng ký sử dụng LanlaNex|";

		[Fact]
		public void C_ChecksTheSavedLicenceAndGetsTheRefusal()
		{
			string prefix = "norlaza-test-" + Guid.NewGuid().ToString("N");
			// SaveLicense is given the upper-case name and ReadLicense the lower-case one. Both
			// reach the same file because Windows file names ignore case, and that is also why the
			// delete in finally can use this lower-case path.
			string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MapInfo", "MapBasic", prefix + ".dat");
			using (new LicenseServer(Port))
			using (var boxes = new Boxes(Boxes.Cancel))
			{
				try
				{
					new LManager().SaveLicense("KEY-1", prefix.ToUpper() + ".DAT");
					Assert.Equal("KEY-1", new LManager().ReadLicense(prefix + ".dat"));

					// The test expects the refusal text back with no box when the flag is false,
					// and one box with the caption and the refusal when it is true.
					Assert.Equal(LicenseServer.Refusal, Files.C(prefix, false));
					Assert.Empty(boxes.Shown);
					Assert.Equal(LicenseServer.Refusal, boxes.Run(() => Files.C(prefix, true)));
					Assert.Equal(new[] { Caption + LicenseServer.Refusal }, boxes.Shown);

					// A host thread that has shown a form carries a WindowsForms context; C must not wait on it.
					string answer = null;
					// IsBackground lets the test process exit even if this thread stays blocked.
					// The 30 second Join turns a wait on the context into a failed assert rather
					// than a hung run.
					var host = new Thread(() =>
					{
						SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
						answer = Files.C(prefix, false);
					}) { IsBackground = true };
					host.Start();
					Assert.True(host.Join(TimeSpan.FromSeconds(30)), "C waited on the caller's own context");
					Assert.Equal(LicenseServer.Refusal, answer);
				}
				finally
				{
					File.Delete(path);
				}
			}
		}

		[Fact]
		public void C_WithoutLicence_AsksNoServerAndSaysNotRegistered()
		{
			using (var server = new LicenseServer(Port))
			using (var boxes = new Boxes(Boxes.Cancel))
			{
				// The random prefix names no saved file, so the expected result is "". LastPath
				// staying null shows no request was made.
				Assert.Equal("", boxes.Run(() => Files.C("norlaza-none-" + Guid.NewGuid().ToString("N"), true)));
				Assert.Null(server.LastPath);
				Assert.Equal(new[] { Caption + "Máy tính này chưa đăng ký sử dụng LanlaNex." }, boxes.Shown);
			}
		}

		[Fact]
		public async Task Manager_SendsHardwareIdWithNewCustomer_AndBothCallsAreRefused()
		{
			using (var server = new LicenseServer(Port))
			{
				EVTAVIKResult added = await new EVTAVIKManager().AddCustomerAsync(new Customer { Email = "a@b.example" });
				Assert.Equal(new[] { "error", LicenseServer.Refusal }, new[] { added.result, added.message });
				Assert.Contains("slm_action=slm_create_new", server.LastRequest);
				// The id is form-encoded in the request body, so the expected text is escaped the
				// same way: the trailing '=' becomes %3D.
				Assert.Contains("subscr_id=" + Uri.EscapeDataString(Files.H()), server.LastRequest);

				EVTAVIKResult verified = await new EVTAVIKManager().VerifyLicenseAsync_("KEY-1");
				Assert.Equal(new[] { "error", LicenseServer.Refusal }, new[] { verified.result, verified.message });
			}
		}

		[Fact]
		public void H_IsStableAndUrlSafe()
		{
			string id = Files.H();
			Assert.Equal(id, Files.H());
			// The pattern is exactly 43 characters from A-Z, a-z, 0-9, '_' and '-', followed by
			// one '='.
			Assert.Matches("^[A-Za-z0-9_-]{43}=$", id);
		}
	}
}
