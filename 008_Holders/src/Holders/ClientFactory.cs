namespace Holders
{
	public static class ClientFactory
	{
		public static IApiClient CreateSession(ActivationClient client)
		{
			// A null settings object is rejected with an exception, so no session is created
			// without settings.
			if (client == null)
			{
				throw InstanceHolder108.ca1ad60e5518c50817c9748ccccb32346(MessageCatalog.cbb9185a5c40845369ada624021dfb8cb(3128));
			}
			return new ApiClient(client);
		}
	}
}
