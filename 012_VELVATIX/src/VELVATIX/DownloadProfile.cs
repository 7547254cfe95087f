/*
 * Groups what a named download covers: an array of levels plus an Envelope and a Polygon, all set
 * by the constructor.
 */
using VELVATIX.Util;

namespace VELVATIX
{
    public class DownloadProfile
    {
        public string Name { get; set; }
        public int[] Levels { get; set; }
        public Envelope Envelope { get; set; }
        public Polygon Polygon { get; set; }

        public DownloadProfile(string name, int[] levels, Envelope env, Polygon polygon)
        {
            this.Name = name;
            // The caller's array reference is kept, not copied, so later changes to that array
            // show through Levels.
            this.Levels = levels;
            this.Envelope = env;
            this.Polygon = polygon;
        }
    }
}
