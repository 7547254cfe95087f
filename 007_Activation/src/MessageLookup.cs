// Stand-in for the hidden string table that the code reads by number. The table is not in the
// sources, so each lookup gives its key as text: GetString(2967) gives "2967".
namespace Activation
{
    internal static class MessageLookup
    {
        public static string GetString(int id)
        {
            return id.ToString();
        }
    }
}
