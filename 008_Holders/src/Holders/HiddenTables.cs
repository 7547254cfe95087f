// Stand-ins for the hidden tables that this part reads its strings and numbers from. The tables
// themselves are not in the repository and are not decoded: a string lookup gives its key as
// text (GetString(3128) gives "3128"), a number lookup gives 0.
namespace Holders
{
	internal static class MessageCatalog
	{
		public static string GetString(int key)
		{
			return key.ToString();
		}
	}

	internal static class ConfigReader
	{
		public static int GetValue(int key)
		{
			return 0;
		}

		public static int GetInt32(int key)
		{
			return 0;
		}

		public static double GetDouble(int key)
		{
			return 0;
		}
	}
}
