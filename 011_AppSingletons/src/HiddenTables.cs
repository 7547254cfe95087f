// Stand-ins for the hidden tables that this part reads its strings and numbers from. The tables
// themselves are not in the repository and are not decoded: a string lookup gives its key as
// text (Get(3110) gives "3110"), a number lookup gives 0.
namespace App.Singletons
{
    internal static class Messages
    {
        public static string Get(int key)
        {
            return key.ToString();
        }
    }

    internal static class FeatureFlags
    {
        public static int Get(int key)
        {
            return 0;
        }
    }
}
