using System.Runtime.CompilerServices;

namespace App.Singletons
{
  public static class ActivationClientFactory
  {
    public static ILicenseGateway CreateWrapper(
      ActivationClient client)
    {
      // A null client throws instead of producing a wrapper.
      return client != null ? new ActivationWrapper(client) : throw PaymentGateway.CreateException(Messages.Get(3110));
    }
  }
}
