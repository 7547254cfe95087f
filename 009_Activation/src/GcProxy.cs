using System;

namespace Activation
{
    /// <summary>
    /// Call proxy for GC.SuppressFinalize.
    /// </summary>
    internal static class GcProxy
    {
        public static void SuppressFinalize(object obj)
        {
            GC.SuppressFinalize(obj);
        }
    }
}
