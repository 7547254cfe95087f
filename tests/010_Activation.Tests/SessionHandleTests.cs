/*
 * Follows the window's flow through the IRequestExecutor that ActivationExtensions.CreateSession
 * makes: a Check, then a CreateNew with the same options, both refused by LicenseServer. It checks
 * the message of each reply and the parameters sent, and then the guards that throw before
 * anything is sent.
 */
using System;
using System.Threading.Tasks;
using Activation;
using RestSharp;
using Stubs;
using Xunit;

namespace Activation.Tests
{
	public class SessionHandleTests
	{
		// The window's path: CreateSession on the client it fills, then the first action and, on
		// failure, the second with the same options; the stand-in refuses both.
		[Fact]
		public async Task RegistrationIsRefusedWithTheServersMessage()
		{
			using (var server = new LicenseServer(19000))
			{
				IRequestExecutor executor = ActivationExtensions.CreateSession(new ActivationClient { PostURL = server.Url, ActivationKey = "activation", SecretKey = "secret" });
				// ExpiryDate is the only date set; it is expected in the CreateNew body as
				// expiryDate in yyyy-MM-dd form.
				var options = new RequestOptions { Email = "a@b.example", MachineId = "code-1", CustomerName = "Name", Company = "Firm", ExpiryDate = new DateTime(2030, 1, 2) };

				// Check is called without a method, and its fields are expected in the query
				// string, which is read through LastPath.
				ApiResponse checkReply = executor.Execute(LicenseAction.Check, options);
				Assert.False(checkReply.Success);
				Assert.Equal(LicenseServer.Refusal, checkReply.Message);
				Assert.Contains("action=slm_check", server.LastPath);
				// Check is sent under the activation key.
				Assert.Contains("authKey=activation", server.LastPath);

				// With POST the fields are in the body, read through LastRequest, under
				// authKey=secret.
				ApiResponse createReply = await executor.ExecuteAsync(LicenseAction.CreateNew, options, Method.POST);
				Assert.False(createReply.Success);
				Assert.Equal(LicenseServer.Refusal, createReply.Message);
				Assert.Contains("action=slm_create_new", server.LastRequest);
				Assert.Contains("authKey=secret", server.LastRequest);
				Assert.Contains("machineId=code-1", server.LastRequest);
				Assert.Contains("company=Firm", server.LastRequest);
				Assert.Contains("expiryDate=2030-01-02", server.LastRequest);
			}
		}

		[Fact]
		public void IncompleteRequestsAreRejectedBeforeSending()
		{
			const string url = "http://127.0.0.1:19001/";
			var options = new RequestOptions();
			IRequestExecutor executor = ActivationExtensions.CreateSession(new ActivationClient { PostURL = url, ActivationKey = "a", SecretKey = "s" });

			Assert.Throws<ArgumentNullException>(() => ActivationExtensions.CreateSession(null));
			// Null options and the Undefined action give ArgumentNullException.
			Assert.Throws<ArgumentNullException>(() => executor.Execute(LicenseAction.Check, null));
			Assert.Throws<ArgumentNullException>(() => executor.Execute(LicenseAction.Undefined, options));
			// Assert.Throws matches the exact type, so a missing URL, a missing secret key for
			// CreateNew and a missing activation key for Check must each throw a plain Exception.
			Assert.Throws<Exception>(() => ActivationExtensions.CreateSession(new ActivationClient { ActivationKey = "a", SecretKey = "s" }).Execute(LicenseAction.Check, options));
			Assert.Throws<Exception>(() => ActivationExtensions.CreateSession(new ActivationClient { PostURL = url, ActivationKey = "a" }).Execute(LicenseAction.CreateNew, options));
			Assert.Throws<Exception>(() => ActivationExtensions.CreateSession(new ActivationClient { PostURL = url, SecretKey = "s" }).Execute(LicenseAction.Check, options));
		}
	}
}
