namespace Activation
{
    /// <summary>
    /// Stand-in for the part's hidden number table (its table is not in the sources): every lookup gives 0.
    /// Nothing is decoded.
    /// </summary>
    internal static class FeatureFlags
    {
        public static int GetInt32(int id) => 0;

        public static double GetDouble(int id) => 0;
    }
}
