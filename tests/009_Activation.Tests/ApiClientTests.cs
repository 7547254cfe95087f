/*
 * Runs the executor that SessionFactory.CreateSession makes against a LicenseServer that refuses
 * every request. Query goes out with the activation key and Register with the secret key, and both
 * messages are checked. The guard test shows that each operation needs only its own key, and that
 * a call to a port with no listener gives null.
 */
using System;
using System.Threading.Tasks;
using RestSharp;
using Xunit;

namespace Activation.Tests
{
    public class ApiClientTests
    {
        private static RequestData Data()
        {
            // Register rejects an empty RequestData with ArgumentException, so these values let
            // each call get past that check.
            return new RequestData { CardNum = "110101", UserName = "Name", Phone = "13812345678", Telephone = "01012345", MachineCode = "machine", Type = 1 };
        }

        [Fact]
        public async Task QueryThenRegisterAreRefusedWithTheServerMessage()
        {
            using (var server = new Stubs.LicenseServer(18900))
            {
                var client = new ActivationClient { PostURL = server.Url, ActivationKey = "activation", SecretKey = "secret" };
                var executor = SessionFactory.CreateSession(client);

                // With Method.POST the fields are in the body, which is read through LastRequest.
                var response = executor.Execute(ApiOperation.Query, Data(), Method.POST);
                Assert.False(response.Success);
                Assert.Equal(Stubs.LicenseServer.Refusal, response.Message);
                Assert.Contains("key=activation", server.LastRequest);

                response = await executor.ExecuteAsync(ApiOperation.Register, Data(), Method.POST);
                Assert.False(response.Success);
                Assert.Equal(Stubs.LicenseServer.Refusal, response.Message);
                // Register sends the slm_create_new action with key=secret.
                Assert.Contains("DataSource=slm_create_new", server.LastRequest);
                Assert.Contains("key=secret", server.LastRequest);
            }
        }

        [Fact]
        public void GuardsThrowBeforeSendingAndNoReplyGivesNull()
        {
            Assert.Throws<ArgumentNullException>(() => SessionFactory.CreateSession(null));
            var executor = SessionFactory.CreateSession(
                new ActivationClient { PostURL = "http://127.0.0.1:18901/", ActivationKey = "activation", SecretKey = "secret" });
            // Null data and the Unknown operation give ArgumentNullException. Register with empty
            // data gives ArgumentException. A missing URL gives InvalidOperationException.
            Assert.Throws<ArgumentNullException>(() => executor.Execute(ApiOperation.Query, null));
            Assert.Throws<ArgumentNullException>(() => executor.Execute(ApiOperation.Unknown, Data()));
            Assert.Throws<ArgumentException>(() => executor.Execute(ApiOperation.Register, new RequestData()));
            Assert.Throws<InvalidOperationException>(() => SessionFactory.CreateSession(
                new ActivationClient { ActivationKey = "activation" }).Execute(ApiOperation.Query, Data()));
            // Each operation needs only its own key: the activation key alone does not allow Register.
            var activationOnly = SessionFactory.CreateSession(
                new ActivationClient { PostURL = "http://127.0.0.1:18901/", ActivationKey = "activation" });
            Assert.Throws<InvalidOperationException>(() => activationOnly.Execute(ApiOperation.Register, Data()));
            // Query passes with the activation key alone. Nothing listens on 18901, so the call
            // returns null.
            Assert.Null(activationOnly.Execute(ApiOperation.Query, Data(), Method.POST));
            // The secret key alone does not allow Query.
            Assert.Throws<InvalidOperationException>(() => SessionFactory.CreateSession(
                new ActivationClient { PostURL = "http://127.0.0.1:18901/", SecretKey = "secret" }).Execute(ApiOperation.Query, Data()));
        }
    }
}
