using System;

namespace App.Singletons
{
    // Each proxy below wraps the one framework call that its callers make; the sibling parts
    // make the same calls in plain form.

    internal static class PaymentGateway
    {
        public static Exception CreateException(string paramName)
        {
            return new ArgumentNullException(paramName);
        }
    }

    internal static class InstanceHolder038
    {
        public static void Run(object instance)
        {
            GC.SuppressFinalize(instance);
        }
    }
}
