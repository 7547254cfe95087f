/*
 * Starts and stops HostService through ServiceBase's protected OnStart and OnStop, the way the
 * service host calls them. Custom online maps are registered in a shared static list first. One
 * test fetches a tile through port 18810 and checks that the port closes after the stop. The other
 * checks that a failed start is traced, rethrown and leaves no runner. Dispose clears the static
 * list and stops the services, so the next test starts empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceProcess;
using Holders;
using VELVATIX.DataSource;
using Xunit;

// These tests share part 012's static list of maps and its ports.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Holders.Tests
{
	public class ServiceTests : IDisposable
	{
		public void Dispose()
		{
			DataSourceCustomOnlineMaps.CustomOnlineMaps.Clear();
			new MainViewModel().StopServices();
		}

		// As the service host calls them.
		private static void Call(ServiceBase service, string method, params object[] args)
		{
			// OnStart and OnStop are protected, hence the NonPublic instance lookup. Invoke wraps
			// what they throw in TargetInvocationException, which the failure test unwraps.
			typeof(ServiceBase).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, args);
		}

		/// <summary>
		/// A connection that succeeds means something is listening; a SocketException means nothing
		/// is.
		/// </summary>
		private static bool Answers(int port)
		{
			try
			{
				using (new TcpClient("127.0.0.1", port))
					return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		[Fact]
		public void TheServiceRunsTheMapServicesFromStartToStop()
		{
			using (var origin = new Stubs.TileServer(18830))
			using (var service = new HostService())
			{
				// MainUrl keeps {z}/{x}/{y}, so the request map/1/2/3 is expected to fetch tile
				// 1,2,3 from the origin byte for byte.
				DataSourceCustomOnlineMaps.CustomOnlineMaps.Add(new CustomOnlineMap { Name = "map", MainUrl = origin.Url + "{z}/{x}/{y}.png" });
				Call(service, "OnStart", new object[] { new string[0] });
				Assert.NotNull(service.Runner);
				using (var client = new WebClient())
					Assert.Equal(Stubs.TileServer.Tile(1, 2, 3), client.DownloadData("http://127.0.0.1:18810/map/1/2/3"));

				Call(service, "OnStop");
				Assert.Null(service.Runner);
				// After OnStop nothing answers on 18810 any more.
				Assert.False(Answers(18810));
			}
		}

		[Fact]
		public void ARunnerThatFailsIsLoggedAndFailsTheStart()
		{
			var written = new StringWriter();
			var listener = new TextWriterTraceListener(written);
			Trace.Listeners.Add(listener);
			// Binding IPAddress.Any holds port 18810, so the service cannot open it.
			var busy = new TcpListener(IPAddress.Any, 18810);
			busy.Start();
			try
			{
				using (var service = new HostService())
				{
					// The service's port is taken: its map's service cannot be made.
					DataSourceCustomOnlineMaps.CustomOnlineMaps.Add(new CustomOnlineMap { Name = "map", MainUrl = "http://127.0.0.1:18898/{z}/{x}/{y}" });
					var failure = Assert.Throws<TargetInvocationException>(() => Call(service, "OnStart", new object[] { new string[0] }));
					Assert.IsType<InvalidOperationException>(failure.InnerException);
					Assert.Null(service.Runner);
					// The listener can buffer, so it is flushed before the written text is read.
					listener.Flush();
					Assert.Contains("276: System.InvalidOperationException", written.ToString());

					// OnStop after a failed start must not throw.
					Call(service, "OnStop");
				}
			}
			finally
			{
				// The finally block frees the port and removes the listener even when an assert
				// fails, so the tests that follow are not affected.
				busy.Stop();
				Trace.Listeners.Remove(listener);
			}
		}
	}
}
