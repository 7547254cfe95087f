using System;
using System.Collections.Generic;

namespace ZenvoTor
{
    /// <summary>
    /// One detection session with its fire points and per-province counts; property names match the
    /// incoming data keys, so renaming one breaks the mapping from that data.
    /// </summary>
    public class Datum
    {
        /// <summary>
        /// session_id
        /// </summary>
        public int session_id { get; set; }

        /// <summary>
        /// time_received
        /// </summary>
        public DateTime time_received { get; set; }

        /// <summary>
        /// str_time
        /// </summary>
        public string str_time { get; set; }

        /// <summary>
        /// satellite_name
        /// </summary>
        public string satellite_name { get; set; }

        /// <summary>
        /// fire_count
        /// </summary>
        public int fire_count { get; set; }

        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// source
        /// </summary>
        public string source { get; set; }

        /// <summary>
        /// fire_points
        /// </summary>
        public List<FirePoint> fire_points { get; set; }

        /// <summary>
        /// group_fire_points
        /// </summary>
        public List<GroupFirePoint> group_fire_points { get; set; }
    }
}
