namespace VELVATIX.DataSource
{
    /// <summary>
    /// An online tile map: MainUrl is a tile address with {s}, {z}, {x} and {y} in place of the
    /// subdomain, level, column and row.
    /// </summary>
    public class CustomOnlineMap
    {
        public string Name { get; set; }
        public string MainUrl { get; set; }
        public string[] Subdomains { get; set; }
    }
}
