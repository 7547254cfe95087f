// Stand-in for the licence server (SLM) that the suite's licence clients call. It is not the
// real server: it answers every request, whatever its path, method or form fields, with HTTP 200,
// a Date header and {"result":"error","message":"..."}, so every licence check is refused.
// Start: mono LicenseServer.exe <port>  (listens on 127.0.0.1:<port> until Ctrl+C).
using System;
using System.Net;
using System.Text;
using System.Threading;

namespace Stubs
{
	public sealed class LicenseServer : LoopbackServer
	{
		public const string Refusal = "This licence server stand-in refuses every request.";

		public LicenseServer(int port)
		{
			Listen(port);
		}

		/// <summary>The form or query text of the last request, as received.</summary>
		public string LastRequest { get; private set; }

		/// <summary>Path and query of the last request.</summary>
		public string LastPath { get; private set; }

		protected override void Answer(HttpListenerContext context)
		{
			using (var reader = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8))
				LastRequest = reader.ReadToEnd();
			LastPath = context.Request.Url.PathAndQuery;
			context.Response.Headers["Date"] = DateTime.UtcNow.ToString("R");
			Write(context.Response, "application/json; charset=utf-8", Encoding.UTF8.GetBytes("{\"result\":\"error\",\"message\":\"" + Refusal + "\"}"));
		}

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
			using (var server = new LicenseServer(port))
			{
				Console.WriteLine("Licence stand-in listening on " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
