/*
 * Turns an ActivationClient into an IRequestSender by wrapping it in a RestExecutor.
 */
using System;

namespace Activation
{
    public static class ClientFactory
    {
        public static IRequestSender CreateSession(ActivationClient client)
        {
            // A null client throws here, before any RestExecutor exists.
            if (client == null)
            {
                throw new ArgumentNullException("C44F4C96B0FA27E9C49230E04BD49DC7");
            }
            return new RestExecutor(client);
        }
    }
}
