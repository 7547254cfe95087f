using System;

namespace Activation
{
    /// <summary>
    /// Call proxy: builds the exception that CreateActivation throws for a null session.
    /// </summary>
    internal static class ExceptionFactory
    {
        public static Exception Create(string paramName)
        {
            return new ArgumentNullException(paramName);
        }
    }
}
