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
	public sealed class TileServer : LoopbackServer
	{
		public TileServer(int port)
		{
			Listen(port);
		}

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

		protected override void Answer(HttpListenerContext context)
		{
			string[] parts = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			int z = 0, x = 0, y = 0;
			if (parts.Length == 3 && int.TryParse(parts[0], out z) && int.TryParse(parts[1], out x)
				&& int.TryParse(Path.GetFileNameWithoutExtension(parts[2]), out y))
				Write(context.Response, "image/png", Tile(z, x, y));
			else
				context.Response.StatusCode = 404;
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
