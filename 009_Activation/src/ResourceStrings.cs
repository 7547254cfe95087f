// Stand-in for the hidden string table that the code reads by number. The table is not in the
// sources, so each lookup gives its key as text: Get(1741) gives "1741".
namespace Activation
{
    internal static class ResourceStrings
    {
        public static string Get(int id)
        {
            return id.ToString();
        }
    }
}
