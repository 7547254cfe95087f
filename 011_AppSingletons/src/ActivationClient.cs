/*
 * Stores a post URL, an activation key and a secret key behind plain get/set properties, and keeps
 * a disposed flag that is set from FeatureFlags values.
 */
using System;
namespace App.Singletons {
	public sealed class ActivationClient : IDisposable {
		/// <summary>
		/// The backing fields are hidden from debugger variable windows; the properties still show
		/// the values.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string postUrl;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string activationKey;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string secretKey;
		private bool disposed;
		public ActivationClient() {
			// A nonzero FeatureFlags.Get(464) makes a new instance count as disposed already, so
			// Dispose(bool) returns at once.
			this.disposed = (FeatureFlags.Get(464) != 0);
		}

		public string PostURL {
			get {
				return this.postUrl;
			}
			set {
				this.postUrl = value;
			}
		}

		public string ActivationKey {
			get {
				return this.activationKey;
			}
			set {
				this.activationKey = value;
			}
		}

		public string SecretKey {
			get {
				return this.secretKey;
			}
			set {
				this.secretKey = value;
			}
		}

		public void Dispose() {
			this.Dispose(FeatureFlags.Get(456) != 0);
			// Runs on every Dispose call, even when Dispose(bool) returned early.
			GC.SuppressFinalize(this);
		}

		protected void Dispose(bool disposing) {
			if (this.disposed) {
				return;
			}
			// Reached only while undisposed; FeatureFlags.Get(460) returning zero leaves the
			// instance undisposed, so the next call checks again.
			this.disposed = (FeatureFlags.Get(460) != 0);
		}
	}
}
