using System;

namespace ZenvoTor
{
    /// <summary>
    /// A single detected fire point, holding both lon/lat and two pairs of vn2000 coordinates; all
    /// are plain doubles with no unit or range check, so callers must not mix the systems.
    /// </summary>
    public class FirePoint
    {
        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// session_id
        /// </summary>
        public int session_id { get; set; }

        /// <summary>
        /// lon
        /// </summary>
        public double lon { get; set; }

        /// <summary>
        /// lat
        /// </summary>
        public double lat { get; set; }

        /// <summary>
        /// vn2000_lat
        /// </summary>
        public double vn2000_lat { get; set; }

        /// <summary>
        /// vn2000_lng
        /// </summary>
        public double vn2000_lng { get; set; }

        /// <summary>
        /// vn2000p_lat
        /// </summary>
        public double vn2000p_lat { get; set; }

        /// <summary>
        /// vn2000p_lng
        /// </summary>
        public double vn2000p_lng { get; set; }

        /// <summary>
        /// description
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// time_added
        /// </summary>
        public DateTime time_added { get; set; }

        /// <summary>
        /// commune
        /// </summary>
        public string commune { get; set; }

        /// <summary>
        /// district
        /// </summary>
        public string district { get; set; }

        /// <summary>
        /// province
        /// </summary>
        public string province { get; set; }

        /// <summary>
        /// commune_id
        /// </summary>
        public int commune_id { get; set; }

        /// <summary>
        /// district_id
        /// </summary>
        public int district_id { get; set; }

        /// <summary>
        /// province_id
        /// </summary>
        public int province_id { get; set; }

        /// <summary>
        /// is_in_forest
        /// </summary>
        public bool is_in_forest { get; set; }

        /// <summary>
        /// is_from_service
        /// </summary>
        public bool is_from_service { get; set; }

        /// <summary>
        /// search_content
        /// </summary>
        public object search_content { get; set; }

        /// <summary>
        /// proid_2004
        /// </summary>
        public string proid_2004 { get; set; }

        /// <summary>
        /// disid_2004
        /// </summary>
        public string disid_2004 { get; set; }

        /// <summary>
        /// comid_2004
        /// </summary>
        public string comid_2004 { get; set; }

        /// <summary>
        /// forest_info
        /// </summary>
        public object forest_info { get; set; }
    }
}
