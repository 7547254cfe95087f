// Shared by the server stand-ins in stubs/ (licence, file, tile and catalogue servers): listens on
// 127.0.0.1:<port> and hands each request to the stand-in's Answer, then closes the response. A
// request whose answer fails is aborted, and the loop goes on serving.
using System;
using System.Net;
using System.Threading;

namespace Stubs
{
	public abstract class LoopbackServer : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();

		public string Url { get; private set; }

		/// <summary>Starts listening; a stand-in calls it once it is ready to answer.</summary>
		protected void Listen(int port)
		{
			Url = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Url);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		protected abstract void Answer(HttpListenerContext context);

		protected static void Write(HttpListenerResponse response, string type, byte[] body)
		{
			response.ContentType = type;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				try { Answer(context); context.Response.Close(); }
				catch (Exception) { context.Response.Abort(); }
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
