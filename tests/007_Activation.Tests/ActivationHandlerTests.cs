/*
 * Sends a synchronous Query and an asynchronous Activate through the executor that
 * ActivationExtensions.CreateActivation makes, against a LicenseServer that refuses both. The
 * first test checks the message and the POST body, and the second checks the guards. A call to a
 * port with no listener gives null rather than a response.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using Xunit;

namespace Activation.Tests
{
    public class ActivationHandlerTests
    {
        private static RequestOptions Options()
        {
            // Key holds the machine code: the Activate request is expected to carry it as
            // machineCode=machine.
            return new RequestOptions { Key = "machine", SerialNumber = "SN1", FullName = "Name", Email = "a@b.cn", PostalCode = "100000", Type = 1 };
        }

        [Fact]
        public async Task QueryThenActivateAreRefusedWithTheServerMessage()
        {
            using (var server = new Stubs.LicenseServer(18700))
            {
                var session = new ActivationSession { PostURL = server.Url, ActivationKey = "activation", SecretKey = "secret" };
                var executor = ActivationExtensions.CreateActivation(session);

                // These calls use Method.POST, so the fields are in the body, which is read
                // through LastRequest rather than LastPath.
                var response = executor.Execute(ApiRequest.Query, Options(), Method.POST);
                Assert.False(response.IsSuccessful);
                Assert.Equal(Stubs.LicenseServer.Refusal, response.Message);
                Assert.Contains("DataSource=slm_check", server.LastRequest);

                response = await executor.ExecuteAsync(ApiRequest.Activate, Options(), Method.POST);
                Assert.False(response.IsSuccessful);
                Assert.Equal(Stubs.LicenseServer.Refusal, response.Message);
                Assert.Contains("key=activation", server.LastRequest);
                Assert.Contains("machineCode=machine", server.LastRequest);
            }
        }

        [Fact]
        public void GuardsThrowBeforeSendingAndNoReplyGivesNull()
        {
            Assert.Throws<ArgumentNullException>(() => ActivationExtensions.CreateActivation(null));
            // This session has no SecretKey, yet Query still passes the guards; the last assert
            // reaches the network with it.
            var executor = ActivationExtensions.CreateActivation(
                new ActivationSession { PostURL = "http://127.0.0.1:18701/", ActivationKey = "activation" });
            // Null options and the Unknown request give ArgumentNullException. Activate with empty
            // options gives ArgumentException. A missing URL or missing activation key gives
            // InvalidOperationException.
            Assert.Throws<ArgumentNullException>(() => executor.Execute(ApiRequest.Query, null));
            Assert.Throws<ArgumentNullException>(() => executor.Execute(ApiRequest.Unknown, Options()));
            Assert.Throws<ArgumentException>(() => executor.Execute(ApiRequest.Activate, new RequestOptions()));
            Assert.Throws<InvalidOperationException>(() => ActivationExtensions.CreateActivation(
                new ActivationSession { ActivationKey = "activation" }).Execute(ApiRequest.Query, Options()));
            Assert.Throws<InvalidOperationException>(() => ActivationExtensions.CreateActivation(
                new ActivationSession { PostURL = "http://127.0.0.1:18701/" }).Execute(ApiRequest.Query, Options()));
            // Nothing listens on 18701: the failed transport gives no reply object.
            Assert.Null(executor.Execute(ApiRequest.Query, Options(), Method.POST));
        }
    }
}
