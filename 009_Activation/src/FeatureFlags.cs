// Stand-in for the hidden number table that the code reads by number. The table is not in the
// sources, so each lookup gives 0.
namespace Activation
{
    internal static class FeatureFlags
    {
        public static int GetValue(int id)
        {
            return 0;
        }
    }
}
