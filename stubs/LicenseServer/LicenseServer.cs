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
	public sealed class LicenseServer : IDisposable
	{
		public const string Refusal = "This licence server stand-in refuses every request.";
		private readonly HttpListener listener = new HttpListener();
		private readonly Thread thread;

		public LicenseServer(int port)
		{
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true };
			thread.Start();
		}

		public string Url { get; }

		/// <summary>The form or query text of the last request, as received.</summary>
		public string LastRequest { get; private set; }

		/// <summary>Path and query of the last request.</summary>
		public string LastPath { get; private set; }

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				using (var reader = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8))
					LastRequest = reader.ReadToEnd();
				LastPath = context.Request.Url.PathAndQuery;
				byte[] body = Encoding.UTF8.GetBytes("{\"result\":\"error\",\"message\":\"" + Refusal + "\"}");
				context.Response.StatusCode = 200;
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.Headers["Date"] = DateTime.UtcNow.ToString("R");
				context.Response.ContentLength64 = body.Length;
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			listener.Close();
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
