// Stand-in for the STAC catalogue and image service that part 004's Sentinel-2 downloader reads. It is
// not the real service: it searches a small catalogue file (a GeoJSON FeatureCollection of items, each
// with collection, id, bbox, datetime, eo:cloud_cover, s2:mgrs_tile and an image asset stored beside
// the file, spanning the item's bbox).
// - POST stac/v1/search: filters by collections, intersects (an item matches when its bbox meets the
//   polygon's bounding box, exact for the rectangles the downloader sends), datetime interval and the
//   query's "lte" property limits, sorts by sortby, then keeps limit items (10 if none is given).
// - GET data/v1/item/preview.png?collection&item&assets: the item's image as PNG.
// - GET data/v1/item/bbox/{minX,minY,maxX,maxY}.tif?collection&item&assets: the part of the item's
//   image inside the box as TIFF; 404 when the item is unknown or the box misses its image.
// Start: mono StacServer.exe <port> [catalogue.json]  (listens on 127.0.0.1:<port> until Ctrl+C;
// the catalogue beside the program by default).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
	public sealed class StacServer : LoopbackServer
	{
		private readonly string folder;
		private readonly List<JObject> items;

		public StacServer(int port, string catalogue)
		{
			folder = Path.GetDirectoryName(Path.GetFullPath(catalogue));
			var reader = new JsonTextReader(new StringReader(File.ReadAllText(catalogue))) { DateParseHandling = DateParseHandling.None };
			items = JObject.Load(reader)["features"].Cast<JObject>().ToList();
			Listen(port);
		}

		protected override void Answer(HttpListenerContext context)
		{
			try
			{
				Answer(context.Request, context.Response);
			}
			catch (Exception e)
			{
				context.Response.StatusCode = 400;
				Write(context.Response, "application/json", System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { detail = e.Message })));
			}
		}

		private void Answer(HttpListenerRequest request, HttpListenerResponse response)
		{
			string path = request.Url.AbsolutePath;
			if (request.HttpMethod == "POST" && path.EndsWith("/stac/v1/search"))
			{
				string body;
				using (var reader = new StreamReader(request.InputStream))
					body = reader.ReadToEnd();
				var result = new JObject { ["type"] = "FeatureCollection", ["features"] = new JArray(Search(JObject.Parse(body))) };
				Write(response, "application/geo+json", System.Text.Encoding.UTF8.GetBytes(result.ToString()));
				return;
			}

			JObject item = items.FirstOrDefault(i => (string)i["collection"] == request.QueryString["collection"] && (string)i["id"] == request.QueryString["item"]);
			string[] box = path.Contains("/data/v1/item/bbox/") ? Path.GetFileNameWithoutExtension(path).Split(',') : null;
			if (item == null || !(path.EndsWith("/data/v1/item/preview.png") || box != null && box.Length == 4))
			{
				response.StatusCode = 404;
				return;
			}

			string href = (string)item["assets"][request.QueryString["assets"] ?? "visual"]["href"];
			using (var image = new Bitmap(Path.Combine(folder, href)))
			using (var stream = new MemoryStream())
			{
				if (box == null)
				{
					image.Save(stream, ImageFormat.Png);
					Write(response, "image/png", stream.ToArray());
					return;
				}

				// The image spans the item's bbox linearly, with y counting down from its north edge.
				double[] b = box.Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
				double[] extent = item["bbox"].Select(v => (double)v).ToArray();
				Func<double, int> column = x => (int)Math.Round((x - extent[0]) / (extent[2] - extent[0]) * image.Width);
				Func<double, int> row = y => (int)Math.Round((extent[3] - y) / (extent[3] - extent[1]) * image.Height);
				Rectangle crop = Rectangle.FromLTRB(column(b[0]), row(b[3]), column(b[2]), row(b[1]));
				crop.Intersect(new Rectangle(0, 0, image.Width, image.Height));
				if (crop.Width <= 0 || crop.Height <= 0)
				{
					response.StatusCode = 404;
					return;
				}
				using (Bitmap part = image.Clone(crop, image.PixelFormat))
					part.Save(stream, ImageFormat.Tiff);
				Write(response, "image/tiff", stream.ToArray());
			}
		}

		private IEnumerable<JObject> Search(JObject search)
		{
			IEnumerable<JObject> found = items;
			if (search["collections"] != null)
				found = found.Where(i => search["collections"].Values<string>().Contains((string)i["collection"]));
			if (search["intersects"] != null)
			{
				double[][] ring = search["intersects"]["coordinates"][0].Select(p => p.Select(v => (double)v).ToArray()).ToArray();
				found = found.Where(i => (double)i["bbox"][0] <= ring.Max(p => p[0]) && (double)i["bbox"][2] >= ring.Min(p => p[0])
					&& (double)i["bbox"][1] <= ring.Max(p => p[1]) && (double)i["bbox"][3] >= ring.Min(p => p[1]));
			}
			if (search["datetime"] != null)
			{
				DateTimeOffset[] interval = ((string)search["datetime"]).Split('/').Select(Time).ToArray();
				found = found.Where(i => Time((string)i["properties"]["datetime"]) >= interval[0] && Time((string)i["properties"]["datetime"]) <= interval[1]);
			}
			foreach (JProperty property in (search["query"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
				found = found.Where(i => (double?)i["properties"][property.Name] <= (double)property.Value["lte"]);
			foreach (JToken sort in (search["sortby"] ?? new JArray()).Reverse())
			{
				Func<JObject, JValue> key = i => i.SelectToken((string)sort["field"]) as JValue;
				found = (string)sort["direction"] == "desc" ? found.OrderByDescending(key) : found.OrderBy(key);
			}
			return found.Take((int?)search["limit"] ?? 10).ToList();
		}

		private static DateTimeOffset Time(string text)
		{
			return DateTimeOffset.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
		}

		public static void Main(string[] args)
		{
			string catalogue = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.json");
			using (var server = new StacServer(int.Parse(args[0]), catalogue))
			{
				Console.WriteLine("Serving the catalogue " + catalogue + " on " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
