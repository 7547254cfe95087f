/*
 * Wraps a non-null ActivationClient in a new ApiClient session; null throws ArgumentNullException.
 */
using System;

namespace Holders
{
	public static class ClientFactory
	{
		public static IApiClient CreateSession(ActivationClient client)
		{
			if (client == null)
			{
				throw new ArgumentNullException(MessageCatalog.GetString(3128));
			}
			return new ApiClient(client);
		}
	}
}
