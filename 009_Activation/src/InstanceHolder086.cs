using System;

namespace Activation
{
    /// <summary>
    /// Call proxy: builds the exception that CreateSession throws for a null client.
    /// </summary>
    internal static class InstanceHolder086
    {
        public static Exception CreateException(string paramName)
        {
            return new ArgumentNullException(paramName);
        }
    }
}
