namespace VELVATIX.Biz
{
    using System.Collections.Concurrent;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.ServiceModel;
    using System.ServiceModel.Web;
    using VELVATIX.DataSource;
    using VELVATIX.Service;

    /// <summary>
    /// Serves the tiles of every service on one port: http://host:port/{name}/{z}/{x}/{y}.
    /// </summary>
    [ServiceContract]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class VELVATIXServiceProvider
    {
        public ConcurrentDictionary<string, DataSourceCustomOnlineMaps> Services { get; } = new ConcurrentDictionary<string, DataSourceCustomOnlineMaps>();

        public Log Log { get; } = new Log();

        [OperationContract]
        [WebGet(UriTemplate = "{name}/{z}/{x}/{y}")]
        public Stream GetTile(string name, string z, string x, string y)
        {
            Stopwatch watch = Stopwatch.StartNew();
            OutgoingWebResponseContext response = WebOperationContext.Current.OutgoingResponse;
            DataSourceCustomOnlineMaps source;
            if (!this.Services.TryGetValue(name, out source))
            {
                response.StatusCode = HttpStatusCode.NotFound;
                return new MemoryStream();
            }
            string contentType;
            byte[] tile = source.GetTile(int.Parse(z), int.Parse(x), int.Parse(y), out contentType);
            lock (this.Log)
            {
                this.Log.OutputTileCountDynamic++;
                this.Log.OutputTileTotalTime += watch.Elapsed.TotalMilliseconds;
            }
            response.ContentType = contentType;
            return new MemoryStream(tile);
        }
    }
}
