using System;

namespace Activation
{
    /// <summary>
    /// A shared context (state) object used by the other, dependent, objects 
    /// </summary>
    public sealed class ActivationClient: IDisposable
    {
        /// <summary>
        /// Guards against running the disposal body twice when Dispose is called more than once;
        /// set once and never reset.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Creates an empty context
        /// </summary>
        public ActivationClient()
        {
        }

        /// <summary>
        /// The URL to which the login credentials should be POSTd to
        /// </summary>
        public string PostURL
        {
            get;
            set;
        } = null;

        /// <summary>
        /// The Activation Key to be used for the login and validation
        /// </summary>
        public string ActivationKey
        {
            get;
            set;
        } = null;

        /// <summary>
        /// The allocated secret key for the organization (and application) that is logging in
        /// </summary>
        public string SecretKey
        {
            get;
            set;
        } = null;

        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose()
        {
            // Passing true marks a call from user code, so managed resources may be released.
            Dispose(true);
            // Stops the runtime from queuing a finalizer for this instance, since cleanup already
            // ran.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposal method
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed, false if not</param>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                }
                // Set after the disposing branch so a repeated call finds the flag and does
                // nothing.
                disposed = true;
            }
        }
    }
}
