// Stand-in for the online tile origins that part 012's custom online maps fetch from. It is not a map
// server: a GET to /{z}/{x}/{y} (any extension on y) gets a small PNG whose colour is made from z, x
// and y, so tiles can be told apart; any other path gets 404.
// Start: mono TileServer.exe <port>  (listens on 127.0.0.1:<port> until Ctrl+C).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
	public sealed class TileServer : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();

		public TileServer(int port)
		{
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public string Url { get; }

		public static byte[] Tile(int z, int x, int y)
		{
			using (var bitmap = new Bitmap(8, 8))
			using (var stream = new MemoryStream())
			{
				using (var graphics = Graphics.FromImage(bitmap))
					graphics.Clear(Color.FromArgb(z % 256, x % 256, y % 256));
				bitmap.Save(stream, ImageFormat.Png);
				return stream.ToArray();
			}
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
				int z = 0, x = 0, y = 0;
				if (parts.Length == 3 && int.TryParse(parts[0], out z) && int.TryParse(parts[1], out x)
					&& int.TryParse(Path.GetFileNameWithoutExtension(parts[2]), out y))
				{
					byte[] body = Tile(z, x, y);
					context.Response.ContentType = "image/png";
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				else
					context.Response.StatusCode = 404;
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			listener.Close();
		}

		public static void Main(string[] args)
		{
			using (var server = new TileServer(int.Parse(args[0])))
			{
				Console.WriteLine("Serving tiles on " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
