/*
 * Registers custom online maps in the shared static map list, turns each into a service through
 * ServiceManager.CreateService, and fetches tiles from it over HTTP, served from a local stub
 * origin. An empty message from CreateService means the service was made, and any other text means
 * it was refused. Each test cleans up the shared port table itself, because that state outlives a
 * single test.
 */
using System.Net;
using System.Net.Sockets;
using VELVATIX.DataSource;
using VELVATIX.Service;
using Xunit;

namespace VELVATIX.Tests
{
	// Services are made behind the program's licence check: these tests begin where the licensed
	// window turns each custom online map into a service.
	public class ServiceManagerTests
	{
		/// <summary>
		/// Each name needs a fresh port or a repeat of one in use here, since the map list and the
		/// port table are static and shared by both tests.
		/// </summary>
		private static string Add(string name, string origin, int port)
		{
			DataSourceCustomOnlineMaps.CustomOnlineMaps.Add(new CustomOnlineMap
			{
				Name = name,
				Subdomains = new[] { "a", "b" },
				MainUrl = origin + "{z}/{x}/{y}.png?s={s}"
			});
			return ServiceManager.CreateService(name, port, name, "type", false, false, false, VisualStyle.None, null);
		}

		private static byte[] Get(string url)
		{
			using (var client = new WebClient())
				return client.DownloadData(url);
		}

		[Fact]
		public void ServicesServeTheirMapsOnASharedPortUntilStopped()
		{
			using (var origin = new Stubs.TileServer(19201))
			{
				Assert.Equal("", Add("Streets", origin.Url, 19210));
				byte[] first = Get("http://127.0.0.1:19210/Streets/3/4/5");
				byte[] second = Get("http://127.0.0.1:19210/Streets/3/5/4");
				Assert.Equal(Stubs.TileServer.Tile(3, 4, 5), first);
				Assert.Equal(Stubs.TileServer.Tile(3, 5, 4), second);
				Assert.NotEqual(first, second);
				PortEntity entity = ServiceManager.PortEntities[19210];
				// Two tile requests on the port are counted as two output tiles.
				Assert.Equal(2, entity.ServiceProvider.Log.OutputTileCountDynamic);

				Assert.Equal("", Add("Terrain", origin.Url, 19210));
				// A second service on a taken port joins the existing PortEntity instead of
				// opening another.
				Assert.Same(entity, ServiceManager.PortEntities[19210]);
				Assert.Equal(Stubs.TileServer.Tile(7, 1, 2), Get("http://127.0.0.1:19210/Terrain/7/1/2"));

				// As the program's view model stops them all.
				foreach (PortEntity open in ServiceManager.PortEntities.Values)
					open.ServiceHost.Close();
				ServiceManager.PortEntities.Clear();
				// A connect failure, not a 404, shows the listener itself is gone.
				var closed = Assert.Throws<WebException>(() => Get("http://127.0.0.1:19210/Streets/3/4/5"));
				Assert.Equal(WebExceptionStatus.ConnectFailure, closed.Status);
			}
		}

		[Fact]
		public void DuplicateNameBusyPortAndUnknownTilesAreRefused()
		{
			using (var origin = new Stubs.TileServer(19202))
			{
				Assert.Equal("", Add("Rivers", origin.Url, 19220));
				// The repeated name is refused even on a free port, and no entry is left for that
				// port.
				Assert.NotEqual("", Add("Rivers", origin.Url, 19221));
				Assert.False(ServiceManager.PortEntities.ContainsKey(19221));
				// Roads was never registered, so the live host answers 404.
				var missing = Assert.Throws<WebException>(() => Get("http://127.0.0.1:19220/Roads/1/1/1"));
				Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
				ServiceManager.PortEntities[19220].ServiceHost.Close();
				ServiceManager.PortEntities.Remove(19220);
			}
			var busy = new TcpListener(IPAddress.Any, 19222);
			// Holding the port makes the service's bind fail.
			busy.Start();
			try
			{
				Assert.NotEqual("", Add("Lakes", "http://127.0.0.1:19203/", 19222));
				Assert.False(ServiceManager.PortEntities.ContainsKey(19222));
			}
			finally
			{
				// Stopping in finally frees the port even when an assert fails.
				busy.Stop();
			}
		}
	}
}
