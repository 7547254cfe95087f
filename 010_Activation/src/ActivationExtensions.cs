using System;

namespace Activation
{
    /// <summary>
    /// The static context creation class
    /// </summary>
    public static class ActivationExtensions
    {
        /// <summary>
        /// Create a request session for the given context.
        /// </summary>
        /// <param name="galvevanContext">The enclosing context object for this application connection</param>
        /// <returns>The request executor bound to the context</returns>
        public static IRequestExecutor CreateSession(ActivationClient galvevanContext)
        {
            // A null context is rejected before a session is built, so the session never receives
            // null.
            if (galvevanContext == null)
                throw new ArgumentNullException(ResourceStrings.Get(3116));

            // Each call builds a new session bound to the same context object.
            return new SessionHandle(galvevanContext);
        }
    }
}
