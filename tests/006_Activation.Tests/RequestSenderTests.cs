/*
 * Drives the IRequestSender that ClientFactory makes against LicenseServer instances on local
 * ports. The tests check that the refusal reaches ApiResponse and that each RequestModel sends an
 * exact query string. Register sends the secret key with every field, while Query, Activate and
 * Verify send the activation key with fewer fields. The last test lists the checks that throw
 * before any request is sent.
 */
using System;
using System.Threading.Tasks;
using Activation;
using Xunit;

namespace Activation.Tests
{
	public class RequestSenderTests
	{
		// The client and request as SetupWindow's OK fills them.
		static ActivationClient Client(string url, string activationKey = "act", string secretKey = "secret")
			=> new ActivationClient { PostURL = url, ActivationKey = activationKey, SecretKey = secretKey };

		static RequestOptions WindowRequest() => new RequestOptions
		{
			Organization = "dept", MachineCode = "hw", UserName = "operator01", SerialNumber = "pw", MaxCount = 0,
			IssueDate = new DateTime(2024, 3, 5), StartDate = new DateTime(2024, 3, 5), EndDate = new DateTime(2024, 4, 4),
			ProductCode = "type", Remark = "info"
		};

		[Fact]
		public async Task RegisterThenQueryAreRefusedWithTheServersMessage()
		{
			using (var server = new Stubs.LicenseServer(18600))
			{
				IRequestSender sender = ClientFactory.CreateSession(Client(server.Url));
				ApiResponse register = sender.Execute(RequestModel.Register, WindowRequest());
				Assert.False(register.Result);
				Assert.Equal(Stubs.LicenseServer.Refusal, register.Message);
				// The whole path is compared, so the field order and the yyyy-MM-dd date format
				// are fixed. Register is the only model that sends key=secret.
				Assert.Equal("/?DataSource=Register&key=secret&startDate=2024-03-05&endDate=2024-04-04&issueDate=2024-03-05"
					+ "&organization=dept&machineCode=hw&productCode=type&userName=operator01&remark=info&maxCount=0&serialNumber=pw", server.LastPath);

				ApiResponse query = await sender.ExecuteAsync(RequestModel.Query, WindowRequest());
				Assert.False(query.Result);
				Assert.Equal(Stubs.LicenseServer.Refusal, query.Message);
				// Query sends key=act and drops the dates, organization, machineCode and maxCount.
				Assert.Equal("/?DataSource=Query&key=act&productCode=type&userName=operator01&remark=info&serialNumber=pw", server.LastPath);
			}
		}

		/// <summary>
		/// Each row has its own port, so the two servers never bind the same one.
		/// </summary>
		[Theory]
		[InlineData(RequestModel.Activate, 18601)]
		[InlineData(RequestModel.Verify, 18602)]
		public void ActivateAndVerifySendTheMachineCodeUnderTheActivationKey(RequestModel model, int port)
		{
			using (var server = new Stubs.LicenseServer(port))
			{
				// SecretKey is null, and neither Activate nor Verify is stopped by that: both send
				// key=act and machineCode.
				Assert.False(ClientFactory.CreateSession(Client(server.Url, secretKey: null)).Execute(model, WindowRequest()).Result);
				Assert.Equal("/?DataSource=" + model + "&key=act&productCode=type&machineCode=hw&userName=operator01&remark=info&serialNumber=pw", server.LastPath);
			}
		}

		[Fact]
		public void BadRequestsAreRefusedBeforeAnythingIsSent()
		{
			const string url = "http://127.0.0.1:18699/";
			// A null client, null options or the Unknown model give ArgumentNullException. A
			// missing URL, or a missing key that the model needs, gives InvalidOperationException.
			Assert.Throws<ArgumentNullException>(() => ClientFactory.CreateSession(null));
			IRequestSender sender = ClientFactory.CreateSession(Client(url));
			Assert.Throws<ArgumentNullException>(() => sender.Execute(RequestModel.Query, null));
			Assert.Throws<ArgumentNullException>(() => sender.Execute(RequestModel.Unknown, WindowRequest()));
			Assert.Throws<InvalidOperationException>(() => ClientFactory.CreateSession(Client("")).Execute(RequestModel.Query, WindowRequest()));
			Assert.Throws<InvalidOperationException>(() => ClientFactory.CreateSession(Client(url, secretKey: "")).Execute(RequestModel.Register, WindowRequest()));
			Assert.Throws<InvalidOperationException>(() => ClientFactory.CreateSession(Client(url, activationKey: "")).Execute(RequestModel.Query, WindowRequest()));
			// Deactivate throws a type named OperationException, and the test compares the name
			// only.
			Assert.Equal("OperationException", Record.Exception(() => sender.Execute(RequestModel.Deactivate, WindowRequest())).GetType().Name);

			var request = WindowRequest();
			request.SerialNumber = "";
			// An empty SerialNumber stops Register with NotSupportedException.
			Assert.Throws<NotSupportedException>(() => sender.Execute(RequestModel.Register, request));
			request.MachineCode = "";
			// With MachineCode empty as well, Activate and Verify both throw ArgumentException.
			Assert.Throws<ArgumentException>(() => sender.Execute(RequestModel.Activate, request));
			Assert.Throws<ArgumentException>(() => sender.Execute(RequestModel.Verify, request));
		}
	}
}
