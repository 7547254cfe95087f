// Stand-in for the plain file servers the plug-ins read from (the hotspot service of part 001, the
// update file server of parts 002/003). It is not the real server: it serves one local file to a GET
// at any path under its address.
// Start: mono FileServer.exe <port> <file>  (listens on 127.0.0.1:<port> until Ctrl+C).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
	public sealed class FileServer : LoopbackServer
	{
		private readonly string file;

		public FileServer(int port, string file)
		{
			this.file = file;
			Listen(port);
		}

		protected override void Answer(HttpListenerContext context)
		{
			Write(context.Response, null, File.ReadAllBytes(file));
		}

		public static void Main(string[] args)
		{
			using (var server = new FileServer(int.Parse(args[0]), args[1]))
			{
				Console.WriteLine("Serving " + args[1] + " on " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
