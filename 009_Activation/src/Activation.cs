/*
 * Holds an activation session's post URL, activation key and secret key, and SessionFactory wraps
 * a client in an ApiClient to get an IRequestExecutor. The disposed state is set from FeatureFlags
 * lookups rather than a plain toggle.
 */
using System;

namespace Activation
{
    public sealed class ActivationClient : IDisposable
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string postUrl;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string activationKey;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string secretKey;
        private bool disposed;

        public ActivationClient()
        {
            // The starting disposed state comes from a flag lookup, so a new instance may already
            // count as disposed, and then Dispose does nothing.
            this.disposed = FeatureFlags.GetValue(464) != 0;
        }

        public string PostURL
        {
            get => this.postUrl;
            set => this.postUrl = value;
        }

        public string ActivationKey
        {
            get => this.activationKey;
            set => this.activationKey = value;
        }

        public string SecretKey
        {
            get => this.secretKey;
            set => this.secretKey = value;
        }

        public void Dispose()
        {
            this.Dispose(FeatureFlags.GetValue(456) != 0);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // Once disposed, later Dispose calls return here without another flag lookup.
            if (this.disposed) { return; }
            this.disposed = FeatureFlags.GetValue(460) != 0;
        }
    }

    //Activation functions

    public static class SessionFactory
    {
        public static IRequestExecutor CreateSession(
          ActivationClient activationClient)
        {
            // A null client throws ArgumentNullException, with a message from ResourceStrings,
            // before any ApiClient is built.
            return activationClient != null ? new ApiClient(activationClient) : throw new ArgumentNullException(ResourceStrings.Get(3092));
        }
    }
}
