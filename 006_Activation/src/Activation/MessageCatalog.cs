namespace Activation
{
    /// <summary>
    /// Stand-in for the part's hidden string table (its table is not in the sources): each lookup gives
    /// its key as text, e.g. GetString(91) gives "91". Nothing is decoded.
    /// </summary>
    internal static class MessageCatalog
    {
        public static string GetString(int id) => id.ToString();
    }
}
