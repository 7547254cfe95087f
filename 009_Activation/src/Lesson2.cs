// Stand-in for a hidden number: the days from the registration day to the expiry day. The value is
// not in the sources, so it gives 0.
namespace Activation
{
    internal static class Lesson2
    {
        public static int Days
        {
            get { return 0; }
        }
    }
}
