namespace VELVATIX.DataSource
{
    using System.Collections.Generic;
    using System.Net;

    /// <summary>
    /// The tile source of one custom online map; the maps a service can be made for are kept in
    /// CustomOnlineMaps.
    /// </summary>
    public class DataSourceCustomOnlineMaps
    {
        public static List<CustomOnlineMap> CustomOnlineMaps { get; } = new List<CustomOnlineMap>();

        public DataSourceCustomOnlineMaps(CustomOnlineMap map)
        {
            this.Map = map;
        }

        public CustomOnlineMap Map { get; }

        /// <summary>
        /// Fetches one tile from the map's origin, through one of its subdomains chosen by the tile.
        /// </summary>
        public byte[] GetTile(int z, int x, int y, out string contentType)
        {
            string[] subdomains = this.Map.Subdomains;
            string subdomain = subdomains == null || subdomains.Length == 0 ? string.Empty : subdomains[(x + y) % subdomains.Length];
            string url = this.Map.MainUrl.Replace("{s}", subdomain).Replace("{z}", z.ToString()).Replace("{x}", x.ToString()).Replace("{y}", y.ToString());
            using (WebClient client = new WebClient())
            {
                byte[] tile = client.DownloadData(url);
                contentType = client.ResponseHeaders[HttpResponseHeader.ContentType];
                return tile;
            }
        }
    }
}
