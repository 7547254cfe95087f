/*
 * Sends Activate and CreateNew through the ILicenseGateway that
 * ActivationClientFactory.CreateWrapper makes, against a LicenseServer that refuses both. The
 * tests check each message and the parameters sent, and then which incomplete calls throw before
 * sending.
 */
using System;
using System.Threading.Tasks;
using App.Singletons;
using RestSharp;
using Stubs;
using Xunit;

namespace App.Singletons.Tests
{
	public class ActivationWrapperTests
	{
		[Fact]
		public async Task OperationsAreRefusedWithTheServersMessage()
		{
			using (var server = new LicenseServer(19100))
			{
				ILicenseGateway gateway = ActivationClientFactory.CreateWrapper(new ActivationClient { PostURL = server.Url, ActivationKey = "activation", SecretKey = "secret" });
				// The same request serves both operations: Activate sends its licenseKey, and
				// CreateNew sends its machineId.
				var request = new LicenseRequest { LicenseKey = "key-1", MachineId = "machine-1", Notes = "note" };

				// Send without a method puts the fields in the query string, which is read through
				// LastPath; Activate uses the activation key.
				LicenseResponse activateReply = gateway.Send(LicenseOperation.Activate, request);
				Assert.False(activateReply.Success);
				Assert.Equal(LicenseServer.Refusal, activateReply.Message);
				Assert.Contains("action=slm_activate", server.LastPath);
				Assert.Contains("authKey=activation", server.LastPath);
				Assert.Contains("licenseKey=key-1", server.LastPath);

				// With POST the fields are in the body, read through LastRequest; CreateNew uses
				// the secret key.
				LicenseResponse createReply = await gateway.SendAsync(LicenseOperation.CreateNew, request, Method.POST);
				Assert.False(createReply.Success);
				Assert.Equal(LicenseServer.Refusal, createReply.Message);
				Assert.Contains("action=slm_create_new", server.LastRequest);
				Assert.Contains("authKey=secret", server.LastRequest);
				Assert.Contains("machineId=machine-1", server.LastRequest);
			}
		}

		[Fact]
		public void IncompleteRequestsAreRejectedBeforeSending()
		{
			const string url = "http://127.0.0.1:19101/";
			var request = new LicenseRequest();
			ILicenseGateway gateway = ActivationClientFactory.CreateWrapper(new ActivationClient { PostURL = url, ActivationKey = "a", SecretKey = "s" });

			Assert.Throws<ArgumentNullException>(() => ActivationClientFactory.CreateWrapper(null));
			// Null request and Undefined operation give ArgumentNullException. Deactivate with an
			// empty request gives ArgumentException, and CreateNew with one gives
			// InvalidOperationException.
			Assert.Throws<ArgumentNullException>(() => gateway.Send(LicenseOperation.Check, null));
			Assert.Throws<ArgumentNullException>(() => gateway.Send(LicenseOperation.Undefined, request));
			Assert.Throws<ArgumentException>(() => gateway.Send(LicenseOperation.Deactivate, request));
			Assert.Throws<InvalidOperationException>(() => gateway.Send(LicenseOperation.CreateNew, request));
			// Assert.Throws matches the exact type, so a missing URL or a key the operation needs
			// must throw a plain Exception.
			Assert.Throws<Exception>(() => ActivationClientFactory.CreateWrapper(new ActivationClient { ActivationKey = "a", SecretKey = "s" }).Send(LicenseOperation.Check, request));
			Assert.Throws<Exception>(() => ActivationClientFactory.CreateWrapper(new ActivationClient { PostURL = url, ActivationKey = "a" }).Send(LicenseOperation.CreateNew, request));
			Assert.Throws<Exception>(() => ActivationClientFactory.CreateWrapper(new ActivationClient { PostURL = url, SecretKey = "s" }).Send(LicenseOperation.Check, request));
		}
	}
}
