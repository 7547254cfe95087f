// Stand-in for the hidden string table that the code reads by number. The table is not in the
// sources, so each lookup gives its key as text: GetString(352691) gives "352691".
namespace ZenvoTor
{
    internal static class StringTable
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
