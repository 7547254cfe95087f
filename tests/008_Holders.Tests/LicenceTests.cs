/*
 * Tests the IApiClient sessions that ClientFactory makes, and, through reflection, the checker
 * nested in MainWindow. Every LicenseServer instance refuses, so the tests check IsSuccess,
 * Message and the exact parameters each LicenseAction sends. The guard test ends by asserting that
 * LastPath is still null, which shows that no rejected call reached the network.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading.Tasks;
using Holders;
using RestSharp;
using Xunit;

namespace Holders.Tests
{
	public class LicenceTests
	{
		/// <summary>
		/// The default keys show up as authKey in requests: "act" for Activate and Check, "sec" for
		/// CreateNew.
		/// </summary>
		private static IApiClient Session(string url, string activationKey = "act", string secretKey = "sec")
		{
			return ClientFactory.CreateSession(new ActivationClient { PostURL = url, ActivationKey = activationKey, SecretKey = secretKey });
		}

		[Fact]
		public async Task LicenceActionsAreRefusedWithTheServersMessage()
		{
			using (var server = new Stubs.LicenseServer(18802))
			{
				ApiResult result = Session(server.Url).Execute(LicenseAction.Check, new QueryOptions { MachineId = "machine" });
				Assert.False(result.IsSuccess);
				Assert.Equal(Stubs.LicenseServer.Refusal, result.Message);

				result = await Session(server.Url).ExecuteAsync(LicenseAction.CreateNew, new QueryOptions { Notes = "notes" }, Method.POST);
				Assert.False(result.IsSuccess);
				Assert.Equal(Stubs.LicenseServer.Refusal, result.Message);
			}
		}

		[Fact]
		public void IncompleteRequestsAreRejectedBeforeAnythingIsSent()
		{
			using (var server = new Stubs.LicenseServer(18803))
			{
				var options = new QueryOptions();
				Assert.Throws<ArgumentNullException>(() => ClientFactory.CreateSession(null));
				Assert.Throws<ArgumentNullException>(() => Session(server.Url).Execute(LicenseAction.Check, null));
				Assert.Throws<ArgumentNullException>(() => Session(server.Url).Execute(LicenseAction.Undefined, options));
				// Assert.Throws matches the exact type, so a missing URL or a missing key must
				// throw a plain Exception, not a subclass.
				Assert.Throws<Exception>(() => Session(null).Execute(LicenseAction.Check, options));
				Assert.Throws<Exception>(() => Session(server.Url, activationKey: null).Execute(LicenseAction.Check, options));
				Assert.Throws<Exception>(() => Session(server.Url, secretKey: null).Execute(LicenseAction.CreateNew, new QueryOptions { Notes = "notes" }));
				Assert.Throws<ArgumentException>(() => Session(server.Url).Execute(LicenseAction.Activate, options));
				Assert.Throws<ArgumentException>(() => Session(server.Url).Execute(LicenseAction.Deactivate, options));
				Assert.Throws<InvalidOperationException>(() => Session(server.Url).Execute(LicenseAction.CreateNew, options));
				Assert.Null(server.LastPath);
			}
		}

		[Fact]
		public void EachActionSendsItsOwnParameters()
		{
			using (var server = new Stubs.LicenseServer(18804))
			{
				// Email is "" and appears in none of the three expected strings. The dates left
				// unset go out in CreateNew as the DateTime default.
				var options = new QueryOptions { LicenseKey = "key", MachineId = "machine", Notes = "notes", Email = "", StartDate = new DateTime(2026, 1, 2), MaxActivations = 3 };
				Session(server.Url).Execute(LicenseAction.Activate, options);
				// Activate sends licenseKey, but Check leaves it out. The POST body of CreateNew
				// holds every date field and maxActivations.
				Assert.Equal("/?action=Activate&authKey=act&machineId=machine&licenseKey=key&notes=notes", server.LastPath);
				Session(server.Url).Execute(LicenseAction.Check, options);
				Assert.Equal("/?action=Check&authKey=act&machineId=machine&notes=notes", server.LastPath);
				Session(server.Url).Execute(LicenseAction.CreateNew, options, Method.POST);
				Assert.Equal("action=CreateNew&authKey=sec&startDate=2026-01-02&endDate=0001-01-01&expiryDate=0001-01-01&licenseKey=key&machineId=machine&maxActivations=3&notes=notes", server.LastRequest);
			}
		}

		[Fact]
		public async Task TheProgramsLicenceCheckIsRefusedAndGivesUnlicensed()
		{
			// WPF does not run here: an empty Window lets the main window's nested checker load.
			AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
			{
				// Only PresentationFramework is answered; returning null lets other failed loads
				// fail as usual. The handler stays registered for the rest of the AppDomain.
				if (!e.Name.StartsWith("PresentationFramework,")) return null;
				AssemblyBuilder framework = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(e.Name), AssemblyBuilderAccess.Run);
				// One empty public System.Windows.Window type, built in memory, is enough for the
				// nested type to load.
				framework.DefineDynamicModule("PresentationFramework").DefineType("System.Windows.Window", TypeAttributes.Public).CreateType();
				return framework;
			};
			// The '+' names a nested type, and throwOnError true fails the test at once if it is
			// missing.
			Type checker = typeof(MainViewModel).Assembly.GetType("Holders.MainWindow+HardwareIdentifier", true);
			using (var server = new Stubs.LicenseServer(18801))
			{
				// As MainWindow.ValidateLicenseKey calls it (bBind from a hidden number: false).
				var check = (Task<int>)checker.GetMethod("CheckLicenseAsync").Invoke(Activator.CreateInstance(checker, true), new object[] { false });
				// Activator.CreateInstance with true allows the non-public constructor. The
				// refused check is expected to give 0 and to send a body that starts with the
				// slm_check action.
				Assert.Equal(0, await check);
				Assert.StartsWith("slm_action=slm_check&", server.LastRequest);
			}
		}
	}
}
