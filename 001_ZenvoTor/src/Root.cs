using System.Collections.Generic;

namespace ZenvoTor
{
    /// <summary>
    /// Top-level wrapper around the list of sessions; status is kept as raw text.
    /// </summary>
    public class Root
    {
        /// <summary>
        /// data
        /// </summary>
        public List<Datum> data { get; set; }

        /// <summary>
        /// status
        /// </summary>
        public string status { get; set; }
    }
}
