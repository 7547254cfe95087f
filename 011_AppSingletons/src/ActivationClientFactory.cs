/*
 * Wraps an ActivationClient in an ActivationWrapper returned as ILicenseGateway, and rejects a
 * null client with ArgumentNullException.
 */
using System;

namespace App.Singletons
{
  public static class ActivationClientFactory
  {
    public static ILicenseGateway CreateWrapper(
      ActivationClient client)
    {
      return client != null ? new ActivationWrapper(client) : throw new ArgumentNullException(Messages.Get(3110));
    }
  }
}
