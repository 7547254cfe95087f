namespace ZenvoTor
{
    /// <summary>
    /// Fire point count for one province; province_id is a string here, unlike the int on
    /// FirePoint, so joining the two needs a conversion.
    /// </summary>
    public class GroupFirePoint
    {
        /// <summary>
        /// province
        /// </summary>
        public string province { get; set; }

        /// <summary>
        /// province_id
        /// </summary>
        public string province_id { get; set; }

        /// <summary>
        /// count
        /// </summary>
        public int count { get; set; }

        /// <summary>
        /// session_ids
        /// </summary>
        public object session_ids { get; set; }
    }
}
