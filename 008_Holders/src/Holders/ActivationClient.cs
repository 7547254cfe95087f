/*
 * Holds the post URL, activation key and secret key as plain settable strings for an ApiClient to
 * wrap, and keeps a disposed flag whose values are read from ConfigReader as integers, nonzero
 * meaning true.
 */
using System;
using System.Diagnostics;

namespace Holders
{
	public sealed class ActivationClient : IDisposable
	{
		/// <summary>
		/// Backing fields are hidden from the debugger's variable views.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string postUrl;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string activationKey;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string secretKey;

		private bool disposed;

		public string PostURL
		{
			get
			{
				return postUrl;
			}
			set
			{
				postUrl = value;
			}
		}

		public string ActivationKey
		{
			get
			{
				return activationKey;
			}
			set
			{
				activationKey = value;
			}
		}

		public string SecretKey
		{
			get
			{
				return secretKey;
			}
			set
			{
				secretKey = value;
			}
		}

		public ActivationClient()
		{
			disposed = ConfigReader.GetInt32(464) != 0;
		}

		public void Dispose()
		{
			Dispose(ConfigReader.GetInt32(456) != 0);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// Once the flag is set, further Dispose calls return here.
			if (disposed)
			{
				return;
			}
			disposed = ConfigReader.GetInt32(460) != 0;
		}
	}
}
