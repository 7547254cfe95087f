// Stand-ins for the hidden tables that this part reads its strings and numbers from. The tables
// themselves are not in the repository and are not decoded: a string lookup gives its key as
// text (Get(91) gives "91"), a number lookup gives 0.
namespace Activation
{
    internal static class ResourceStrings
    {
        public static string Get(int key)
        {
            return key.ToString();
        }
    }

    internal static class FeatureFlags
    {
        public static int GetInt(int key)
        {
            return 0;
        }

        public static double GetNumber(int key)
        {
            return 0;
        }
    }
}
